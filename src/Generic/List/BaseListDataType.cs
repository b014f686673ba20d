/*
 * Base for list data types: writes a count prefix and leaves element encoding to ReadList and
 * WriteList, resolves the element type from T's first generic argument, and formats lists as
 * comma-joined view strings or line-separated edit strings.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public abstract class BaseListDataType<T> : BaseCollectionDataType<T>
        where T : IList, new()
    {
        protected BaseDataType ValueDataType;

        protected override string ToViewStringSeparator => ",";
        protected override string ToEditStringSeparator => "\r\n";

        protected sealed override T DefaultObject => new T();

        protected BaseListDataType()
        {
            var dataTypes = typeof(T).GetGenericArguments();
            ValueDataType = BaseLibrary.GetValue(dataTypes[0]);
        }

        protected sealed override T Read(BinaryReader reader)
        {
            // The count comes from the same size prefix WriteData emits; subclasses read exactly
            // that many elements.
            var listCount = DataTypesSize.ReadSize(reader);
            return ReadList(reader, listCount);
        }

        protected abstract T ReadList(BinaryReader reader, int count);

        public sealed override void WriteData(BinaryWriter writer, T data)
        {
            if (data == null)
            {
                // A null list is written as count 0 and reads back as an empty list.
                DataTypesSize.WriteSize(writer, 0);
                return;
            }
            DataTypesSize.WriteSize(writer, data.Count);
            WriteList(writer, data);
        }

        protected abstract void WriteList(BinaryWriter writer, T data);

        public sealed override bool IsObjectsChanged(T oldObj, T newObj)
        {
            if (oldObj == null && newObj == null) return false;
            if (oldObj != null && newObj == null) return true;
            if (oldObj == null) return true;
            // Lists of different length always count as changed; otherwise elements are compared
            // pairwise by index.
            if (oldObj.Count != newObj.Count) return true;
            for (int i = 0; i < oldObj.Count; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i])) return true;
            }
            return false;
        }

        protected override string ToCustomString(T data, string separator)
        {
            if (data == null || data.Count <= 0) return string.Empty;

            var strB = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (int i = 1; i < data.Count; i++)
                strB.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[i]));

            return strB.ToString();
        }

        /// <summary>
        /// Splits only on CR and LF, so edit strings round-trip and view strings do not: [1, 2, 3]
        /// shows as '1,2,3' but edits as '1\r\n2\r\n3', and only the latter parses back to three
        /// elements.
        /// </summary>
        public override T CustomParse(string value)
        {
            var valuesList = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var list = new T();
            for (int i = 0; i < valuesList.Length; i++)
            {
                list.Add(ValueDataType.Parse(valuesList[i]));
            }
            return list;
        }
    }
}
