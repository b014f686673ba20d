/*
 * Stores float as its four-byte IEEE 754 form through BinaryWriter and parses text with
 * float.Parse.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class FloatDataType : ValueDataType<float>
    {
        public override byte Size => 4;

        protected override float Read(BinaryReader reader)
        {
            return reader.ReadSingle();
        }

        public override void WriteData(BinaryWriter writer, float data)
        {
            writer.Write(data);
        }

        /// <summary>
        /// float.Parse uses the current culture, so the decimal separator it expects follows that
        /// culture.
        /// </summary>
        public override float CustomParse(string value)
        {
            return float.Parse(value);
        }
    }
}
