/*
 * Stores sbyte as one two's-complement byte and parses it with sbyte.Parse, which accepts '-128'
 * to '127'.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class SByteDataType : ValueDataType<sbyte>
    {
        public override byte Size => 1;

        protected override sbyte Read(BinaryReader reader)
        {
            return reader.ReadSByte();
        }

        public override void WriteData(BinaryWriter writer, sbyte data)
        {
            writer.Write(data);
        }

        public override sbyte CustomParse(string value)
        {
            return sbyte.Parse(value);
        }
    }
}
