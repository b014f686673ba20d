/*
 * Nullable Date data type that unwraps a present value and stores it with the Date data type; null
 * writes nothing.
 */
using System;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableDateDataType : BaseNullableDataType <Date?, Date> {
        protected override Date? Convert(Date o) {
            return o;
        }

        protected override Date Convert(Date? o) {
            return o.Value;
        }
    }
}
