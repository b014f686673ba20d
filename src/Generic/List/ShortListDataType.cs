/*
 * Raw-block list data type for List<short>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class ShortListDataType : BaseSimpleListDataType<short> { }
}
