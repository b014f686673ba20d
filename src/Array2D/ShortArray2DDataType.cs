namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Short 2D grids, created as short[row, column] and encoded cell by cell.
    /// </summary>
    public class ShortArray2DDataType : Array2DDataType<short, short[,]>
    {
        protected override short[,] Create(int row, int column)
        {
            return new short[row, column];
        }
    }
}
