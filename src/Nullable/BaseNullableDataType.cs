/*
 * Wraps the non-nullable data type for TR so that T can also be null. Values pass through the two
 * Convert methods. The inner data type is fetched from BaseLibrary on first use and then kept.
 */
using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Nullable {
    public abstract class BaseNullableDataType<T, TR> : BaseDataType<T> where TR : struct {
        private BaseDataType<TR> _dataType;
        private BaseDataType<TR> DataType => _dataType ?? (_dataType = BaseLibrary.GetValue<TR>());

        protected abstract T  Convert(TR o);
        protected abstract TR Convert(T  o);

        /// <summary>
        /// A zero size means ReadData reads whenever any byte remains, and returns null once the
        /// stream is at its end.
        /// </summary>
        public override byte Size         => 0;
        protected override T DefaultObject => default(T);


        protected override T Read(BinaryReader reader) {
            return Convert(DataType.ReadData(reader));
        }

        public override void WriteData(BinaryWriter writer, T data) {
            // A null value writes no bytes at all.
            if (data != null) {
                DataType.WriteData(writer, Convert(data));
            }
        }
        
        public override T CustomParse(string value) {
            return String.IsNullOrEmpty(value) ? DefaultObject : Convert(DataType.CustomParse(value));
        }
    }
}
