/*
 * Raw-block list data type for List<byte>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class ByteListDataType : BaseSimpleListDataType<byte> { }
}
