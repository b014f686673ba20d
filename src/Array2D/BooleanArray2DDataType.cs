namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Boolean 2D grids, created as bool[row, column] and encoded cell by cell.
    /// </summary>
    public class BooleanArray2DDataType : Array2DDataType<bool, bool[,]>
    {
        protected override bool[,] Create(int row, int column)
        {
            return new bool[row, column];
        }
    }
}
