/*
 * Reads and writes a double as the 8 bytes BinaryWriter produces. Text is parsed with
 * double.Parse, which uses the current culture.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class DoubleDataType : ValueDataType<double> {
        public override byte Size => 8;

        protected override double Read(BinaryReader reader) {
            return reader.ReadDouble();
        }

        public override void WriteData(BinaryWriter writer, double data) {
            writer.Write(data);
        }

        public override double CustomParse(string value) {
            return double.Parse(value);
        }
    }
}
