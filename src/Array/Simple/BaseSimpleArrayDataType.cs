using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    /// <summary>
    /// Базовый класс для примитивных типов
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TA"></typeparam>
    public abstract class BaseSimpleArrayDataType<T, TA> : BaseArrayDataType<T, TA>
        where T : struct
        where TA : class, IList
    {
        /// <summary>
        /// Чтение массива из обхекта чтения
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        protected override TA ReadArray(BinaryReader reader, ushort count)
        {
            // Arrays of primitives are copied as raw bytes in one block instead of element by
            // element.
            T[] array = Create(count) as T[];

            if (array != null)
            {
                // Byte length is count times element size: 3 doubles of 8 bytes read 24 bytes.
                byte[] data = reader.ReadBytes(count * ValueDataType.Size);

                // If the stream ends early ReadBytes returns fewer bytes, and only those are
                // copied, leaving the tail zero.
                data.CopyTo(MemoryMarshal.AsBytes(array.AsSpan()));

                return array as TA;
            }

            // Any other list is read element by element.
            var list = Create(count);
            for (var i = 0; i < count; i++)
            {
                list[i] = ValueDataType.ReadData(reader);
            }
            return list;
        }

        /// <summary>
        /// Записать массив в объект записи
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        protected override void WriteArray(BinaryWriter writer, TA data)
        {
            T[] array = data as T[];

            if (array != null)
            {
                // The write uses the same count times size rule as the read, so the two stay
                // symmetric.
                byte[] dataArray = new byte[data.Count * ValueDataType.Size];

                MemoryMarshal.AsBytes(array.AsSpan()).CopyTo(dataArray);

                writer.Write(dataArray);
                return;
            }

            foreach (var value in data)
            {
                ValueDataType.WriteData(writer, (T)value);
            }
        }
    }
}
