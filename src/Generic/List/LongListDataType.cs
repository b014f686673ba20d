/*
 * Raw-block list data type for List<long>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class LongListDataType : BaseSimpleListDataType<long> { }
}
