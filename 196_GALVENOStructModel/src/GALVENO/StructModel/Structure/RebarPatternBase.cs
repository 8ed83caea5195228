using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of a member where a rebar group lies, from a start to an end position, absolute or
	/// relative to the member's length; a model item with an id, by which its group finds it.
	/// </summary>
	[Serializable]
	public class RebarPatternBase : ElementBase, IRebarSingleGroupPattern
	{
		/// <summary>Gets or sets where the part begins.</summary>
		public double StartPosition { get; set; }

		/// <summary>Gets or sets where the part ends.</summary>
		public double EndPosition { get; set; }

		/// <summary>Gets or sets whether the positions are relative to the member's length.</summary>
		public bool IsRelative { get; set; }

		/// <inheritdoc/>
		public bool UseRelativePosition { get => this.IsRelative; set => this.IsRelative = value; }

		/// <inheritdoc/>
		public bool Relative { get => this.IsRelative; set => this.IsRelative = value; }

		/// <inheritdoc/>
		public double AbsoluteBeginPosition { get => this.StartPosition; set => this.StartPosition = value; }

		/// <inheritdoc/>
		public double AbsoluteEndPosition { get => this.EndPosition; set => this.EndPosition = value; }

		/// <inheritdoc/>
		public bool IsAbsoluteCoordinates { get; set; }

		/// <inheritdoc/>
		public double UnitCoordinateStart { get; set; }

		/// <inheritdoc/>
		public double UnitCoordinateEnd { get; set; }
	}
}
