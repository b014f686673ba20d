/*
 * Stores strings in BinaryWriter's length-prefixed encoding, reads them back with ReadString, and
 * uses the text unchanged as the parsed form.
 */
using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Simple
{
    public class StringDataType : BaseDataType<string>
    {
        protected override string DefaultObject => String.Empty;

        public override byte Size => 2;

        protected override string Read(BinaryReader reader)
        {
            return reader.ReadString();
        }

        public override void WriteData(BinaryWriter writer, string data)
        {
            writer.Write(data);
        }

        /// <summary>
        /// The static String.Equals compares ordinally and treats two nulls as equal.
        /// </summary>
        public override bool IsObjectsChanged(string oldObj, string newObj)
        {
            return !String.Equals(oldObj, newObj);
        }

        public override string CustomParse(string value)
        {
            return value;
        }
    }
}
