/*
 * Returns a zeroed float[] of count slots for the base class's raw byte copy.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class FloatArrayDataType : BaseSimpleArrayDataType<float, float[]>
    {
        protected override float[] Create(ushort count)
        {
            return new float[count];
        }
    }
}
