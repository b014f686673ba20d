namespace Sellerix.ByteParser.DataTypes.Array2D
{
    /// <summary>
    /// Double 2D grids, created as double[row, column] and encoded cell by cell.
    /// </summary>
    public class DoubleArray2DDataType : Array2DDataType<double, double[,]>
    {
        protected override double[,] Create(int row, int column)
        {
            return new double[row, column];
        }
    }
}
