/*
 * Nullable float data type; a present value is stored with the float data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableFloatDataType : BaseNullableDataType<float?, float> {
        protected override float? Convert(float o) {
            return o;
        }

        protected override float Convert(float? o) {
            return o.Value;
        }
    }
}
