using System;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The catalogue of issue kinds that a check knows, by their Guid.
	/// </summary>
	public interface INonConformitySetup
	{
		/// <summary>Gets the catalogue's issue of the given kind, or null when the kind is unknown.</summary>
		INonConformityIssue GetNonConformityIssue(Guid purpose);

		/// <summary>Creates a new issue of the given kind, or null when the kind is unknown.</summary>
		INonConformityIssue Create(Guid purpose);
	}
}
