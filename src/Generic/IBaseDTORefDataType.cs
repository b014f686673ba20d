/*
 * Reads and writes DTO reference types as a variable-length presence mask, then a size prefix,
 * then the bytes of each present property, and converts them to and from text with Serializer.
 * WriteData decides which properties count as present. WriteMask encodes those flags behind a run
 * of one-bits that gives the mask length, and ReadMask decodes that run to know how many mask
 * bytes to consume. Read then walks the flags, reads a value for each set bit, and uses the size
 * prefix to land exactly at the end of the payload.
 */
namespace Sellerix.ByteParser.DataTypes.Generic {
    using System;
    using System.Collections;
    using System.IO;
    using Sellerix.Types.Interfaces;
    using Sellerix.Extensions;
    using Sellerix.Json;
    using Sellerix.ByteParser.Pools;

    public class IBaseDTORefDataType<T> : IBaseDTODataType<T> where T : 
        class, IBaseDTO, new() {

        protected override T Read(BinaryReader reader) {
            T obj = new T();

            // With no DataMember properties, only the mask is read. This matches WriteData,
            // which writes only a one-byte mask in that case.
            if (this.CachedProperties == null || this.CachedProperties.Length == 0) {
                this.ReadMask(reader);
                return obj;
            }

            BitArray mask = this.ReadMask(reader);

            // The size counts only the payload bytes written after it by WriteData, so the
            // position after this read is where the property values start.
            var size = DataTypesSize.ReadSize(reader);
            var stream = reader.BaseStream;
            var startPosition = stream.Position;

            for (int i = 0; i < this.CachedProperties.Length; i++) {
                // Mask bits are matched to properties by their position in CachedProperties; a
                // missing or clear bit is allowed only for optional properties.
                if (i >= mask.Count || mask[i] == false) {
                    if (this.CachedProperties[i].AttributeT.IsRequired)
                        throw new Exception(String.Format("Type: '{0}', property: '{1}' must have a value.",
                            this.Type.Name, this.CachedProperties[i].PropertyName));
                    continue;
                }
                var tmp = this.DataTypes[this.CachedProperties[i].AttributeT.Order].ToObject(reader);
                this.CachedProperties[i].SetValue(obj, tmp);
            }

            // The size prefix lets the reader realign: unread trailing payload is skipped so the
            // next value in the stream starts at the right place, while an overrun can only be
            // logged.
            long actualPosition = stream.Position;
            if (actualPosition > startPosition + size) {
                InternalLog.Log.ByLevel(Logger.LogLevel.Error, "'{0} Read(BinaryReader reader)': 'BinaryReader reader' read more data than the size of data type", this.Type);
            }
            if (actualPosition < startPosition + size) {
                stream.Position = startPosition + size;
            }

            return obj;
        }
        public override void WriteData(BinaryWriter writer, T data) {
            // A null object writes nothing at all, not even a mask.
            if (data == null)
                return;

            if (this.CachedProperties == null || this.CachedProperties.Length == 0) {
                this.WriteMask(writer, null);
                return;
            }

            var hasValues = new bool[this.CachedProperties.Length];
            var propertyValues = new object[this.DataTypes.Length];

            for (int i = 0; i < this.CachedProperties.Length; i++) {
                var prop = this.CachedProperties[i];
                var value = prop.GetValue(data);

                // Optional value-type properties are written only when they differ from the type's
                // default, so an int of 0 is left out and reads back as the default of a new T;
                // required ones are always written.
                if (prop.PropertyTypeIsValueType) {
                    if (prop.AttributeT.IsRequired == false) {
                        var tmp = Activator.CreateInstance(prop.PropertyType);
                        if (value != null && value.Equals(tmp) == false) {
                            hasValues[i] = true;
                            propertyValues[prop.AttributeT.Order] = value;
                        }
                        else
                            hasValues[i] = false;
                    }
                    else {
                        hasValues[i] = true;
                        propertyValues[prop.AttributeT.Order] = value;
                    }
                    continue;
                }
                else if (value == null) {
                    if (prop.AttributeT.IsRequired)
                        throw new Exception("Type: '" + this.Type.Name + "', property: '" + prop.PropertyName + "' is required and must have a value.");
                    hasValues[i] = false;
                    continue;
                }

                hasValues[i] = true;
                propertyValues[prop.AttributeT.Order] = value;
            }

            this.WriteMask(writer, hasValues);

            // Values go into a separate buffer first so their total length can be written before
            // them. Slots are visited in Order, and empty or null slots add no bytes.
            var buffer = BinaryStreamHelper.Write((binaryWriter) => {
                for (int i = 0; i < propertyValues.Length; i++) {
                    var o = propertyValues[i];
               
                    if (o != null)
                        this.DataTypes[i].ToByteArray(binaryWriter, o);
                }
            });

            DataTypesSize.WriteSize(writer, buffer.Length);
            writer.Write(buffer);
        }

