using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>
	/// The Eurocode steel setup: the partial factors of EN 1993-1-1 and EN 1993-1-8.
	/// </summary>
	public interface ISteelSetupECEN
	{
		double GammaM0 { get; set; }

		double GammaM1 { get; set; }

		double GammaM2 { get; set; }

		INonConformitySetup NonConformity { set; }

		/// <summary>Marks the setup changed after its values were set.</summary>
		void Modify();
	}
}
