namespace GALVENO.StructModel.Structure.Prestress.Tools
{
	/// <summary>
	/// Where a span of a beam lies between its supports (see <see cref="BeamSpan.GetSpanType"/>). The polygon tendon
	/// names the same kinds after where its tendon runs (C: centre of gravity, O: opposite face, I: inner support).
	/// </summary>
	public enum BeamSpanType
	{
		/// <summary>A span supported at both beam ends, with no support between.</summary>
		Span,

		/// <summary>The first span: on the beam's end support, ending over an inner support.</summary>
		Left,

		/// <summary>The last span: from an inner support to the beam's end support.</summary>
		Right,

		/// <summary>A span between two inner supports.</summary>
		Inner,

		/// <summary>A cantilever at the beam's begin: from a free end to a support.</summary>
		LeftZero,

		/// <summary>A cantilever at the beam's end: from a support to a free end.</summary>
		RightZero,

		Continuous_IP_OC_Normal = Span,
		PlateNormal = Left,
		Discontinuous_NIT_OC = Right,
		Discontinuous_NOT_IC = Inner,
		Discontinuous_NOT_OC = LeftZero,
		Discontinuous_NIT_IC = RightZero,
	}
}
