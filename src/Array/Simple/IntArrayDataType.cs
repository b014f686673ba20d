/*
 * A zeroed int[] of count slots receives the base class's raw byte copy.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class IntArrayDataType : BaseSimpleArrayDataType<int, int[]>
    {
        protected override int[] Create(ushort count)
        {
            return new int[count];
        }
    }
}
