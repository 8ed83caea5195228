using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// The calculation setup of a check member: what is checked and how.
	/// </summary>
	public interface ICalculationSetup
	{
		/// <summary>Gets the non-conformities the checks of this setup may report.</summary>
		INonConformitySetup NonConformity { get; }

		/// <summary>Takes what the setup follows from the project's data (a concrete setup: the national annex).</summary>
		void UpdateConcreteSetup(object projectData, object projectDataService);
	}
}
