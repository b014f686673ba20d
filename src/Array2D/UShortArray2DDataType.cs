namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Ushort 2D grids, created as ushort[row, column] and encoded cell by cell.
    /// </summary>
    public class UShortArray2DDataType : Array2DDataType<ushort, ushort[,]>
    {
        protected override ushort[,] Create(int row, int column)
        {
            return new ushort[row, column];
        }
    }
}
