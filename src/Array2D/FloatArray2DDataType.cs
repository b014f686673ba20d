namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Float 2D grids, created as float[row, column] and encoded cell by cell.
    /// </summary>
    public class FloatArray2DDataType : Array2DDataType<float, float[,]>
    {
        protected override float[,] Create(int row, int column)
        {
            return new float[row, column];
        }
    }
}
