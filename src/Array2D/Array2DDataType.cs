/*
 * Serializes rectangular 2D arrays as a row count and a column count written through
 * DataTypesSize. The cells follow in row-major order, each through the element data type. The same
 * class compares grids cell by cell. It also turns grids into text with lines for rows and commas
 * between cells, and parses that text back. The element data type is fetched from BaseLibrary on
 * first use and cached for later calls.
 */
using System;
using System.IO;
using System.Text;
using Sellerix.ByteParser.DataTypes.Simple;

namespace Sellerix.ByteParser.DataTypes.Array2D
{
    public abstract class Array2DDataType<T, TA> : BaseDataType<TA> where TA : class
    {
        private BaseDataType<T> _valueDataType;
        /// <summary>
        /// Resolved lazily on first access and then reused by reads, writes, comparison and text
        /// conversion.
        /// </summary>
        protected BaseDataType<T> ValueDataType => _valueDataType ?? (_valueDataType = BaseLibrary.GetValue<T>());
        public override byte Size => 4;
        protected override TA DefaultObject => Create(0, 0);
        protected virtual string ToViewStringSeparator => ",";
        /// <summary>
        /// Both separators are commas; rows are always split by line breaks.
        /// </summary>
        protected virtual string ToEditStringSeparator => ",";
        protected virtual char[] CustomParseSplitChars => new[] { ',', ' ', '\r', '\n' };

        protected override TA Read(BinaryReader reader)
        {
            // Rows are read before columns, matching the order WriteSize writes them.
            var row = DataTypesSize.ReadSize(reader);
            var column = DataTypesSize.ReadSize(reader);
            // If Create returns something other than a T[,], the empty default is returned before
            // any cell is read.
            var tData = Create(row, column) as T[,];
            if (tData == null)
                return DefaultObject;

            // Cells go row by row, so a 2x3 grid reads (0,0),(0,1),(0,2) and then
            // (1,0),(1,1),(1,2), the same order WriteData uses.
            for (var r = 0; r < row; r++)
            {
                for (var c = 0; c < column; c++)
                {
                    tData[r, c] = ValueDataType.ReadData(reader);
                }
            }
            var result = tData as TA;
            if (result == null) result = DefaultObject;
            return result;
        }

        protected void WriteSize(BinaryWriter writer, int row, int column)
        {
            DataTypesSize.WriteSize(writer, row);
            DataTypesSize.WriteSize(writer, column);
        }

        public override void WriteData(BinaryWriter writer, TA data)
        {
            if (data == null)
            {
                // Null is written as a 0x0 grid, so it reads back as an empty array rather than
                // null.
                WriteSize(writer, 0, 0);
                return;
            }

            var tData = data as T[,];
            if (tData == null)
            {
                WriteSize(writer, 0, 0);
                return;
            }

            // Dimension 0 holds rows and dimension 1 holds columns, matching the read order.
            var rowLength = tData.GetLength(0);
            var columnLength = tData.GetLength(1);
            WriteSize(writer, rowLength, columnLength);
            for (var r = 0; r < rowLength; r++)
            {
                for (var c = 0; c < columnLength; c++)
                {
                    ValueDataType.WriteData(writer, tData[r, c]);
                }
            }
        }

        protected abstract TA Create(int row, int column);

        public override bool IsObjectsChanged(TA oldObj, TA newObj)
        {
            return IsChanged(oldObj as T[,], newObj as T[,]);
        }

        /// <summary>
        /// Null handling follows the one-dimensional comparison. Both dimensions must match before
        /// cells are compared, and the first changed cell ends the search.
        /// </summary>
        private bool IsChanged(T[,] oldObj, T[,] newObj)
        {
            if (oldObj == null && newObj == null)
                return false;
            if (oldObj != null && newObj == null)
                return true;
            if (oldObj == null)
                return true;

            if (oldObj.GetLength(0) != newObj.GetLength(0))
                return true;
            if (oldObj.GetLength(1) != newObj.GetLength(1))
                return true;

            for (var y = 0; y < oldObj.GetLength(0); y++)
            {
                for (var x = 0; x < oldObj.GetLength(1); x++)
                {
                    if (ValueDataType.IsObjectsChanged(oldObj[y, x], newObj[y, x]))
                        return true;
                }
            }

            return false;
        }

        public override string ToViewString(TA data)
        {
            return ToCustomString(data as T[,], ToViewStringSeparator);
        }

        public override string ToEditString(TA data)
        {
            return ToCustomString(data as T[,], ToEditStringSeparator);
        }

        private string ToCustomString(T[,] data, string separator)
        {
            // Length counts all cells, so any grid with a zero dimension, such as 3x0, yields an
            // empty string.
            if (data == null || data.Length <= 0)
                return string.Empty;
            var result = new StringBuilder();
            var rows = data.GetLength(0);
            for (var y = 0; y < rows; y++)
            {
                result.Append(ValueDataType.ToViewString(data[y, 0]));
                // Cells in a row use the separator and rows end with a line break, so a 2x2 grid
                // gives two lines.
                for (var x = 1; x < data.GetLength(1); x++)
                {
                    result.AppendFormat("{0}{1}", separator, ValueDataType.ToViewString(data[y, x]));
                }
                // The last row gets no trailing line break. AppendLine's newline is split on both
                // '\r' and '\n' when parsing, so the text parses back.
                if (y < rows - 1)
                {
                    result.AppendLine();
                }
            }
            return result.ToString();
        }

        public override TA CustomParse(string value)
        {
            // Null or empty text gives the empty 0x0 default.
            if (string.IsNullOrEmpty(value))
                return DefaultObject;
            var result = ParseTo2DArray(value);
            var tResult = result as TA;
            if (tResult == null) tResult = DefaultObject;
            return tResult;
        }

        private object ParseTo2DArray(string value)
        {
            var columns = SplitString(value);
            // The grid takes its dimensions from the split text: data lines become rows and comma
            // pieces become columns.
            var arr = new T[columns.GetLength(0), columns.GetLength(1)];
            for (var r = 0; r < columns.GetLength(0); r++)
            {
                for (var c = 0; c < columns.GetLength(1); c++)
                {
                    // Cells are not trimmed, so text such as "1, 2" passes " 2" to the element
                    // parser.
                    arr[r, c] = ValueDataType.CustomParse(columns[r, c]);
                }
            }
            return arr;
        }

        private string[,] SplitString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return new string[0, 0];
            // Blank lines are dropped, so "1,2\r\n\r\n3,4" gives two rows.
            var data = value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (data.Length == 0)
                return new string[0, 0];
            // Empty pieces are kept in every row, so "1,,2" gives three columns.
            var result = data[0].Split(',');
            if (result.Length == 0)
                return new string[0, 0];
            // The first row fixes the column count that every later row must match.
            var columnsCount = result.Length;
            var arr = new string[data.Length, columnsCount];
            for (var c = 0; c < result.Length; c++)
            {
                arr[0, c] = result[c];
            }

            for (var r = 1; r < data.Length; r++)
            {
                result = data[r].Split(',');
                // A ragged row throws; "1,2\n3" fails at row 1 with column count 1.
                if (columnsCount != result.Length)
                    throw new Exception($"Exception in method {GetType().Name}.SplitString expected column count = {columnsCount}, but in row = {r} column count = {result.Length}");
                for (var c = 0; c < result.Length; c++)
                {
                    arr[r, c] = result[c];
                }
            }
            return arr;
        }
    }
}
