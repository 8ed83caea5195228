using System.Collections.Generic;
using System.Linq;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The unique names of the reinforced sections that the project keeps in its folder.</summary>
	internal static class DomainCollectionImageEventArgs
	{
		// What it stands for is in no file (no line names where they lie): none.
		public static IEnumerable<string> ToggleVector(ProjectLocationInfo location)
		{
			return Enumerable.Empty<string>();
		}
	}
}
