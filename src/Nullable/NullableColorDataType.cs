/*
 * Nullable ColorType data type that unwraps a present value and stores it with the ColorType data
 * type; null writes no bytes.
 */
using System;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableColorDataType : BaseNullableDataType <ColorType?, ColorType> {
        protected override ColorType? Convert(ColorType o) {
            return o;
        }

        protected override ColorType Convert(ColorType? o) {
            return o.Value;
        }
    }
}
