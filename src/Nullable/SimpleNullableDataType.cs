/*
 * Generic nullable wrapper for any struct T that unwraps with Value and stores through T's data
 * type.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class SimpleNullableDataType<T> : BaseNullableDataType<T?, T> where T : struct {
        protected override T? Convert(T o) {
            return o;
        }

        protected override T Convert(T? o) {
            return o.Value;
        }
    }
}
