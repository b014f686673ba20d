/*
 * Color arrays, encoded one element at a time through the element data type.
 */
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class ColorArrayDataType : ArrayDataType<ColorType, ColorType[]>
    {
        protected override ColorType[] Create(ushort count)
        {
            return new ColorType[count];
        }
    }
}
