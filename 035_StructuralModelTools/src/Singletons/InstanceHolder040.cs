using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Gives a section's component list as the sequence of its components. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class InstanceHolder040
	{
		internal static IEnumerable<ICssComponent> Convert(CssComponentList components)
		{
			return components;
		}
	}
}
