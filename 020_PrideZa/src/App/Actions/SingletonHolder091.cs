using GALVENO.StructModel.Libraries.CrossSection;

namespace App.Actions
{
	/// <summary>
	/// The cross-section that the element's cross-section stands for.
	/// </summary>
	internal static class SingletonHolder091
	{
		internal static ICrossSection Invoke(ICrossSection crossSection) => crossSection.CrossSection;
	}
}
