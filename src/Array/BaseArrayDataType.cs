/*
 * Serializes arrays as a ushort element count followed by the elements, which subclasses write and
 * read through WriteArray and ReadArray. Reading takes the count first and hands it to ReadArray.
 * Writing sends the count through WriteSize and then calls WriteArray. The element data type comes
 * from BaseLibrary in the constructor and is shared by every step. Comparison, display and parsing
 * work on TA as a T[] and go element by element.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Sellerix.ByteParser.DataTypes.Simple;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public abstract class BaseArrayDataType<T, TA> : BaseDataType<TA> where TA : IList
    {
        protected BaseDataType<T> ValueDataType { get; }
        protected UShortDataType SizeDataType { get; }
        public override byte Size => 2;
        protected override TA DefaultObject => Create(0);
        protected virtual string ToViewStringSeparator => ",";
        /// <summary>
        /// Edit text puts each element on its own line, while view text keeps them on one
        /// comma-separated line.
        /// </summary>
        protected virtual string ToEditStringSeparator => "\r\n";
        /// <summary>
        /// The split set holds both separators and spaces, so view text and edit text both parse
        /// back.
        /// </summary>
        protected virtual char[] CustomParseSplitChars => new[] { ',', ' ', '\r', '\n' };

        protected BaseArrayDataType()
        {
            ValueDataType = BaseLibrary.GetValue<T>();
            SizeDataType = BaseLibrary.UShort;
        }

        protected override TA Read(BinaryReader reader)
        {
            // The count comes before the elements, matching the order WriteData uses.
            var count = SizeDataType.ReadData(reader);
            return ReadArray(reader, count);
        }

        protected void WriteSize(BinaryWriter writer, int length)
        {
            // The count must fit a ushort; 65536 elements or more throw instead of being written
            // under a wrapped count.
            SizeDataType.WriteData(writer, checked((ushort)length));
        }

        public override void WriteData(BinaryWriter writer, TA data)
        {
            // A null array is written as count 0, so it reads back as an empty array rather than
            // null.
            if (data == null)
            {
                WriteSize(writer, 0);
                return;
            }
            WriteSize(writer, data.Count);
            WriteArray(writer, data);
        }

        protected abstract TA Create(ushort count);
        protected abstract TA ReadArray(BinaryReader reader, ushort count);
        protected abstract void WriteArray(BinaryWriter writer, TA data);

        public override bool IsObjectsChanged(TA oldObj, TA newObj)
        {
            return IsChanged(oldObj as T[], newObj as T[]);
        }

        /// <summary>
        /// Two nulls are unchanged, a single null is a change, and a length difference is a change.
        /// Otherwise the first element the element type reports as changed decides.
        /// </summary>
        private bool IsChanged(T[] oldObj, T[] newObj)
        {
            if (oldObj == null && newObj == null)
                return false;
            if (oldObj != null && newObj == null)
                return true;
            if (oldObj == null)
                return true;

            if (oldObj.Length != newObj.Length)
                return true;

            for (var i = 0; i < oldObj.Length; i++)
            {
                if (ValueDataType.IsObjectsChanged(oldObj[i], newObj[i]))
                    return true;
            }

            return false;
        }

        public override string ToViewString(TA data)
        {
            return ToCustomString(data as T[], ToViewStringSeparator);
        }

        public override string ToEditString(TA data)
        {
            return ToCustomString(data as T[], ToEditStringSeparator);
        }

        private string ToCustomString(T[] data, string separator)
        {
            if (data == null || data.Length == 0)
                return string.Empty;
            // Elements always use the element type's view string, even for edit text. Only the
            // separator differs, so [1,2,3] gives "1,2,3" for view and "1\r\n2\r\n3" for edit.
            var result = new StringBuilder(ValueDataType.ToViewString(data[0]));
            for (var i = 1; i < data.Length; i++)
            {
                result.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[i]));
            }
            return result.ToString();
        }

        public override TA CustomParse(string value)
        {
            var result = ParseToArray(value);
            // The parsed value is a T[], so when TA is another list type the empty default is
            // returned instead.
            return result is TA ? (TA)result : DefaultObject;
        }

        private object ParseToArray(string value)
        {
            var columns = SplitString(value);
            var arr = new T[columns.Length];
            for (var i = 0; i < columns.Length; i++)
            {
                arr[i] = ValueDataType.CustomParse(columns[i]);
            }
            return arr;
        }

        private string[] SplitString(string value)
        {
            // Empty pieces are dropped, so "1, 2,,3" yields three elements and an empty string
            // yields an empty array.
            return value.Split(CustomParseSplitChars, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
