/*
 * String arrays, encoded one element at a time through the element data type.
 */
namespace Sellerix.ByteParser.DataTypes.Array
{
    public sealed class StringArrayDataType : ArrayDataType<string, string[]>
    {
        protected override string[] Create(ushort count)
        {
            return new string[count];
        }
    }
}
