/*
 * Nullable Guid data type; a present value is stored with the Guid data type, and null writes no
 * bytes.
 */
using System;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableGuidDataType : BaseNullableDataType<Guid?, Guid> {
        protected override Guid? Convert(Guid o) {
            return o;
        }

        protected override Guid Convert(Guid? o) {
            return o.Value;
        }
    }
}
