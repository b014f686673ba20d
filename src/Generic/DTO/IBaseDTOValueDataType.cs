/*
 * Serializes struct DTOs property by property in CachedProperties order. Each property goes
 * through the entry in DataTypes chosen by its attribute Order. The constructor refuses a struct
 * with no cached properties or with any property not marked required. Text conversion joins each
 * property's view string with commas. Parsing splits on commas and parses each piece by property
 * type through BaseLibrary.
 */
using System;
using System.IO;
using System.Text;
using Sellerix.ByteParser.DataTypes.Simple;
using Sellerix.Extensions;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.DataTypes.Generic.DTO
{
    public class IBaseDTOValueDataType<T> : IBaseDTODataType<T> where T : struct, IBaseDTO
    {
        protected override T DefaultObject => default;

        public IBaseDTOValueDataType()
        {
            if (CachedProperties == null || CachedProperties.Length == 0)
            {
                throw new Exception($"Struct by type: {Type.Name}, has not properties with DataMember attribute.");
            }

            for (var i = 0; i < CachedProperties.Length; i++)
            {
                // Construction fails on the first cached property that is not required, so every
                // property of an accepted struct is required.
                if (CachedProperties[i].AttributeT.IsRequired) continue;
                throw new Exception($"Struct property {CachedProperties[i].PropertyName} must be required and must have a value.");
            }
        }

        protected override T Read(BinaryReader reader)
        {
            // The struct is kept boxed in an object so each SetValue changes the same instance;
            // setting on an unboxed T would only change a copy.
            object result = Activator.CreateInstance<T>();
            for (var i = 0; i < CachedProperties.Length; i++)
            {
                // DataTypes is indexed by the property's Order, not by the loop position.
                // WriteData uses the same lookup, so bytes are read with the same types that wrote
                // them.
                var value = DataTypes[CachedProperties[i].AttributeT.Order].ToObject(reader);
                CachedProperties[i].SetValue(result, value);
            }
            return (T)result;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            for (var i = 0; i < CachedProperties.Length; i++)
            {
                var cachedProperty = CachedProperties[i];
                var valueObj = cachedProperty.GetValue(data);
                // A null reference-type property throws after the earlier properties have already
                // been written to the stream.
                if (cachedProperty.PropertyTypeIsValueType == false && valueObj == null)
                {
                    throw new Exception($"Property {cachedProperty.PropertyName} is required and must have a value.");
                }

                DataTypes[cachedProperty.AttributeT.Order].ToByteArray(writer, valueObj);
            }
        }

        public override T CustomParse(string value)
        {
            object result = Activator.CreateInstance<T>();
            if (CachedProperties == null || CachedProperties.Length == 0)
            {
                throw new Exception($"Struct by type: {Type.Name}, has not properties with DataMember attribute.");
            }
            // Pieces match properties by position with no trimming, so "1,2" fills two properties.
            // Fewer pieces than properties throws IndexOutOfRangeException.
            var columns = value.Split(',');
            for (var i = 0; i < CachedProperties.Length; i++)
            {
                var dataType = CachedProperties[i].PropertyType;
                var val = BaseLibrary.GetValue(dataType).Parse(columns[i]);
                CachedProperties[i].SetValue(result, val);
            }
            return (T)result;
        }

        public override string ToViewString(T data)
        {
            if (CachedProperties == null || CachedProperties.Length == 0)
            {
                throw new Exception($"Struct by type: {Type.Name}, has not properties with DataMember attribute.");
            }

            var result = new StringBuilder();
            for (var i = 0; i < CachedProperties.Length; i++)
            {
                var cachedProperty = CachedProperties[i];
                var value = cachedProperty.GetValue(data);
                var dataType = cachedProperty.PropertyType;
                var str = BaseLibrary.GetValue(dataType).ToViewString(value);
                result.Append(str);
                if (i < CachedProperties.Length - 1)
                {
                    result.Append(",");
                }
            }

            return result.ToString();
        }
    }
}
