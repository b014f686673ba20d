/*
 * Reads and writes any IList element by element, each through the element data type, after the
 * count prefix the base class handles.
 */
using System.Collections;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public class ListDataType<T> : BaseListDataType<T>
        where T : IList, new()
    {
        protected sealed override T ReadList(BinaryReader reader, int count)
        {
            var list = new T();
            for (int i = 0; i < count; i++)
            {
                list.Add(ValueDataType.ToObject(reader));
            }
            return list;
        }

        protected sealed override void WriteList(BinaryWriter writer, T data)
        {
            // Elements are written in index order, the same order ReadList adds them back.
            for (int i = 0; i < data.Count; i++)
            {
                ValueDataType.ToByteArray(writer, data[i]);
            }
        }
    }
}
