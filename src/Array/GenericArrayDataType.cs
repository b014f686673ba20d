/*
 * Open array type for any element type that BaseLibrary can supply.
 */
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public class GenericArrayDataType<T> : ArrayDataType<T, T[]>
    {
        protected override T[] Create(ushort count)
        {
            return new T[count];
        }
    }
}
