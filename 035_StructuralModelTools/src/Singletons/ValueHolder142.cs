using GALVENO.StructModel.Libraries.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Reads a structural-model section's components. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class ValueHolder142
	{
		internal static CssComponentList GetComponents(ICrossSection crossSection)
		{
			return crossSection.Components;
		}
	}
}
