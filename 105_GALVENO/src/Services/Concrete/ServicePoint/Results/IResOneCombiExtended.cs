namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A one-combination result of a check that analyses the section's state (cracked or not).
	/// </summary>
	public interface IResOneCombiExtended : IResOneCombiBase
	{
		/// <summary>Gets whether the section is cracked under the combination.</summary>
		bool CrackedCrossSection { get; }
	}
}
