/*
 * Byte arrays skip per-element encoding. The count prefix is followed by the raw bytes, read and
 * written in one call.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class ByteArrayDataType : BaseArrayDataType<byte, byte[]>
    {
        protected override byte[] Create(ushort count)
        {
            return new byte[count];
        }
        protected override byte[] ReadArray(BinaryReader reader, ushort count)
        {
            // At the end of the stream ReadBytes returns fewer bytes, giving a shorter array.
            return reader.ReadBytes(count);
        }
        protected override void WriteArray(BinaryWriter writer, byte[] data)
        {
            writer.Write(data);
        }
    }
}
