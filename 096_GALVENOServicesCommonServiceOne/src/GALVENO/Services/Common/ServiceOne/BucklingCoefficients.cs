using System;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The buckling values of a part of a system length; every coefficient starts at 1.
	/// </summary>
	[Serializable]
	public class BucklingCoefficients : IBucklingCoefficients
	{
		/// <inheritdoc/>
		public double Kyy { get; set; } = 1.0;

		/// <inheritdoc/>
		public double act_L0Y { get; set; }

		/// <inheritdoc/>
		public double Kzz { get; set; } = 1.0;

		/// <inheritdoc/>
		public double act_L0Z { get; set; }

		/// <inheritdoc/>
		public double Kyz { get; set; } = 1.0;

		/// <inheritdoc/>
		public double act_L0YZ { get; set; }

		/// <inheritdoc/>
		public double Kz_ltb { get; set; } = 1.0;

		/// <inheritdoc/>
		public double Kw { get; set; } = 1.0;

		/// <inheritdoc/>
		public double Mcr { get; set; }

		/// <inheritdoc/>
		public double act_L0LTB { get; set; }

		/// <inheritdoc/>
		public double KzzBottomSide { get; set; } = 1.0;

		/// <inheritdoc/>
		public double KwBottomSide { get; set; } = 1.0;

		/// <inheritdoc/>
		public double McrBottomSide { get; set; }

		/// <inheritdoc/>
		public double Act_L0LTBBottomSide { get; set; }

		/// <inheritdoc/>
		public double KzzUpperSide { get; set; } = 1.0;

		/// <inheritdoc/>
		public double KwUpperSide { get; set; } = 1.0;

		/// <inheritdoc/>
		public double McrUpperSide { get; set; }

		/// <inheritdoc/>
		public double Act_L0LTBUpperSide { get; set; }

		/// <inheritdoc/>
		public double DefYY { get; set; }

		/// <inheritdoc/>
		public double DefZZ { get; set; }
	}
}
