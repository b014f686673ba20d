/*
 * Serializes dictionaries as an entry count followed by alternating key and value encodings, using
 * data types resolved from T's two generic arguments, and converts them to and from 'key:value'
 * lines.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;

namespace Sellerix.ByteParser.DataTypes.Generic
{
    public class DictionaryDataType<T> : BaseCollectionDataType<T> where T : IDictionary, new()
    {
        private readonly BaseDataType _keyDataType;
        private BaseDataType _valueDataType;
        protected override string ToViewStringSeparator => "\r\n";
        protected override string ToEditStringSeparator => "\r\n";

        protected override T DefaultObject => new T();

        /// <summary>
        /// T must be a closed generic type whose first two arguments are the key and value types,
        /// as in Dictionary&lt;int, string&gt;.
        /// </summary>
        public DictionaryDataType()
        {
            var dataTypes = typeof(T).GetGenericArguments();
            _keyDataType = BaseLibrary.GetValue(dataTypes[0]);
            _valueDataType = BaseLibrary.GetValue(dataTypes[1]);
        }

        protected override T Read(BinaryReader reader)
        {
            var dictionaryCount = DataTypesSize.ReadSize(reader);
            var dict = new T();
            for (int i = 0; i < dictionaryCount; i++)
            {
                var key = _keyDataType.ToObject(reader);
                if (!dict.Contains(key))
                {
                    dict.Add(key, _valueDataType.ToObject(reader));
                }
            }
            return dict;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            // A null dictionary is written as count 0, so it reads back as an empty dictionary,
            // not as null.
            if (data == null)
            {
                DataTypesSize.WriteSize(writer, 0);
                return;
            }
            DataTypesSize.WriteSize(writer, data.Count);
            foreach (var key in data.Keys)
            {
                _keyDataType.ToByteArray(writer, key);
                _valueDataType.ToByteArray(writer, data[key]);
            }
        }

        /// <summary>
        /// Null and empty count as different; keys are matched with Contains, and values are
        /// compared through the value data type.
        /// </summary>
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            if (oldObj == null && newObj == null) return false;
            if (oldObj != null && newObj == null) return true;
            if (oldObj == null) return true;
            if (oldObj.Count != newObj.Count) return true;
            foreach (var keyOld in oldObj.Keys)
            {
                if (!newObj.Contains(keyOld)) return true;
                if (_valueDataType.IsObjectsChanged(oldObj[keyOld], newObj[keyOld])) return true;
            }
            return false;
        }

        protected override string ToCustomString(T data, string separator)
        {
            if (data == null || data.Count <= 0) return String.Empty;

            var strB = new StringBuilder();

            foreach (var key in data.Keys)
            {
                // The separator follows every entry, the last one too, so two entries give
                // 'k1:v1\r\nk2:v2\r\n'.
                strB.AppendFormat("{0}:{1}{2}",
                    _keyDataType.ToViewString(key),
                    _valueDataType.ToViewString(data[key]),
                    separator);
            }
            return strB.ToString();
        }

        public override T CustomParse(string value)
        {
            // Lines are split on CR and LF with blanks dropped, and each line splits at its first
            // colon only, so with int keys and string values '1:x\r\n2:y:z' gives {1: 'x', 2:
            // 'y:z'}. A line without a non-empty value part is ignored, and a repeated key keeps
            // its first value.
            var values = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var dict = new T();
            foreach (var keyValue in values)
            {
                var kvArr = keyValue.Split(new[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (kvArr.Length >= 2)
                {
                    var key = _keyDataType.Parse(kvArr[0]);
                    if (!dict.Contains(key))
                    {
                        dict.Add(key, _valueDataType.Parse(kvArr[1]));
                    }
                }
            }
            return dict;
        }
    }
}
