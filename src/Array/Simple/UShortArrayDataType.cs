namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    /// <summary>
    /// This type derives from ArrayDataType, so it does not use the raw block copy.
    /// </summary>
    public class UShortArrayDataType : ArrayDataType<ushort, ushort[]>
    {
        protected override ushort[] Create(ushort count)
        {
            return new ushort[count];
        }
    }
}
