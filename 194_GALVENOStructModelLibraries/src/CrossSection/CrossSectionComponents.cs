using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cross-section's components and kind as the callers reach them.
	/// </summary>
	public static class CrossSectionComponents
	{
		extension(ICrossSection css)
		{
			/// <summary>The section's list of components (changes to it change the section).</summary>
			public IList<ICssComponent> CreateCssComponents() => css.Components.Items;

			public void SetCrossSectionType(CrossSectionType type) => css.CrossSectionType = type;

			/// <summary>Marks the section's properties to be worked out again from its changed components.</summary>
			public void InvalidateGeometry() => css.RecalcCharacteristic = true;

			public CssComponentList CrossSectionComponent => css.Components;

			public IList<ICssComponent> CssComponents => css.Components.Items;
		}
	}
}
