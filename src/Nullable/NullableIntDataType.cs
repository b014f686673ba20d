/*
 * Nullable int data type; a present value is stored with the int data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableIntDataType : BaseNullableDataType<int?, int> {
        protected override int? Convert(int o) {
            return o;
        }

        protected override int Convert(int? o) {
            return o.Value;
        }
    }
}
