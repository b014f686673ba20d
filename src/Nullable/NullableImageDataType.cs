/*
 * Nullable ImageType data type that unwraps a present value and stores it with the ImageType data
 * type; null writes no bytes.
 */
using System;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public class NullableImageDataType : BaseNullableDataType <ImageType?, ImageType> {
        protected override ImageType? Convert(ImageType o) {
            return o;
        }

        protected override ImageType Convert(ImageType? o) {
            return o.Value;
        }
    }
}
