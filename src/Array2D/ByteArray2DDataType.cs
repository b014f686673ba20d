namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Byte 2D grids, created as byte[row, column] and encoded cell by cell.
    /// </summary>
    public class ByteArray2DDataType : Array2DDataType<byte, byte[,]>
    {
        protected override byte[,] Create(int row, int column)
        {
            return new byte[row, column];
        }
    }
}
