using System;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The beam data of one span of a concrete member checked to the SIA code: its clear span and its
	/// supports at both ends.
	/// </summary>
	public interface IBeamDataSIA : ICloneable
	{
		/// <summary>Gets or sets the clear span between the faces of the supports (m).</summary>
		double Ln { get; set; }

		/// <summary>Gets or sets how the span is supported at its left end.</summary>
		TypeOfSupportConditions TypeOfSupportLeft { get; set; }

		/// <summary>Gets or sets how the span is supported at its right end.</summary>
		TypeOfSupportConditions TypeOfSupportRight { get; set; }

		/// <summary>Gets or sets the width of the left support (m).</summary>
		double WidthOfSupportLeft { get; set; }

		/// <summary>Gets or sets the width of the right support (m).</summary>
		double WidthOfSupportRight { get; set; }
	}
}
