/*
 * Nullable bool data type that stores a present value through the bool data type.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableBooleanDataType : BaseNullableDataType <bool?, bool> {
        protected override bool? Convert(bool o) {
            return o;
        }

        protected override bool Convert(bool? o) {
            return o.Value;
        }
    }
}
