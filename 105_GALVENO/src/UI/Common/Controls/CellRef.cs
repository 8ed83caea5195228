using System;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// A cell of an <see cref="AdvancedGrid"/>: the 0-based index of its row among the grid's items and
	/// of its column among the grid's columns; two refs to the same cell are equal.
	/// </summary>
	public struct CellRef : IEquatable<CellRef>
	{
		public CellRef(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row { get; }

		public int Column { get; }

		public bool Equals(CellRef other) => Row == other.Row && Column == other.Column;

		public override bool Equals(object obj) => obj is CellRef other && Equals(other);

		public override int GetHashCode() => (Row * 397) ^ Column;
	}
}
