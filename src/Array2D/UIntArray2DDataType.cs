namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Uint 2D grids, created as uint[row, column] and encoded cell by cell.
    /// </summary>
    public class UIntArray2DDataType : Array2DDataType<uint, uint[,]>
    {
        protected override uint[,] Create(int row, int column)
        {
            return new uint[row, column];
        }
    }
}
