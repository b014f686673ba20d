namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Sbyte 2D grids, created as sbyte[row, column] and encoded cell by cell.
    /// </summary>
    public class SByteArray2DDataType : Array2DDataType<sbyte, sbyte[,]>
    {
        protected override sbyte[,] Create(int row, int column)
        {
            return new sbyte[row, column];
        }
    }
}
