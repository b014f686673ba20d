/*
 * Reads and writes a uint as the 4 bytes of ReadUInt32 and Write. Text is parsed with uint.Parse
 * in the current culture.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class UIntDataType : ValueDataType<uint> {
        public override byte Size => 4;

        protected override uint Read(BinaryReader reader) {
            return reader.ReadUInt32();
        }

        public override void WriteData(BinaryWriter writer, uint data) {
            writer.Write(data);
        }

        public override uint CustomParse(string value) {
            return uint.Parse(value);
        }
    }
}
