namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The collector of the non-conformities found while a member's sections are imported into a
	/// single check project (RCSLink's CreateStandardSectionData1D, the section builder's
	/// combinations); its callers only hand it on.
	/// </summary>
	public class NonConformityImportBuilder
	{
	}
}
