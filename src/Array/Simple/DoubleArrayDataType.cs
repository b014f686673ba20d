/*
 * Supplies double[] buffers, so the base class copies element bytes in one block.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class DoubleArrayDataType : BaseSimpleArrayDataType<double, double[]>
    {
        protected override double[] Create(ushort count)
        {
            return new double[count];
        }
    }
}
