/*
 * Stores an enum through the data type of its underlying integer type, so it takes that type's
 * Size and byte layout. Text is parsed with ParseToEnum.
 */
using System;
using System.IO;
using Sellerix.Extensions;

namespace Sellerix.ByteParser.DataTypes {
    public class EnumDataType<T> : BaseDataType<T> where T : struct, IConvertible {
        private readonly BaseDataType _underlyingDataType;
        private readonly Type         _type;

        protected override T DefaultObject => new T();
        public override    byte Size       => _underlyingDataType.Size;


        public EnumDataType() {
            _type              = typeof(T);
            _underlyingDataType = BaseLibrary.GetValue(Enum.GetUnderlyingType(_type));
        }
        
        public override T CustomParse(string value) {
            return value.ParseToEnum<T>();
        }


        protected override T Read(BinaryReader reader) {
            // Reads the underlying number and converts it back to T with Enum.ToObject, which also
            // accepts numbers that name no member.
            return (T)Enum.ToObject(_type, _underlyingDataType.ToObject(reader));
        }

        public override void WriteData(BinaryWriter writer, T data) {
            _underlyingDataType.ToByteArray(writer, data);
        }
    }
}
