/*
 * Stores a value of any runtime type by writing its assembly name and full type name, followed by
 * the value in that type's own data type. Reading reverses this: it resolves the type by name,
 * using BaseLibrary's registered names as a fallback. It then reads the value with that type's
 * data type and returns the default when the type cannot be found. Text conversion goes through
 * the JSON Serializer.
 */
using System;
using System.IO;
using Sellerix.Json;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class ObjectDataType<T> : BaseDataType<T> {
        private StringDataType _typeDataType;

        /// <summary>
        /// Two strings, the assembly name and the type name, are the least a value needs, so
        /// ReadData checks that at least that much remains.
        /// </summary>
        public override    byte   Size              => (byte)(TypeDataType.Size * 2);
        protected override T      DefaultObject     => default(T);
        private StringDataType    TypeDataType      => _typeDataType ?? (_typeDataType = BaseLibrary.String);

        protected override T Read(BinaryReader reader) {
            string asmName  = TypeDataType.ReadData(reader);
            string typeName = TypeDataType.ReadData(reader);
            // For example, type "A.B" in assembly "Lib" gives "A.B, Lib", the form that
            // Type.GetType expects.
            string fullName = typeName + ", " + asmName;
            Type type = Type.GetType(fullName);

            if (type == null) {
                // Names that Type.GetType cannot resolve are looked up among the names registered
                // in BaseLibrary before the read gives up.
                if (!BaseLibrary.TryGetRegisteredType(fullName, out type)) {
                    Logger.Log.e($"Cannot get type by typeFullName='{typeName}', assemblyName='{asmName}'. Please register old -> new type in BaseLibrary with method RegisterTypeName");
                    return DefaultObject;
                }
            }

            // Rejects a stored type that T cannot hold, which would otherwise fail on the cast
            // below; its value is still read, so the next value starts at the right offset.
            if (!typeof(T).IsAssignableFrom(type)) {
                Logger.Log.e($"Type typeFullName='{typeName}', assemblyName='{asmName}' is not assignable to '{typeof(T).FullName}'");
                GetDataType(type).ToObject(reader);
                return DefaultObject;
            }

            return (T)GetDataType(type).ToObject(reader);
        }

        private static BaseDataType GetDataType(Type type) {
            return BaseLibrary.GetValue(type);
        }


        public override void WriteData(BinaryWriter writer, T data) {
            // The runtime type is recorded instead of T, so a derived value is read back as that
            // derived type.
            Type type = data.GetType();
            TypeDataType.WriteData(writer, type.Assembly.GetName().Name);
            TypeDataType.WriteData(writer, type.FullName);
            GetDataType(type).ToByteArray(writer, data);
        }

        public override T CustomParse(string value) {
            return Serializer.Deserialize<T>(value);
        }

        public override string ToViewString(T data) {
            return Serializer.Serialize(data);
        }
    }
}
