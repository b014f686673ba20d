/*
 * With a count of zero, Create yields an empty sbyte[] and no bytes are read.
 */
namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class SByteArrayDataType : BaseSimpleArrayDataType<sbyte, sbyte[]>
    {
        protected override sbyte[] Create(ushort count)
        {
            return new sbyte[count];
        }
    }
}
