/*
 * Defines how one kind of value is converted to and from binary, parsed from text and shown as
 * text. There is an untyped face for callers that only know a Type, and a typed base that
 * implements it. The untyped members cast their object arguments to T and forward them to the
 * typed members. Reading goes through ReadData, which checks that enough bytes remain before it
 * calls the subclass's Read. It falls back to the default value on short input or on an exception.
 */
using System;
using System.IO;
using Sellerix.Logger;

namespace Sellerix.ByteParser.DataTypes {
    public abstract class BaseDataType {
        public abstract object GetDefaultObject { get; }
        public abstract Type   GetSourceType { get; }
        public abstract byte   Size { get; }

        public abstract object ToObject(BinaryReader reader);
        public abstract void   ToByteArray(BinaryWriter writer, object data);
        public abstract object Parse(string value);
        public abstract bool   Validate(object data);
        public abstract bool   IsObjectsChanged(object oldObj, object newObj);
        public abstract string ToViewString(object data);
        public abstract string ToEditString(object data);
    }


    public abstract class BaseDataType<T> : BaseDataType {
        protected abstract T    DefaultObject { get; }
        public override    object GetDefaultObject => DefaultObject;
        public override    Type   GetSourceType    => typeof(T);
        /// <summary>
        /// Marker text that Parse maps to the default value instead of handing it to CustomParse.
        /// </summary>
        private const      string Empty = "-";

        protected abstract T  Read(BinaryReader reader);
        public abstract void WriteData(BinaryWriter writer, T data);
        public abstract T    CustomParse(string value);


        
        /// <summary>
        /// Returns DefaultObject instead of throwing when the stream cannot be read, is already at
        /// its end or has fewer bytes left than Size. Any exception from Read is logged and also
        /// yields the default.
        /// </summary>
        public T ReadData(BinaryReader reader) {
            Stream stream = reader.BaseStream;

            if (!stream.CanRead) {
                return DefaultObject;
            }

            long position = stream.Position;
            long length   = stream.Length;

            if (position >= length) {
                return DefaultObject;
            }

            // Size is the least number of bytes a value needs. For example, Size 8 at position 10
            // of a 16-byte stream gives 18 > 16, so the default is returned without reading.
            if (position + Size > length) {
                return DefaultObject;
            }

            try {
                return Read(reader);
            } catch (Exception e) {
                InternalLog.Log.ByLevel(LogLevel.Error, "{0}.ReadData exception: {1}", GetType().Name, e);
                return DefaultObject;
            }
        }


        public override object ToObject(BinaryReader reader) {
            return ReadData(reader);
        }


        public override void ToByteArray(BinaryWriter writer, object data) {
            WriteData(writer, (T)data);
        }

        public override object Parse(string value) {
            return value == Empty ? DefaultObject : CustomParse(value);
        }

        public override bool Validate(object data) {
            return data is T;
        }


        /// <summary>
        /// Reports a change when the two values are not equal by the old value's Equals.
        /// </summary>
        public virtual bool IsObjectsChanged(T oldObj, T newObj) {
            return !oldObj.Equals(newObj);
        }

        public override bool IsObjectsChanged(object oldObj, object newObj) {
            return IsObjectsChanged((T)oldObj, (T)newObj);
        }


        public virtual string ToViewString(T data) {
            return data.ToString();
        }

        public override string ToViewString(object data) {
            return ToViewString((T)data);
        }


        public virtual string ToEditString(T data) {
            return data.ToString();
        }

        public override string ToEditString(object data) {
            return ToEditString((T)data);
        }
    }
}
