using System;
using System.IO;
using System.Text;

namespace Sellerix.ByteParser.DataTypes.Generic
{
    /// <summary>
    /// List dynamic length CollectionType
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ListDataType<T> : BaseCollectionDataType<T>
        where T : System.Collections.IList, new()
    {
        #region Const Settings

        /// <summary>
        /// Разделитель для получения строкового представления для массива
        /// </summary>
        protected override string ToViewStringSeparator
        {
            get { return ","; }
        }

        /// <summary>
        /// Разделитель для получения строки для редактирования
        /// </summary>
        protected override string ToEditStringSeparator
        {
            get { return "\r\n"; }
        }

        #endregion

        private BaseDataType _valueDataType;
        /// <summary>
        /// Объект для работы с элементами массива
        /// </summary>
        private BaseDataType ValueDataType
        {
            // The element handler is resolved once from the first generic argument of T, so T must
            // be a closed generic list such as List<int>.
            get { return _valueDataType ?? (_valueDataType = BaseLibrary.GetValue(typeof(T).GetGenericArguments()[0])); }
        }

        /// <summary>
        /// Тип параметра
        /// </summary>
        private Type GetInnerType { get; set; }

        /// <summary>
        /// Объект по умолчанию
        /// </summary>
        protected override T DefaultObject
        {
            get { return new T(); }
        }

        /// <summary>
        /// Преобразование из BinaryReader в массив
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected override T Read(BinaryReader reader)
        {
            // The count prefix comes first; exactly that many elements follow, each read by the
            // element handler.
            int count = DataTypesSize.ReadSize(reader);

            T array = new T();

            for (int i = 0; i < count; i++)
            {
                array.Add(ValueDataType.ToObject(reader));
            }

            return array;
        }

        /// <summary>
        /// Write Collection
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="data"></param>
        public override void WriteData(BinaryWriter writer, T data)
        {
            // A null list is written as count zero, so it reads back as an empty list, not null.
            if (data == null)
            {
                DataTypesSize.WriteSize(writer, 0);
                return;
            }

            // Count must precede the elements because Read relies on it to know how many to
            // consume.
            DataTypesSize.WriteSize(writer, data.Count);

            foreach (object obj in data)
            {
                ValueDataType.ToByteArray(writer, obj);
            }
        }

        /// <summary>
        /// Compare objects
        /// </summary>
        /// <param name="oldObj"></param>
        /// <param name="newObj"></param>
        /// <returns></returns>
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            // Null and an empty list count as different: one null side always reports a change.
            if (oldObj == null && newObj == null)
                return false;

            if (oldObj != null && newObj == null)
                return true;

            if (oldObj == null && newObj != null)
                return true;

            // ReSharper disable once PossibleNullReferenceException
            if (oldObj.Count != newObj.Count)
                return true;

            // Elements are compared by position, so the same items in another order count as
            // changed.
            for (int i = 0; i < oldObj.Count; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Получить строковое представление
        /// </summary>
        /// <param name="data">Объект</param>
        /// <param name="separator">Разделитель</param>
        /// <returns></returns>
        protected override string ToCustomString(T data, string separator)
        {
            if (data == null || data.Count <= 0)
                return string.Empty;

            // The first item is added without a separator so none leads; for items 1, 2, 3 and ","
            // the result is "1,2,3".
            StringBuilder builder = new StringBuilder(ValueDataType.ToViewString(data[0]));

            for (int i = 1; i < data.Count; i++)
                builder.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[i]));

            return builder.ToString();
        }

        /// <summary>
        /// Recovery object from string
        /// </summary>
        /// <param name="value">string</param>
        public override T CustomParse(string value)
        {
            // Splitting on both '\r' and '\n' with empty entries removed accepts "\r\n", "\n" or
            // "\r" line ends and skips blank lines; an empty string gives an empty list.
            string[] array = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            T result = new T();
            for (int i = 0; i < array.Length; i++)
            {
                result.Add(ValueDataType.Parse(array[i]));
            }
            return result;
        }
    }
}
