/*
 * Serializes reference-type DTOs as a presence mask, then a byte length, then the values of the
 * present properties. WriteData decides for each property whether to emit it, WriteMask and
 * ReadMask encode those flags as a self-sizing bit string, and Read rebuilds the object from the
 * flags and skips any bytes left inside the declared length. Default-value checkers are built once
 * per property type and shared by every instance through a static cache.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization;
using Sellerix.ByteParser.Pools;
using Sellerix.Extensions;
using Sellerix.Json;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.DataTypes.Generic.DTO
{
    public class IBaseDTORefDataType<T> : IBaseDTODataType<T>
        where T : class, IBaseDTO, new()
    {
        /// <summary>
        /// Shared across all T and threads; keyed by property type so each checker is built only
        /// once.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Func<object, bool>> DefaultCheck = new ConcurrentDictionary<Type, Func<object, bool>>();

        protected override T DefaultObject => new T();

        /// <summary>
        /// For a non-nullable value type, binds Equals(object) on a boxed default instance, so an
        /// int property tests value.Equals(0); every other type, Nullable&lt;T&gt; included, only
        /// tests for null.
        /// </summary>
        private static Func<object, bool> CreateDefaultChecker(Type targetType)
        {
            if (targetType.IsValueType && System.Nullable.GetUnderlyingType(targetType) == null)
            {
                var instance = Activator.CreateInstance(targetType);
                return (Func<object, bool>)targetType.GetMethod("Equals", new[] { typeof(object) })
                     .CreateDelegate(typeof(Func<object, bool>), instance);
            }
            return obj => obj == null;
        }

        private Func<object, bool>[] LocalDefaultChecks { get; }

        public IBaseDTORefDataType()
        {
            // Parallel to CachedProperties: LocalDefaultChecks[i] tests the value of
            // CachedProperties[i].
            LocalDefaultChecks = new Func<object, bool>[CachedProperties.Length];
            for (int i = 0; i < CachedProperties.Length; i++)
            {
                LocalDefaultChecks[i] = DefaultCheck.GetOrAdd(CachedProperties[i].PropertyType, CreateDefaultChecker);
            }
        }

        protected override T Read(BinaryReader reader)
        {
            // A type with no data members still consumes the one-byte empty mask that WriteData
            // writes for it.
            if (CachedProperties == null || CachedProperties.Length == 0)
            {
                ReadMask(reader);
                return DefaultObject;
            }
            // No constructor runs, so a property whose mask bit is clear keeps its CLR default
            // (null or zero), not any initializer value.
            var obj = (T)FormatterServices.GetUninitializedObject(typeof(T));
            var bits = ReadMask(reader);
            var sizeData = DataTypesSize.ReadSize(reader);
            var stream = reader.BaseStream;
            var start = stream.Position;
            for (int i = 0; i < CachedProperties.Length; i++)
            {
                // Mask bit i belongs to CachedProperties[i]; a mask shorter than the property list
                // counts as absent.
                if (i >= bits.Count || !bits[i])
                {
                    if (CachedProperties[i].AttributeT.IsRequired)
                    {
                        throw new Exception($"Type: '{Type.Name}', property: '{CachedProperties[i].PropertyName}' must have a value.");
                    }
                    continue;
                }
                // Values are read in CachedProperties order while WriteData emits them in
                // ascending Order, so the two line up as long as CachedProperties is sorted by
                // Order.
                var val = DataTypes[CachedProperties[i].AttributeT.Order].ToObject(reader);
                CachedProperties[i].SetValue(obj, val);
            }
            var end = stream.Position;
            if (end > start + sizeData)
            {
                InternalLog.Log.ByLevel(Logger.LogLevel.Error, "'{0} Read(BinaryReader reader)': 'BinaryReader reader' read more data than the size of data type", Type);
            }
            // Skips block bytes this type did not consume, such as values for mask bits beyond its
            // properties, so the next value starts at its declared offset; setting Position needs
            // a seekable stream.
            if (end < start + sizeData)
            {
                stream.Position = start + sizeData;
            }
            return obj;
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            // A null DTO writes no bytes, not even a mask.
            if (data == null) return;
            if (CachedProperties == null || CachedProperties.Length == 0)
            {
                WriteMask(writer, null);
                return;
            }
            var hasValues = new bool[CachedProperties.Length];
            // Indexed by Order so the write loop below emits values in ascending Order; empty
            // slots stay null and are skipped.
            var propertyValues = new object[DataTypes.Length];

            for (int i = 0; i < CachedProperties.Length; i++)
            {
                var property = CachedProperties[i];
                var valueObj = property.GetValue(data);
                // A null reference is left out unless the property is required, which throws. Any
                // other value is emitted when required or when it differs from its type's default,
                // so a non-required int holding 0 is left out and reads back as 0.
                if (!property.PropertyTypeIsValueType && valueObj == null)
                {
                    if (property.AttributeT.IsRequired)
                    {
                        throw new Exception($"Type: '{Type.Name}', property: '{property.PropertyName}' is required and must have a value.");
                    }
                    hasValues[i] = false;
                }
                else if (property.AttributeT.IsRequired || (valueObj != null && !LocalDefaultChecks[i](valueObj)))
                {
                    hasValues[i] = true;
                    propertyValues[property.AttributeT.Order] = valueObj;
                }
                else hasValues[i] = false;
            }

            WriteMask(writer, hasValues);
            // Values go to a separate buffer first so their byte count can be written ahead of
            // them; Read uses that count to skip anything it does not consume.
            var writeAction = new Action<BinaryWriter>(binaryWriter =>
            {
                for (int i = 0; i < propertyValues.Length; i++)
                {
                    var valueObj = propertyValues[i];
                    if (valueObj != null) DataTypes[i].ToByteArray(binaryWriter, valueObj);
                }
            });
            var bytes = BinaryStreamHelper.Write(writeAction);
            DataTypesSize.WriteSize(writer, bytes.Length);
            writer.Write(bytes);
        }

        /// <summary>
        /// Writes f = n / 7 one bits, a zero bit, then one flag bit per property, low bit first, in
        /// f + 1 bytes. For n = 3: f = 0, one byte with bit 0 clear and the flags in bits 1 to 3.
        /// For n = 7: f = 1, bit 0 set, bit 1 clear, and the flags in bits 2 to 8 across two bytes.
        /// A null array writes a single zero byte.
        /// </summary>
        public void WriteMask(BinaryWriter writer, bool[] propertyHasValues)
        {
            var f = propertyHasValues == null ? 0 : (propertyHasValues.Length / 7);
            var masks = new byte[f + 1];
            int j = 0;
            int k = 0;
            for (int i = 0; i < f; i++)
            {
                masks[k] |= (byte)(1 << j);
                j++;
                if (j == 8)
                {
                    j = 0;
                    k++;
                }
            }
            j++;
            if (j == 8)
            {
                j = 0;
                k++;
            }
            if (propertyHasValues != null)
            {
                for (int i = 0; i < propertyHasValues.Length; i++)
                {
                    if (propertyHasValues[i])
                        masks[k] |= (byte)(1 << j);
                    j++;
                    if (j == 8)
                    {
                        j = 0;
                        k++;
                    }
                }
            }
            writer.Write(masks);
        }

        /// <summary>
        /// Counts the leading one bits (f) up to the first zero bit, which tells it the mask spans
        /// f + 1 bytes, then collects every bit after that zero bit. The result holds the property
        /// flags followed by clear padding bits, which Read treats as absent.
        /// </summary>
        public BitArray ReadMask(BinaryReader reader)
        {
            byte f = 0;
            var b = true;
            BitArray masks = null;
            int k = 0;
            while (b)
            {
                var bits = new BitArray(new[] { reader.ReadByte() });
                for (var i = 0; i < bits.Count; i++)
                {
                    if (bits[i])
                    {
                        f++;
                    }
                    else
                    {
                        b = false;
                        // The f + 1 mask bytes less the f count bits and the zero bit.
                        masks = new BitArray(7 * (f + 1));
                        i++;
                        for (; i < bits.Count; i++)
                        {
                            masks[k++] = bits[i];
                        }
                    }
                }
            }
            if (f > 0)
            {
                // The count bits and the zero bit took f / 8 + 1 of the f + 1 bytes.
                var valueBits = new BitArray(reader.ReadBytes(f - f / 8));
                // Checks that the bytes read fill the rest of the mask exactly: for f = 1, six
                // bits come from the first byte, and the eight read here complete the fourteen.
                if (valueBits.Length != masks.Length - k)
                {
                    throw new Exception(string.Format("Different length, bits.Length={0}, propertyHasValues={1}",
                        valueBits.Length,
                        masks.Length - k));
                }
                var t = 0;
                while (k < masks.Length)
                {
                    masks[k] = valueBits[t];
                    k++;
                    t++;
                }
            }
            return masks;
        }

        /// <summary>
        /// Text forms go through Serializer rather than the binary layout; the edit string inherits
        /// this view string.
        /// </summary>
        public override T CustomParse(string value)
        {
            return Serializer.Deserialize<T>(value);
        }

        public override string ToViewString(T data)
        {
            return Serializer.Serialize(data);
        }
    }
}
