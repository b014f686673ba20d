/*
 * Stores an ImageType as its ImageId through the shared int data type and takes that type's size.
 * Text goes to ImageType's string constructor.
 */
using System.IO;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class ImageDataType : BaseDataType<ImageType> {
        private readonly IntDataType _imageDataType = BaseLibrary.Int;

        public override    byte      Size          => _imageDataType.Size;
        protected override ImageType DefaultObject => default(ImageType);

        protected override ImageType Read(BinaryReader reader) {
            return new ImageType(_imageDataType.ReadData(reader));
        }

        public override void WriteData(BinaryWriter writer, ImageType data) {
            _imageDataType.WriteData(writer, data.ImageId);
        }

        public override ImageType CustomParse(string value) {
            return new ImageType(value);
        }
    }
}
