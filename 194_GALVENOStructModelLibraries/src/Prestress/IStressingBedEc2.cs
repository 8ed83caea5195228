namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>A stressing bed with the values that the Ec2 code's short-term losses of pretensioned tendons read.</summary>
	public interface IStressingBedEc2 : IStressingBed
	{
		/// <summary>Gets or sets a value indicating whether the bed's deformation under stressing is taken into account.</summary>
		bool DeformationCalculation { get; set; }

		/// <summary>Gets or sets how the number of prestressing units is given.</summary>
		TypeOfDefiningNumberOfUnits DefiningNumberOfUnits { get; set; }

		/// <summary>Gets or sets the length of the prestressing units [m].</summary>
		double LengthPrestressingUnits { get; set; }

		/// <summary>Gets or sets the number of prestressing units.</summary>
		int NumberOfPrestressingUnits { get; set; }

		/// <summary>Gets or sets the shortening of the bed when all units are stressed [m].</summary>
		double ShorteningStressingBedDueStressingAllPrestressingUnits { get; set; }

		/// <summary>Gets or sets the slip at the anchorage [m].</summary>
		double AnchorageSet { get; set; }

		/// <summary>Gets or sets a value indicating whether the losses from heat curing are calculated.</summary>
		bool TemperatureCalculation { get; set; }

		/// <summary>Gets or sets the coefficient of the heat curing losses.</summary>
		double TemperatureCoeff { get; set; }

		/// <summary>Gets or sets the highest temperature of the curing [K].</summary>
		double TemperatureTmax { get; set; }

		/// <summary>Gets or sets the temperature at stressing [K].</summary>
		double TemperatureT0 { get; set; }

		/// <summary>Gets or sets how the tendons are released.</summary>
		TendonReleasing TendonReleasing { get; set; }
	}
}
