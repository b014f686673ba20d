/*
 * Boolean arrays, encoded one element at a time through the element data type.
 */
namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class BooleanArrayDataType : ArrayDataType<bool, bool[]>
    {
        protected override bool[] Create(ushort count)
        {
            return new bool[count];
        }
    }
}
