/*
 * Reads and writes arrays one element at a time through the element type's own data type.
 * Subclasses only supply Create, which must return a list already holding count slots.
 */
using System.Collections;
using System.IO;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public abstract class ArrayDataType<T, TA> : BaseArrayDataType<T, TA> where TA : IList
    {
        protected sealed override TA ReadArray(BinaryReader reader, ushort count)
        {
            var result = Create(count);
            for (var i = 0; i < count; i++)
            {
                result[i] = ValueDataType.ReadData(reader);
            }
            return result;
        }

        protected sealed override void WriteArray(BinaryWriter writer, TA data)
        {
            foreach (var value in data)
            {
                // Each item is cast to T, so a list holding a value of another type throws
                // InvalidCastException.
                ValueDataType.WriteData(writer, (T) value);
            }
        }
    }
}
