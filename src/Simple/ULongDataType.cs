/*
 * Reads and writes a ulong as the 8 bytes of ReadUInt64 and Write. Text is parsed with ulong.Parse
 * in the current culture.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class ULongDataType : ValueDataType<ulong> {
        public override byte Size => 8;

        protected override ulong Read(BinaryReader reader) {
            return reader.ReadUInt64();
        }

        public override void WriteData(BinaryWriter writer, ulong data) {
            writer.Write(data);
        }

        public override ulong CustomParse(string value) {
            return ulong.Parse(value);
        }
    }
}
