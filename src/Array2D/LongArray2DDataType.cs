namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Long 2D grids, created as long[row, column] and encoded cell by cell.
    /// </summary>
    public class LongArray2DDataType : Array2DDataType<long, long[,]>
    {
        protected override long[,] Create(int row, int column)
        {
            return new long[row, column];
        }
    }
}
