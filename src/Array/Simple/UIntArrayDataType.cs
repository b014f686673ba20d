/*
 * Supplies a uint[] sized by the ushort count, so it holds at most 65535 elements.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class UIntArrayDataType : BaseSimpleArrayDataType<uint, uint[]>
    {
        protected override uint[] Create(ushort count)
        {
            return new uint[count];
        }
    }
}
