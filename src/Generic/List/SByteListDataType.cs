/*
 * Raw-block list data type for List<sbyte>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class SByteListDataType : BaseSimpleListDataType<sbyte> { }
}
