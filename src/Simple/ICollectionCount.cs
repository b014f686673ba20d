/*
 * Contract for reading and writing a collection count, with its byte size and maximum value.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public interface ICollectionCount
    {
        byte Size { get; }
        int MaxValue { get; }
        void Write(BinaryWriter writer, int value);
        int ReadNumber(BinaryReader reader);
    }
}
