/*
 * Reads and writes a long as the 8 bytes of ReadInt64 and Write. Text is parsed with long.Parse in
 * the current culture.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class LongDataType : ValueDataType<long> {
        public override byte Size => 8;

        protected override long Read(BinaryReader reader) {
            return reader.ReadInt64();
        }

        public override void WriteData(BinaryWriter writer, long data) {
            writer.Write(data);
        }

        public override long CustomParse(string value) {
            return long.Parse(value);
        }
    }
}
