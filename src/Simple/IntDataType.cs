/*
 * Stores int as four little-endian bytes, and as an ICollectionCount writes counts up to
 * int.MaxValue without narrowing.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class IntDataType : ValueDataType<int>, ICollectionCount
    {
        public override byte Size => 4;

        protected override int Read(BinaryReader reader)
        {
            return reader.ReadInt32();
        }

        public override void WriteData(BinaryWriter writer, int data)
        {
            writer.Write(data);
        }

        public override int CustomParse(string value)
        {
            return int.Parse(value);
        }

        public int MaxValue => int.MaxValue;

        /// <summary>
        /// Unlike the byte and ushort count writers, this needs no cast, so every int value
        /// round-trips.
        /// </summary>
        public void Write(BinaryWriter writer, int value)
        {
            WriteData(writer, value);
        }

        public int ReadNumber(BinaryReader reader)
        {
            return Read(reader);
        }
    }
}
