using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Reads a section component's geometry (its region). A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class ComponentCaster
	{
		internal static IRegion2D Convert(ICssComponent component)
		{
			return component.Geometry;
		}
	}
}
