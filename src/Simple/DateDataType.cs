/*
 * Stores a Date as day, month and year through the byte and short data types, in that order. Text
 * goes to Date's string constructor.
 */
using System.IO;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Simple {
    public class DateDataType : BaseDataType<Date> {
        private readonly ByteDataType _dayDataType   = BaseLibrary.Byte;
        private readonly ByteDataType _monthDataType = BaseLibrary.Byte;
        private readonly ShortDataType _yearDataType = BaseLibrary.Short;

        protected override Date DefaultObject => default(Date);

        /// <summary>
        /// Size is the sum of the three field sizes, so ReadData only reads a date when all three
        /// fields are present.
        /// </summary>
        public override byte Size => (byte)(_dayDataType.Size + _monthDataType.Size + _yearDataType.Size);


        protected override Date Read(BinaryReader reader) {
            // C# evaluates arguments left to right, so these reads match the day, month, year
            // order in which WriteData writes them.
            return new Date(_dayDataType.ReadData(reader), _monthDataType.ReadData(reader), _yearDataType.ReadData(reader));
        }

        public override void WriteData(BinaryWriter writer, Date data) {
            _dayDataType.WriteData(writer, data.Day);
            _monthDataType.WriteData(writer, data.Month);
            _yearDataType.WriteData(writer, data.Year);
        }

        /// <summary>
        /// Compares field by field with each field's own data type and returns at the first field
        /// that differs.
        /// </summary>
        public override bool IsObjectsChanged(Date oldObj, Date newObj) {
            if (_dayDataType.IsObjectsChanged(oldObj.Day, newObj.Day)) {
                return true;
            }

            if (_monthDataType.IsObjectsChanged(oldObj.Month, newObj.Month)) {
                return true;
            }

            if (_yearDataType.IsObjectsChanged(oldObj.Year, newObj.Year)) {
                return true;
            }

            return false;
        }

        public override Date CustomParse(string value) {
            return new Date(value);
        }
    }
}
