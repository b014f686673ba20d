/*
 * Nullable long data type; a present value is stored with the long data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableLongDataType : BaseNullableDataType<long?, long> {
        protected override long? Convert(long o) {
            return o;
        }

        protected override long Convert(long? o) {
            return o.Value;
        }
    }
}
