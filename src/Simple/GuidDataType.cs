/*
 * Stores a Guid as the 16 bytes of ToByteArray and rebuilds it from those bytes. Text is parsed by
 * Guid's string constructor.
 */
using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class GuidDataType : ValueDataType<Guid> {
        public override byte Size => 16;

        protected override Guid Read(BinaryReader reader) {
            return new Guid(reader.ReadBytes(Size));
        }

        public override void WriteData(BinaryWriter writer, Guid data) {
            writer.Write(data.ToByteArray());
        }

        public override Guid CustomParse(string value) {
            return new Guid(value);
        }
    }
}
