/*
 * Extension methods that pick a data type and use it to turn values into bytes or text, and bytes
 * back into values. The data type comes from BaseLibrary by Type or by generic T, or is passed in
 * directly. Byte-array overloads borrow a pooled stream through BinaryStreamHelper. The
 * BinaryWriter and BinaryReader overloads write or read in place, so several values can share one
 * stream.
 */
using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes {
    public static class DataTypeExt {
        /// <summary>
        /// The local function captures data and type, and everything it writes becomes the returned
        /// array.
        /// </summary>
        public static byte[] ToBytes(this object data, Type type) {
            return Pools.BinaryStreamHelper.Write(OnWriter);
            void OnWriter(BinaryWriter writer) {
                ToBytes(data, type, writer);
            }
        }


        /// <summary>
        /// The untyped path: ToByteArray casts the value to the data type's own type, so data must
        /// really be of the type given.
        /// </summary>
        public static void ToBytes(this object data, Type type, BinaryWriter writer) {
            BaseDataType dataType = BaseLibrary.GetValue(type);
            dataType.ToByteArray(writer, data);
        }

        public static byte[] ToBytes<T>(this T data) {
            return Pools.BinaryStreamHelper.Write(OnWriter);
            void OnWriter(BinaryWriter writer) {
                ToBytes(data, writer);
            }
        }


        public static void ToBytes<T>(this T data, BinaryWriter writer) {
            BaseDataType<T> dataType = BaseLibrary.GetValue<T>();
            dataType.WriteData(writer, data);
        }

        public static byte[] ToBytes<TR, T>(this T data, TR dataType) where TR : BaseDataType<T> {
            return Pools.BinaryStreamHelper.Write(OnWriter);
            void OnWriter(BinaryWriter writer) {
                dataType.WriteData(writer, data);
            }
        }


        public static string ToViewString(this object data, Type type) {
            BaseDataType dataType = BaseLibrary.GetValue(type);
            return dataType.ToViewString(data);
        }


        public static string ToViewString<T>(this T data) {
            BaseDataType<T> dataType = BaseLibrary.GetValue<T>();
            return dataType.ToViewString(data);
        }


        public static string ToEditString(this object data, Type type) {
            BaseDataType dataType = BaseLibrary.GetValue(type);
            return dataType.ToEditString(data);
        }


        public static string ToEditString<T>(this T data) {
            BaseDataType<T> dataType = BaseLibrary.GetValue<T>();
            return dataType.ToEditString(data);
        }


        public static T ToDataType<T>(this BinaryReader reader) {
            BaseDataType<T> dataType = BaseLibrary.GetValue<T>();
            return dataType.ReadData(reader);
        }


        public static T ToDataType<T>(this byte[] bytes) {
            BaseDataType<T> dataType = BaseLibrary.GetValue<T>();
            return ToDataType<BaseDataType<T>, T>(bytes, dataType);
        }


        public static T ToDataType<TR, T>(this byte[] bytes, TR dataType) where TR : BaseDataType<T> {
            // Null or empty input returns the type's default without touching the pool. Otherwise
            // reading starts at the first byte, and ReadData applies its length checks.
            return bytes == null || bytes.Length == 0 ? (T)dataType.GetDefaultObject : Pools.BinaryStreamHelper.Read(bytes, dataType.ReadData);
        }

        public static object ToDataType(this byte[] bytes, Type type) {
            BaseDataType dataType = BaseLibrary.GetValue(type);
            return bytes == null || bytes.Length == 0 ? dataType.GetDefaultObject : Pools.BinaryStreamHelper.Read(bytes, dataType.ToObject);
        }
    }
}
