using GALVENO.StructModel.Libraries.CrossSection;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the cross-sections of a dictionary.</summary>
	internal static class AssistantEditor
	{
		internal static IEnumerable<ICrossSection> UpdateDirectory(ImmutableDictionary<int, ICrossSection> crossSections)
		{
			return crossSections.Values;
		}
	}
}
