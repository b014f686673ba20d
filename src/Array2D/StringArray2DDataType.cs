namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// String 2D grids, created as string[row, column] and encoded cell by cell.
    /// </summary>
    public class StringArray2DDataType : Array2DDataType<string, string[,]>
    {
        protected override string[,] Create(int row, int column)
        {
            return new string[row, column];
        }
    }
}
