/*
 * Nullable ulong data type; a present value is stored with the ulong data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableULongDataType : BaseNullableDataType<ulong?, ulong> {
        protected override ulong? Convert(ulong o) {
            return o;
        }

        protected override ulong Convert(ulong? o) {
            return o.Value;
        }
    }
}
