namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    /// <summary>
    /// This type derives from BaseArrayDataType directly, so it does not use the raw block copy.
    /// </summary>
    public class UShortArrayDataType : BaseArrayDataType<ushort, ushort[]>
    {
        protected override ushort[] Create(ushort count)
        {
            return new ushort[count];
        }
    }
}
