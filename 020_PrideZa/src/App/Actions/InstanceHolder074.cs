using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace App.Actions
{
	/// <summary>
	/// The material of the component.
	/// </summary>
	internal static class InstanceHolder074
	{
		internal static IMaterial Invoke(ICssComponent component) => component.Material;
	}
}
