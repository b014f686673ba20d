/*
 * Raw-block list data type for List<double>, with no added behaviour.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class DoubleListDataType : BaseSimpleListDataType<double> { }
}
