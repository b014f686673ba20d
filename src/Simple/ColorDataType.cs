/*
 * Stores a ColorType as its Color value through the shared int data type and takes that type's
 * size. Text goes to ColorType's string constructor.
 */
using System.IO;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class ColorDataType : BaseDataType<ColorType> {
        private readonly IntDataType _colorDataType = BaseLibrary.Int;

        protected override ColorType DefaultObject => default(ColorType);
        public override    byte      Size          => _colorDataType.Size;

        protected override ColorType Read(BinaryReader reader) {
            return new ColorType(_colorDataType.ReadData(reader));
        }

        public override void WriteData(BinaryWriter writer, ColorType data) {
            _colorDataType.WriteData(writer, data.Color);
        }

        public override ColorType CustomParse(string value) {
            return new ColorType(value);
        }
    }
}
