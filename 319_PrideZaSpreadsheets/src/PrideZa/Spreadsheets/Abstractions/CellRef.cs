using System;

namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// The 1-based row and column of a cell; two refs to the same cell are equal.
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

		public override int GetHashCode() => (Row * 16411) ^ Column;
	}
}
