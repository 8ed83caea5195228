using GALVENO.StructModel.Libraries.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Reads a structural-model section's name. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class DuskValleyHolder
	{
		internal static string Convert(ICrossSection crossSection)
		{
			return crossSection.Name;
		}
	}
}