        public void WriteMask(BinaryWriter writer, bool[] propertyHasValues) {

            // Adds one mask byte per seven flags, because each extra byte costs one prefix bit: n
            // = 7q + r flags, plus q prefix bits and one terminator, fit in q + 1 bytes.
            var length = propertyHasValues == null ? 0 : propertyHasValues.Length / 7;
            var mask = new byte[length + 1];

            int bitMask = 0;
            int maskIndex = 0;

            for (int i = 0; i < length; i++) {
                mask[maskIndex] |= (byte)(1 << bitMask);
                bitMask++;
                if (bitMask == 8) {
                    bitMask = 0;
                    maskIndex++;
                }
            }
            // Skips the zero bit that ends the prefix, so the flags start right after it. With 10
            // flags the prefix is one bit, bit 1 is the terminator, and the flags take bits 2
            // through 11 of two bytes.
            bitMask++;
            if (bitMask == 8) {
                bitMask = 0;
                maskIndex++;
            }

            if (propertyHasValues != null) {
                for (int i = 0; i < propertyHasValues.Length; i++) {
                    if (propertyHasValues[i])
                        mask[maskIndex] |= (byte)(1 << bitMask);
                    bitMask++;
                    if (bitMask == 8) {
                        bitMask = 0;
                        maskIndex++;
                    }
                }
            }

            writer.Write(mask);
        }

        /// <summary>
        /// Reads the one-bits prefix byte by byte until the zero terminator. The count of one-bits
        /// says how many mask bytes follow the first; a prefix that runs past a byte has already
        /// read count / 8 of them.
        /// </summary>
        public BitArray ReadMask(BinaryReader reader) {
            byte count = 0;

            bool ok = true;
            BitArray allBits = null;
            int k = 0;
            while (ok) {
                var bits = new BitArray(new[] { reader.ReadByte() });
                for(int i = 0; i < bits.Count; i++) {
                    if (bits[i]) {
                        count++;
                    }
                    else {
                        ok = false;
                        // last is how many bits remain in the current byte after the terminator,
                        // and allBits holds those plus every bit of the following bytes. With one
                        // prefix bit, last = 6 and the length is 8 + 6 = 14, which covers 10 flags
                        // and four padding bits.
                        int last = (8 - (count + 1) % 8) % 8;
                        allBits = new BitArray((count - count / 8) * 8 + last);

                        i++;
                        for (; i < bits.Count; i++) {
                            allBits[k++] = bits[i];
                        }
                    }
                }
            }

            if (count > 0) {
                // Fills the rest of allBits from the following count - count / 8 bytes. Their bit
                // total must equal the space left, or the read fails.
                BitArray onlyValues = new BitArray(reader.ReadBytes(count - count / 8));

                if(onlyValues.Length != (allBits.Length - k))
                    throw new Exception(String.Format("Different length, bits.Length={0}, propertyHasValues={1}", onlyValues.Length, allBits.Length - k));

                int t = 0;
                while (k < allBits.Length) {
                    allBits[k] = onlyValues[t];
                    k++;
                    t++;
                }
            }

            return allBits;
        }

        public override T CustomParse(string value) {
            return Serializer.Deserialize<T>(value);
        }

        public override string ToViewString(T data) {
            return Serializer.Serialize(data);
        }
    }
}
