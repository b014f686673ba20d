/*
 * Guid 2D grids, created as Guid[row, column] and encoded cell by cell.
 */
using System;

namespace Sellerix.ByteParser.DataTypes.Array2D
{
    public class GuidArray2DDataType : Array2DDataType<Guid, Guid[,]>
    {
        protected override Guid[,] Create(int row, int column)
        {
            return new Guid[row, column];
        }
    }
}
