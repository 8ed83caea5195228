namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Makes the calculation of a tendon's losses and its setup as a service takes them.
	/// </summary>
	public static class TendonLossesCalculationFactory
	{
		/// <summary>The provider that calculates the losses of the tendons.</summary>
		public static ILossesCalculationProvider CalculateRheologyProvider()
		{
			return new LossesCalculatorProvider();
		}

		/// <summary>The setup of the calculation with the code's default values.</summary>
		public static ILossesCalculationSetup DefaultSetup()
		{
			return new LossesCalculationSetup();
		}
	}
}
