namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The catalogue of the issue kinds that an import can report: a non-conformity setup of its
	/// own, which the importers fill and look issues up in by their purpose.
	/// </summary>
	public class NonConformityImportItems : NonConformitySetup
	{
	}
}
