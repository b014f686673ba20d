/*
 * Date arrays, encoded one element at a time through the element data type.
 */
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class DateArrayDataType : ArrayDataType<Date, Date[]>
    {
        protected override Date[] Create(ushort count)
        {
            return new Date[count];
        }
    }
}
