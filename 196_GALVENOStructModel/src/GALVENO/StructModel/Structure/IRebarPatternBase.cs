
namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A part of a member where a rebar group lies, from a start to an end position.
	/// </summary>
	public interface IRebarPatternBase
	{
		/// <summary>Gets or sets where the part begins.</summary>
		double StartPosition { get; set; }

		/// <summary>Gets or sets where the part ends.</summary>
		double EndPosition { get; set; }

		/// <summary>Gets whether the positions are relative to the member's length.</summary>
		bool IsRelative { get; }

		/// <summary>Gets or sets whether the positions are relative to the member's length.</summary>
		bool UseRelativePosition { get; set; }

		/// <summary>Gets or sets where the part begins, as <see cref="StartPosition"/>.</summary>
		double AbsoluteBeginPosition { get; set; }

		/// <summary>Gets or sets where the part ends, as <see cref="EndPosition"/>.</summary>
		double AbsoluteEndPosition { get; set; }

		/// <summary>Gets or sets whether the positions are relative to the member's length, as <see cref="UseRelativePosition"/>.</summary>
		bool Relative { get; set; }

		/// <summary>Gets or sets whether the unit coordinates are absolute.</summary>
		bool IsAbsoluteCoordinates { get; set; }

		/// <summary>Gets or sets the coordinate of the start in the section.</summary>
		double UnitCoordinateStart { get; set; }

		/// <summary>Gets or sets the coordinate of the end in the section.</summary>
		double UnitCoordinateEnd { get; set; }
	}
}
