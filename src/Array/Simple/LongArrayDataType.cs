/*
 * Long arrays are read and written whole through the base class's byte span copy.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class LongArrayDataType : BaseSimpleArrayDataType<long, long[]>
    {
        protected override long[] Create(ushort count)
        {
            return new long[count];
        }
    }
}
