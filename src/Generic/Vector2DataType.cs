/*
 * Serializes IVector2 values as X then Y, using the data type of T's first generic argument, and
 * parses them from 'x:y' text.
 */
using System;
using System.IO;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Generic
{
    public class Vector2DataType<T> : BaseDataType<T> where T : IVector2, new()
    {
        private BaseDataType _dataType;

        private BaseDataType DataType
        {
            get { return _dataType ?? (_dataType = BaseLibrary.GetValue(typeof(T).GetGenericArguments()[0])); }
        }

        /// <summary>
        /// Two values of the component type, cast to byte.
        /// </summary>
        public override byte Size => (byte) (DataType.Size * 2);

        protected override T DefaultObject => new T();

        protected override T Read(BinaryReader reader)
        {
            var vector = new T();
            // Arguments evaluate left to right, so the first value read is X, matching the write
            // order.
            vector.Init(DataType.ToObject(reader), DataType.ToObject(reader));
            return vector;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            DataType.ToByteArray(writer, data.Xpoint);
            DataType.ToByteArray(writer, data.Ypoint);
        }

        public override T CustomParse(string value)
        {
            // Empty parts are dropped: '3:' gives only X = 3, and Y takes the component type's
            // default.
            var arr = value.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            var obj1 = arr.Length > 0 ? DataType.Parse(arr[0]) : DataType.GetDefaultObject;
            var obj2 = arr.Length > 1 ? DataType.Parse(arr[1]) : DataType.GetDefaultObject;
            var vector = new T();
            vector.Init(obj1, obj2);
            return vector;
        }
    }
}
