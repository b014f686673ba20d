namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Int 2D grids, created as int[row, column] and encoded cell by cell.
    /// </summary>
    public class IntArray2DDataType : Array2DDataType<int, int[,]>
    {
        protected override int[,] Create(int row, int column)
        {
            return new int[row, column];
        }
    }
}
