/*
 * Raw-block list data type for List<float>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class FloatListDataType : BaseSimpleListDataType<float> { }
}
