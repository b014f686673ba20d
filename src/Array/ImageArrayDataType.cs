/*
 * Image arrays, encoded one element at a time through the element data type.
 */
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class ImageArrayDataType : ArrayDataType<ImageType, ImageType[]>
    {
        protected override ImageType[] Create(ushort count)
        {
            return new ImageType[count];
        }
    }
}
