/*
 * Moves lists of structs as one raw block of count times element Size bytes, copied between the
 * list's backing array and the stream without a call per element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public abstract class BaseSimpleListDataType<T> : BaseListDataType<List<T>> where T : struct
    {
        private FieldInfo _fieldListItems;

        protected BaseSimpleListDataType()
        {
            ValueDataType = BaseLibrary.GetValue<T>();
            // The private _items backing array of List<T>, which WriteList reads so the list is
            // not copied first.
            _fieldListItems = typeof(List<T>).GetField("_items", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        protected sealed override List<T> ReadList(BinaryReader reader, int count)
        {
            // Computed in long so count times Size cannot overflow before the range check;
            // 600,000,000 ints at Size 4 give 2.4 billion bytes and are rejected.
            var length = (long)count * ValueDataType.Size;
            if (count < 0 || length > int.MaxValue)
            {
                throw new InvalidDataException($"List count {count} is out of range.");
            }
            var stream = reader.BaseStream;
            if (stream.CanSeek && length > stream.Length - stream.Position)
            {
                throw new EndOfStreamException($"List count {count} exceeds the remaining data.");
            }
            var arrT = new T[count];
            var bytes = reader.ReadBytes((int)length);
            // The bytes land in the array's memory as they are, so the encoding is the machine's
            // layout, and element Size must equal the struct's size.
            bytes.CopyTo(MemoryMarshal.AsBytes(arrT.AsSpan()));
            return new List<T>(arrT);
        }

        protected sealed override void WriteList(BinaryWriter writer, List<T> data)
        {
            var arrT = (T[])_fieldListItems.GetValue(data);
            var bytes = new byte[data.Count * ValueDataType.Size];
            // Only the first Count items are copied, since the backing array may be longer than
            // the list.
            MemoryMarshal.AsBytes(arrT.AsSpan(0, data.Count)).CopyTo(bytes);
            writer.Write(bytes);
        }
    }
}
