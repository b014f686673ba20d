/*
 * Raw-block list data type for List<uint>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class UIntListDataType : BaseSimpleListDataType<uint> { }
}
