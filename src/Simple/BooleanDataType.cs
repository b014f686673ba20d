/*
 * Stores bool as one byte, 1 for true and 0 for false.
 */
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class BooleanDataType : ValueDataType<bool>
    {
        protected override bool DefaultObject => false;

        public override byte Size => 1;

        protected override bool Read(BinaryReader reader)
        {
            // Any nonzero byte reads as true.
            return reader.ReadByte() != 0;
        }

        public override void WriteData(BinaryWriter writer, bool data)
        {
            writer.Write(ToByte(data));
        }

        private static byte ToByte(bool data)
        {
            return (byte)(data ? 1 : 0);
        }

        /// <summary>
        /// Expects the edit form: only '1' gives true, '2' gives false, and 'true' is not a byte
        /// and fails to parse.
        /// </summary>
        public override bool CustomParse(string value)
        {
            return byte.Parse(value) == 1;
        }

        public override string ToViewString(bool data)
        {
            return base.ToViewString(data);
        }

        /// <summary>
        /// Edit strings are '1' or '0', so CustomParse reads them back.
        /// </summary>
        public override string ToEditString(bool data)
        {
            return ToByte(data).ToString();
        }
    }
}
