/*
 * Nullable byte data type; a present value is stored with the byte data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableByteDataType : BaseNullableDataType<byte?, byte> {
        protected override byte? Convert(byte o) {
            return o;
        }

        protected override byte Convert(byte? o) {
            return o.Value;
        }
    }
}
