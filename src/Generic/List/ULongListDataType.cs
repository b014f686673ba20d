/*
 * Raw-block list data type for List<ulong>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class ULongListDataType : BaseSimpleListDataType<ulong> { }
}
