/*
 * Raw-block list data type for List<ushort>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class UShortListDataType : BaseSimpleListDataType<ushort> { }
}
