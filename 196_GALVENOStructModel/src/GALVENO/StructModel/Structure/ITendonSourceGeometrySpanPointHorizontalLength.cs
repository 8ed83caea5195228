namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A span point placed along its span: its horizontal position (absolute or relative to the
	/// span's length, measured from what <see cref="HorizontalDistance"/> says) and the length of
	/// the straight piece through it.
	/// </summary>
	public interface ITendonSourceGeometrySpanPointHorizontalLength : ITendonSourceGeometrySpanPointBase
	{
		/// <summary>Gets what the horizontal position is measured from.</summary>
		HorizontalDistanceFrom HorizontalDistance { get; }

		/// <summary>Gets the horizontal position of the point.</summary>
		double HorizontalDistanceValue { get; }

		/// <summary>Gets the length of the straight piece through the point.</summary>
		double Length { get; }

		/// <summary>Gets a value indicating whether the position and the length are relative to the span's length.</summary>
		bool Relative { get; }

		/// <summary>Sets what the horizontal position is measured from, on a span of the given length.</summary>
		void SetHorizontalDistance(HorizontalDistanceFrom from, double spanLength);

		/// <summary>Sets the horizontal position, on a span of the given length.</summary>
		void SetHorizontalDistanceValue(double value, double spanLength);

		/// <summary>Sets the length of the straight piece, on a span of the given length.</summary>
		void SetLength(double value, double spanLength);

		/// <summary>Sets whether the position and the length are relative, converting them on a span of the given length.</summary>
		void SetRelative(bool relative, double spanLength);
	}
}
