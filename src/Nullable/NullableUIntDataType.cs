/*
 * Nullable uint data type; a present value is stored with the uint data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableUIntDataType : BaseNullableDataType<uint?, uint> {
        protected override uint? Convert(uint o) {
            return o;
        }

        protected override uint Convert(uint? o) {
            return o.Value;
        }
    }
}
