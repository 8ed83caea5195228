namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The duct of a post-tensioned tendon in a reinforced section.
	/// </summary>
	public interface ITendonDuctBar : IReinfBarBase
	{
		MaterialDuct MaterialDuct { get; set; }

		/// <summary>True where the duct is a debonding tube.</summary>
		bool IsDebondingTube { get; set; }
	}
}
