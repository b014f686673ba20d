/*
 * Converts between typed values and bytes. The BaseDataType description lists field types in
 * order, and each one reads or writes its value through a BinaryReader or BinaryWriter supplied by
 * BinaryStreamHelper. ObjectToByteArray and ByteArrayToObject handle whole objects with
 * BinaryFormatter instead. Construct copies matching properties from a base-typed object into a
 * new derived one.
 */
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.Pools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace Sellerix.ByteParser
{
	public static class Methods
	{
		#region ConvertionToObject
		public static object[] ToObjects(IList<BaseDataType> description, byte[] bytes) {
			var result = new object[description.Count];
			bytes = bytes ?? new byte[0];
			// When both inputs are empty, this returns the empty array without opening a reader.
			if (description.Count == 0 && bytes.Length == 0) {
				return result; // nothing to see here
			}
			// One reader is shared by the whole loop, so each data type starts where the previous
			// one stopped, and the result keeps the description's order.
			Func<BinaryReader, object[]> func = (reader) => {
				for (int i = 0; i < description.Count; i++) {
					result[i] = ToObject(description[i], reader);
				}
				return result;
			};
			return BinaryStreamHelper.Read(bytes, func);
		}

		public static object ToObject(this Type type, BinaryReader reader) {
			var dataType = BaseLibrary.GetValue(type);
			return ToObject(dataType, reader);
		}

		/// <summary>
		/// If the bytes run out, this returns the type's default instead. For example, three
		/// descriptions but bytes for only two give the third slot its default object.
		/// </summary>
		static object ToObject(BaseDataType dataType, BinaryReader reader) {
			try {
				return dataType.ToObject(reader);
			} catch (EndOfStreamException) {
				return dataType.GetDefaultObject;
			}
		}
		#endregion

		#region ConvertionToByteArray
		/// <summary>
		/// The loop runs over data's length, so description must have at least that many entries.
		/// </summary>
		public static byte[] ToByteArray(IList<BaseDataType> description, string[] data, out object[] objData) {
			objData = new object[data.Length];
			for (int i = 0; i < data.Length; i++) {
				objData[i] = description[i].Parse(data[i]);
			}
			return ToByteArray(description, objData);
		}
		public static byte[] ToByteArray(IList<BaseDataType> description, object[] data) {
			Action<BinaryWriter> action = (writer) => {
				for (int i = 0; i < description.Count; i++) {
					try {
						description[i].ToByteArray(writer, data[i]);
					} catch (Exception e) {
						StringBuilder sb = new StringBuilder();
						foreach (BaseDataType d in description) {
							sb.AppendFormat("{0}, ", d);
						}
						throw new Exception(string.Format("DataTypes[{0}], description[{1}]={2}, data[{1}]={3}", sb, i, description[i], data[i]), e);
					}
				}
			};
			return BinaryStreamHelper.Write(action);
		}

		public static byte[] ObjectToByteArray(object o) {
			if (o == null) {
				return null;
			}
			using (var ms = new MemoryStream()) {
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(ms, o);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// Null or empty bytes yield a fresh T instead of being deserialized.
		/// </summary>
		public static T ByteArrayToObject<T>(byte[] bytes) where T : new() {
			if (bytes == null || bytes.Length == 0) {
				return new T();
			}
			using (var ms = new MemoryStream(bytes)) {
				BinaryFormatter bf = new BinaryFormatter();
				return (T)bf.Deserialize(ms);
			}
		}
		#endregion

		#region Others
		public static T Construct<TF, T>(TF Base) where T : TF, new() {
			var typeBase = typeof(TF);
			var myObj = new T();

			var properties = typeBase.GetProperties();

			// A property of TF is copied only when T has a settable property with the same name
			// and type; indexers on either side are skipped.
			foreach (var prop in properties) {
				var targetProp = typeof(T).GetProperty(prop.Name, prop.PropertyType);
				if (targetProp != null && targetProp.GetSetMethod() != null && prop.GetIndexParameters().Length == 0 && targetProp.GetIndexParameters().Length == 0)
					targetProp.SetValue(myObj, prop.GetValue(Base, null), null);
			}

			return myObj;
		}
		#endregion
	}
}
