using GALVENO.StructModel.Libraries.CrossSection;

namespace App.Actions
{
	/// <summary>
	/// The components of the cross-section.
	/// </summary>
	internal static class SingletonHolder067
	{
		internal static CssComponentList Invoke(ICrossSection crossSection) => crossSection.Components;
	}
}
