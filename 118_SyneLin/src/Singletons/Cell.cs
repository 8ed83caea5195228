/*
 * Represents an immutable row and column position, with a nested comparer so cells with equal
 * indices match as keys in hashed collections.
 */
using System.Collections.Generic;

namespace Singletons
{
    internal class Cell
    {
        readonly int rowIndex;
        readonly int columnIndex;

        internal Cell(int rowIndex, int columnIndex)
        {
            this.rowIndex = rowIndex;
            this.columnIndex = columnIndex;
        }
        internal int Row => rowIndex;
        internal int Column => columnIndex;

        internal class CellComparer : IEqualityComparer<Cell>
        {
            public bool Equals(Cell x, Cell y)
            {
                return x.Row == y.Row && x.Column == y.Column;
            }

            public int GetHashCode(Cell obj)
            {
                // Shifts column by 16 bits, so row 3, column 2 hashes to 3 + 131072 = 131075.
                return obj.Row + (obj.Column << 16);
            }
        }
    }
}
