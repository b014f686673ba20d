/*
 * Raw-block list data type for List<int>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class IntListDataType : BaseSimpleListDataType<int> { }
}
