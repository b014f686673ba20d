using System.Collections;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    /// <summary>
    /// Базовый класс для примитивных типов
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TA"></typeparam>
    public abstract class BaseSimpleArrayDataType<T, TA> : BaseArrayDataType<T, TA>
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
            System.Array array = Create(count) as System.Array;

            if (array != null)
            {
                // Byte length is count times element size: 3 doubles of 8 bytes read 24 bytes.
                byte[] data = reader.ReadBytes(count * ValueDataType.Size);

                // If the stream ends early ReadBytes returns fewer bytes, and only those are
                // copied, leaving the tail zero.
                System.Buffer.BlockCopy(data, 0, array, 0, data.Length);

                return array as TA;
            }

            return base.ReadArray(reader, count);
        }

        /// <summary>
        /// Записать массив в объект записи
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        protected override void WriteArray(BinaryWriter writer, TA data)
        {
            System.Array array = data as System.Array;

            if (array != null)
            {
                // The write uses the same count times size rule as the read, so the two stay
                // symmetric.
                byte[] dataArray = new byte[data.Count * ValueDataType.Size];

                System.Buffer.BlockCopy(array, 0, dataArray, 0, dataArray.Length);

                writer.Write(dataArray);
                return;
            }

            base.WriteArray(writer, data);
        }
    }
}
