/*
 * Stores short as two little-endian bytes and parses it with short.Parse, which accepts '-32768'
 * to '32767'.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class ShortDataType : ValueDataType<short>
    {
        public override byte Size => 2;

        protected override short Read(BinaryReader reader)
        {
            return reader.ReadInt16();
        }

        public override void WriteData(BinaryWriter writer, short data)
        {
            writer.Write(data);
        }

        public override short CustomParse(string value)
        {
            return short.Parse(value);
        }
    }
}
