/*
 * Reads and writes arrays of structs as one raw block of bytes instead of element by element.
 * MemoryMarshal reinterprets the array's memory as bytes, so the layout and byte order are those
 * of the running machine. The count prefix is still handled by the base class. The sealed
 * subclasses only fix the element type.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public abstract class BaseSimpleArrayDataType<T> : BaseArrayDataType<T, T[]> where T : struct
    {
        protected override T[] Create(ushort count)
        {
            return new T[count];
        }

        protected override T[] ReadArray(BinaryReader reader, ushort count)
        {
            var result = Create(count);
            // The block length is count times the element type's Size; with a Size of 4, ten
            // elements read 40 bytes.
            var data = reader.ReadBytes(count * ValueDataType.Size);
            // The copy uses the bytes actually read, so a short stream leaves the tail elements
            // at default.
            data.CopyTo(MemoryMarshal.AsBytes(result.AsSpan()));
            return result;
        }

        protected override void WriteArray(BinaryWriter writer, T[] data)
        {
            var bytes = new byte[data.Length * ValueDataType.Size];
            // Writing copies the array's memory into a new buffer of count times Size bytes, the
            // same layout the read expects.
            MemoryMarshal.AsBytes(data.AsSpan()).CopyTo(bytes);
            writer.Write(bytes);
        }
    }

    /// <summary>
    /// Each sealed class here only names its element type and inherits all behaviour.
    /// </summary>
    public sealed class SByteArrayDataType : BaseSimpleArrayDataType<sbyte>
    {

    }
    public sealed class ShortArrayDataType : BaseSimpleArrayDataType<short>
    {

    }
    public sealed class UShortArrayDataType : BaseSimpleArrayDataType<ushort>
    {

    }
    public sealed class IntArrayDataType : BaseSimpleArrayDataType<int>
    {

    }
    public sealed class UIntArrayDataType : BaseSimpleArrayDataType<uint>
    {

    }
    public sealed class LongArrayDataType : BaseSimpleArrayDataType<long>
    {

    }
    public sealed class ULongArrayDataType : BaseSimpleArrayDataType<ulong>
    {

    }
    public sealed class FloatArrayDataType : BaseSimpleArrayDataType<float>
    {

    }
    public sealed class DoubleArrayDataType : BaseSimpleArrayDataType<double>
    {

    }
    public sealed class GuidArrayDataType : BaseSimpleArrayDataType<Guid>
    {

    }
}
