using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 detailing check of a section in one combination. Each rule holds the section's value
	/// (X) and its limit (XCheck), as the detailing tables show them (calculated value, limit);
	/// its check value is the limit over the value for a minimum and the value over the limit for a
	/// maximum, and the rule is met where that is at most 1. Which rules are checked is
	/// <see cref="type"/>; <see cref="TypeInDirection"/> holds those of the direction checked.
	/// </summary>
	public class ResULSDetailingOneCombiEC2 : ResOneCombiBase, IResULSDetailingOneCombiEC2
	{
		/// <summary>The rules checked.</summary>
		public RebarDetailingType type;

		/// <summary>The rules of the direction checked, where the check has one.</summary>
		public DetailingType? TypeInDirection { get; set; }

		public double MinLongReinfPercentage { get; set; }

		public double MinLongReinfPercentageCheck { get; set; }

		public double CalcMinLongReinfPercentageCheckValue => MinRatio(this.MinLongReinfPercentage, this.MinLongReinfPercentageCheck);

		public bool CheckMinLongReinfPercentageCheckValue() => this.CalcMinLongReinfPercentageCheckValue <= 1.0;
		public double MaxLongReinfPercentage { get; set; }

		public double MaxLongReinfPercentageCheck { get; set; }

		public double CalcMaxLongReinfPercentageCheckValue => MaxRatio(this.MaxLongReinfPercentage, this.MaxLongReinfPercentageCheck);

		public bool CheckMaxLongReinfPercentageCheckValue() => this.CalcMaxLongReinfPercentageCheckValue <= 1.0;
		public double MinLongReinfDistance { get; set; }

		public double MinLongReinfDistanceCheck { get; set; }

		public double CalcMinLongReinfDistanceCheckValue => MinRatio(this.MinLongReinfDistance, this.MinLongReinfDistanceCheck);

		public bool CheckMinLongReinfDistanceCheckValue() => this.CalcMinLongReinfDistanceCheckValue <= 1.0;
		public double MaxLongReinfDistance { get; set; }

		public double MaxLongReinfDistanceCheck { get; set; }

		public double CalcMaxLongReinfDistanceCheckValue => MaxRatio(this.MaxLongReinfDistance, this.MaxLongReinfDistanceCheck);

		public bool CheckMaxLongReinfDistanceCheckValue() => this.CalcMaxLongReinfDistanceCheckValue <= 1.0;
		public double MinLongReinfDiameter { get; set; }

		public double MinLongReinfDiameterCheck { get; set; }

		public double CalcMinLongReinfDiameterCheckValue => MinRatio(this.MinLongReinfDiameter, this.MinLongReinfDiameterCheck);

		public bool CheckMinLongReinfDiameterCheckValue() => this.CalcMinLongReinfDiameterCheckValue <= 1.0;
		public double MinLongReinfNumber { get; set; }

		public double MinLongReinfNumberCheck { get; set; }

		public double CalcMinLongReinfNumberCheckValue => MinRatio(this.MinLongReinfNumber, this.MinLongReinfNumberCheck);

		public bool CheckMinLongReinfNumberCheckValue() => this.CalcMinLongReinfNumberCheckValue <= 1.0;
		public double MinShearReinfPercentage { get; set; }

		public double MinShearReinfPercentageCheck { get; set; }

		public double CalcMinShearReinfPercentageCheckValue => MinRatio(this.MinShearReinfPercentage, this.MinShearReinfPercentageCheck);

		public bool CheckMinShearReinfPercentageCheckValue() => this.CalcMinShearReinfPercentageCheckValue <= 1.0;
		public double MaxShearReinfPercentage { get; set; }

		public double MaxShearReinfPercentageCheck { get; set; }

		public double CalcMaxShearReinfPercentageCheckValue => MaxRatio(this.MaxShearReinfPercentage, this.MaxShearReinfPercentageCheck);

		public bool CheckMaxShearReinfPercentageCheckValue() => this.CalcMaxShearReinfPercentageCheckValue <= 1.0;
		public double MaxShearReinfDistance { get; set; }

		public double MaxShearReinfDistanceCheck { get; set; }

		public double CalcMaxShearReinfDistanceCheckValue => MaxRatio(this.MaxShearReinfDistance, this.MaxShearReinfDistanceCheck);

		public bool CheckMaxShearReinfDistanceCheckValue() => this.CalcMaxShearReinfDistanceCheckValue <= 1.0;
		public double MaxShearReinfTransDistance { get; set; }

		public double MaxShearReinfTransDistanceCheck { get; set; }

		public double CalcMaxShearReinfTransDistanceCheckValue => MaxRatio(this.MaxShearReinfTransDistance, this.MaxShearReinfTransDistanceCheck);

		public bool CheckMaxShearReinfTransDistanceCheckValue() => this.CalcMaxShearReinfTransDistanceCheckValue <= 1.0;
		public double MinShearReinfDiameter { get; set; }

		public double MinShearReinfDiameterCheck { get; set; }

		public double CalcMinShearReinfDiameterCheckValue => MinRatio(this.MinShearReinfDiameter, this.MinShearReinfDiameterCheck);

		public bool CheckMinShearReinfDiameterCheckValue() => this.CalcMinShearReinfDiameterCheckValue <= 1.0;
		public double MinShearReinfMandrelDiameter { get; set; }

		public double MinShearReinfMandrelDiameterCheck { get; set; }

		public double CalcMinShearReinfMandrelDiameterCheckValue => MinRatio(this.MinShearReinfMandrelDiameter, this.MinShearReinfMandrelDiameterCheck);

		public bool CheckMinShearReinfMandrelDiameterCheckValue() => this.CalcMinShearReinfMandrelDiameterCheckValue <= 1.0;
		public double MinTransLongReinfPercentage { get; set; }

		public double MinTransLongReinfPercentageCheck { get; set; }

		public double CalcMinTransLongReinfPercentageCheckValue => MinRatio(this.MinTransLongReinfPercentage, this.MinTransLongReinfPercentageCheck);

		public bool CheckMinTransLongReinfPercentageCheckValue() => this.CalcMinTransLongReinfPercentageCheckValue <= 1.0;
		public double MinTransLongReinfDistance { get; set; }

		public double MinTransLongReinfDistanceCheck { get; set; }

		public double CalcMinTransLongReinfDistanceCheckValue => MinRatio(this.MinTransLongReinfDistance, this.MinTransLongReinfDistanceCheck);

		public bool CheckMinTransLongReinfDistanceCheckValue() => this.CalcMinTransLongReinfDistanceCheckValue <= 1.0;
		public double MaxTransLongReinfDistance { get; set; }

		public double MaxTransLongReinfDistanceCheck { get; set; }

		public double CalcMaxTransLongReinfDistanceCheckValue => MaxRatio(this.MaxTransLongReinfDistance, this.MaxTransLongReinfDistanceCheck);

		public bool CheckMaxTransLongReinfDistanceCheckValue() => this.CalcMaxTransLongReinfDistanceCheckValue <= 1.0;
		public double MinTendonDistance { get; set; }

		public double MinTendonDistanceCheck { get; set; }

		public double CalcMinTendonDistanceCheckValue => MinRatio(this.MinTendonDistance, this.MinTendonDistanceCheck);

		public bool CheckMinTendonDistanceCheckValue() => this.CalcMinTendonDistanceCheckValue <= 1.0;
		public double MinDuctDistance { get; set; }

		public double MinDuctDistanceCheck { get; set; }

		public double CalcMinDuctDistanceCheckValue => MinRatio(this.MinDuctDistance, this.MinDuctDistanceCheck);

		public bool CheckMinDuctDistanceCheckValue() => this.CalcMinDuctDistanceCheckValue <= 1.0;
		public double MaxBentUpReinfDist { get; set; }

		public double MaxBentUpReinfDistCheck { get; set; }

		public double CalcMaxBentUpReinfDistCheckValue => MaxRatio(this.MaxBentUpReinfDist, this.MaxBentUpReinfDistCheck);

		public bool CheckMaxBentUpReinfDistCheckValue() => this.CalcMaxBentUpReinfDistCheckValue <= 1.0;
		public double MaxSpacingOfTorsionStirrups { get; set; }

		public double MaxSpacingOfTorsionStirrupsCheck { get; set; }

		public double CalcMaxSpacingOfTorsionStirrupsCheckValue => MaxRatio(this.MaxSpacingOfTorsionStirrups, this.MaxSpacingOfTorsionStirrupsCheck);

		public bool CheckMaxSpacingOfTorsionStirrupsCheckValue() => this.CalcMaxSpacingOfTorsionStirrupsCheckValue <= 1.0;

		private static double MinRatio(double value, double limit) => value > 0.0 ? limit / value : (limit > 0.0 ? double.PositiveInfinity : 0.0);

		private static double MaxRatio(double value, double limit) => limit > 0.0 ? value / limit : (value > 0.0 ? double.PositiveInfinity : 0.0);
	}
}
