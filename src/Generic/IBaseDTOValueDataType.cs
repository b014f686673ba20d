/*
 * Handles DTOs as a fixed layout with no mask or size prefix. Every DataMember property must be
 * required, and each is written and read back in CachedProperties order with the element type
 * registered for its Order. The text form is the properties' own view strings joined by commas,
 * and CustomParse splits on commas to rebuild it.
 */
namespace Sellerix.ByteParser.DataTypes.Generic {
    using System;
    using System.IO;
    using Sellerix.Types.Interfaces;
    using Sellerix.Extensions;
    using System.Runtime.Serialization;
    using System.Text;
    using Sellerix.ByteParser.Pools;

    public class IBaseDTOValueDataType<T> : IBaseDTODataType<T> where T : IBaseDTO, new() {

        public IBaseDTOValueDataType() {
        }

        protected override T Read(BinaryReader reader) {
            if (this.CachedProperties == null || this.CachedProperties.Length == 0)
                throw new Exception("Struct by type: " + this.Type.Name + ", has not properties with DataMember attribute.");

            // When T is a struct, obj holds one boxed copy, so every SetValue lands on the same
            // instance and the final cast unboxes the filled value.
            object obj = new T();
            for (int i = 0; i < this.CachedProperties.Length; i++) {
                if (this.CachedProperties[i].AttributeT.IsRequired == false)
                    throw new Exception("Struct property " + this.CachedProperties[i].PropertyName + " must be required and must have a value.");
                var value = this.DataTypes[this.CachedProperties[i].AttributeT.Order].ToObject(reader);
                this.CachedProperties[i].SetValue(obj, value);
            }

            return (T)obj;
        }

        public override void WriteData(BinaryWriter writer, T data) {
            if (this.CachedProperties == null || this.CachedProperties.Length == 0)
                throw new Exception("Struct by type: " + this.Type.Name + ", has not properties with DataMember attribute.");

            // Because nothing marks which properties are present, an optional property is rejected
            // outright and a null reference-type value is refused; value types are written even
            // when they hold their default.
            for (int i = 0; i < this.CachedProperties.Length; i++) {
                var prop = this.CachedProperties[i];
                if (prop.AttributeT.IsRequired == false)
                    throw new Exception("Struct property " + prop.PropertyName + " must be required and must have a value.");

                var value = prop.GetValue(data);
                if (prop.PropertyTypeIsValueType == false && value == null)
                    throw new Exception("Property " + prop.PropertyName + " is required and must have a value.");

                this.DataTypes[prop.AttributeT.Order].ToByteArray(writer, value);
            }
        }

        public override T CustomParse(string value) {
            object obj = new T();
            if (this.CachedProperties == null || this.CachedProperties.Length == 0)
                throw new Exception("Struct by type: " + this.Type.Name + ", has not properties with DataMember attribute.");

            // The i-th piece goes to the i-th property, so "3,5" fills two properties with 3 and
            // 5. Fewer pieces than properties throws IndexOutOfRangeException, and extra pieces
            // are ignored.
            var subStrings = value.Split(',');
            for (int i = 0; i < this.CachedProperties.Length; i++) {
                var temp = BaseLibrary.GetValue(this.CachedProperties[i].PropertyType).Parse(subStrings[i]);
                this.CachedProperties[i].SetValue(obj, temp);
            }

            return (T)obj;
        }

        public override string ToViewString(T data) {
            if (this.CachedProperties == null || this.CachedProperties.Length == 0)
                throw new Exception("Struct by type: " + this.Type.Name + ", has not properties with DataMember attribute.");

            var result = new StringBuilder();

            // Produces the form CustomParse reads, so properties 3 and 5 give "3,5", with no comma
            // after the last value.
            for (int i = 0; i < this.CachedProperties.Length; i++) {
                var prop = this.CachedProperties[i];
                var value = prop.GetValue(data);
                var temp = BaseLibrary.GetValue(prop.PropertyType).ToViewString(value);
                result.Append(temp);
                if (i < this.CachedProperties.Length - 1)
                    result.Append(",");
            }

            return result.ToString();
        }
    }
}
