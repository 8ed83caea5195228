using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// An issue of an import: it names the imported items it was found on.
	/// </summary>
	public interface INonConformityImportIssue : INonConformityIssue
	{
		/// <summary>Gets the names of the items.</summary>
		IList<string> ItemNames { get; }

		/// <summary>Adds the name of an item the issue was found on.</summary>
		void AddItemName(string name);
	}
}
