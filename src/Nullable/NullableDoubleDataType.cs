/*
 * Nullable double data type; a present value is stored with the double data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableDoubleDataType : BaseNullableDataType<double?, double> {
        protected override double? Convert(double o) {
            return o;
        }

        protected override double Convert(double? o) {
            return o.Value;
        }
    }
}
