/*
 * Abstract nullable base that only adds an IConvertible constraint on TR.
 */
using System;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public abstract class NullableEnumBaseDataType<T, TR> : BaseNullableDataType<T, TR> where TR : struct, IConvertible {
    }
}
