/*
 * Nullable sbyte data type; a present value is stored with the sbyte data type, and null writes
 * nothing.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableSByteDataType : BaseNullableDataType<sbyte?, sbyte> {
        protected override sbyte? Convert(sbyte o) {
            return o;
        }

        protected override sbyte Convert(sbyte? o) {
            return o.Value;
        }
    }
}
