namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Ulong 2D grids, created as ulong[row, column] and encoded cell by cell.
    /// </summary>
    public class ULongArray2DDataType : Array2DDataType<ulong, ulong[,]>
    {
        protected override ulong[,] Create(int row, int column)
        {
            return new ulong[row, column];
        }
    }
}
