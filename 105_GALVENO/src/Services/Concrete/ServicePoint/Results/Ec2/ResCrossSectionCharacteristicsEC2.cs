namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The cross-section characteristics of a section (EC2): under short-term and long-term
	/// loading, and of a staged section.
	/// </summary>
	public class ResCrossSectionCharacteristicsEC2 : ResListChecks, IResCrossSectionCharacteristicsEC2
	{
		/// <summary>Gets or sets the characteristics under short-term loading.</summary>
		public IResCrossSectionCharacteristicsEC2 ShortCrossSectionCharacteristics { get; set; }

		/// <summary>Gets or sets the characteristics under long-term loading.</summary>
		public IResCrossSectionCharacteristicsEC2 LongCrossSectionCharacteristics { get; set; }

		/// <summary>Gets or sets the characteristics of a staged section (null for a section of one stage).</summary>
		public IResCrossSectionCharacteristicsEC2 StageCrossSectionCharacteristics { get; set; }
	}
}
