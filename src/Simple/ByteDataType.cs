/*
 * Reads and writes single bytes, and as an ICollectionCount also writes counts up to 255.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class ByteDataType : ValueDataType<byte>, ICollectionCount
    {
        public override byte Size => 1;

        protected override byte Read(BinaryReader reader)
        {
            return reader.ReadByte();
        }

        public override void WriteData(BinaryWriter writer, byte data)
        {
            writer.Write(data);
        }

        public override byte CustomParse(string value)
        {
            return byte.Parse(value);
        }

        public int MaxValue => byte.MaxValue;

        /// <summary>
        /// Casts to byte, so callers must keep value within 0 to MaxValue; larger values do not
        /// round-trip.
        /// </summary>
        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, (byte) value);
        }

        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
