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

		// The names the system length provider writes the same values by, for the directions
		// of BucklingDirection: the coefficient and the length of the element.
		public double KyCoefficient { get => Kyy; set => Kyy = value; }

		public double KyLengthOfElement { get => act_L0Y; set => act_L0Y = value; }

		public double KzCoefficient { get => Kzz; set => Kzz = value; }

		public double KzLengthOfElement { get => act_L0Z; set => act_L0Z = value; }

		public double KtCoefficient { get => Kyz; set => Kyz = value; }

		public double KtLengthOfElement { get => act_L0YZ; set => act_L0YZ = value; }

		public double KltCoefficient { get => Kz_ltb; set => Kz_ltb = value; }

		public double KltLengthOfElement { get => act_L0LTB; set => act_L0LTB = value; }

		public double KltSecondLengthOfElement { get; set; } = 1.0;

		public double KyDeflCoefficient { get; set; } = 1.0;

		public double KyDeflLengthOfElement { get => DefYY; set => DefYY = value; }

		public double KyDeflSecondLengthOfElement { get; set; }

		public double KzDeflCoefficient { get; set; } = 1.0;

		public double KzDeflLengthOfElement { get => DefZZ; set => DefZZ = value; }

		public double KzDeflSecondLengthOfElement { get; set; }

		public ConsoleDefinition ConsoleDefinitionY { get; set; }

		public ConsoleDefinition ConsoleDefinitionZ { get; set; }

		// The node coefficients of the member's ends for each direction of the buckling data.
		public CoordinantCoefficients CoordinantY { get; set; } = new CoordinantCoefficients();

		public CoordinantCoefficients CoordinantZ { get; set; } = new CoordinantCoefficients();

		public CoordinantCoefficients CoordinantLT { get; set; } = new CoordinantCoefficients();

		public CoordinantCoefficients Torasion { get; set; } = new CoordinantCoefficients();

		public CoordinantCoefficients CoordinantYSway { get; set; } = new CoordinantCoefficients();

		public CoordinantCoefficients CoordinantLTSway { get; set; } = new CoordinantCoefficients();
	}
}
