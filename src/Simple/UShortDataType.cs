/*
 * Stores ushort as two little-endian bytes, and as an ICollectionCount writes counts up to 65535.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class UShortDataType : ValueDataType<ushort>, ICollectionCount
    {
        public override byte Size => 2;

        protected override ushort Read(BinaryReader reader)
        {
            return reader.ReadUInt16();
        }

        public override void WriteData(BinaryWriter writer, ushort data)
        {
            writer.Write(data);
        }

        public override ushort CustomParse(string value)
        {
            return ushort.Parse(value);
        }

        public int MaxValue => ushort.MaxValue;

        /// <summary>
        /// Casts to ushort, so callers must keep value within 0 to MaxValue; larger values do not
        /// round-trip.
        /// </summary>
        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, (ushort) value);
        }

        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
