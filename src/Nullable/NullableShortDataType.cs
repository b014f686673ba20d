/*
 * Nullable short data type; a present value is stored with the short data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableShortDataType : BaseNullableDataType<short?, short> {
        protected override short? Convert(short o) {
            return o;
        }

        protected override short Convert(short? o) {
            return o.Value;
        }
    }
}
