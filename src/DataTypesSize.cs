/*
 * Writes and reads a count in the narrowest listed integer type that can hold it. The count is
 * preceded by a one-byte tag that holds that type's Size, so the reader knows which type follows.
 */
using System.IO;
using Sellerix.ByteParser.DataTypes.Simple;

namespace Sellerix.ByteParser.DataTypes {
    public static class DataTypesSize {
        public static readonly ICollectionCount[] _sizeDataTypes = {
                                                                       BaseLibrary.Byte, BaseLibrary.UShort, BaseLibrary.Int,
                                                                   };

        public static void WriteSize(BinaryWriter writer, int size) {
            foreach (ICollectionCount iDataType in _sizeDataTypes) {
                // The first listed type whose MaxValue covers the value wins, so the order of the
                // list sets the encoding.
                if (iDataType.MaxValue >= size) {
                    BaseLibrary.Byte.WriteData(writer, iDataType.Size);
                    iDataType.Write(writer, size);

                    break;
                }
            }
        }


        public static int ReadSize(BinaryReader reader) {
            byte  size = BaseLibrary.Byte.ReadData(reader);

            foreach (ICollectionCount iDataType in _sizeDataTypes) {
                if (iDataType.Size == size) {
                    return iDataType.ReadNumber(reader);
                }
            }

            // A tag that matches no listed Size yields zero without reading any further bytes.
            return 0;
        }
    }
}
