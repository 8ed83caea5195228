using GALVENO.StructModel.Libraries.CrossSection;

namespace App.Actions
{
	/// <summary>
	/// The component at the index given.
	/// </summary>
	internal static class InstanceHolder022
	{
		internal static ICssComponent Invoke(CssComponentList components, int index) => components[index];
	}
}
