/*
 * Signature for a hook that may supply a data type for a Type.
 */
using System;

namespace Sellerix.ByteParser
{
    public delegate bool TryCreateTypeHandler(Type type, out DataTypes.BaseDataType baseDataType);
}
