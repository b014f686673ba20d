/*
 * Allocates short[] of count elements; being an array, it skips the per-element read loop.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class ShortArrayDataType : BaseSimpleArrayDataType<short, short[]>
    {
        protected override short[] Create(ushort count)
        {
            return new short[count];
        }
    }
}
