/*
 * Gives ulong[] buffers, so writes copy their bytes out in one block, not per element.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class ULongArrayDataType : BaseSimpleArrayDataType<ulong, ulong[]>
    {
        protected override ulong[] Create(ushort count)
        {
            return new ulong[count];
        }
    }
}
