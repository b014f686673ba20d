/*
 * Nullable ushort data type; a present value is stored with the ushort data type, and null writes
 * no bytes.
 */
namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableUShortDataType : BaseNullableDataType<ushort?, ushort> {
        protected override ushort? Convert(ushort o) {
            return o;
        }
        
        protected override ushort Convert(ushort? o) {
            return o.Value;
        }
    }
}
