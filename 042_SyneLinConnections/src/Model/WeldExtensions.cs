using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The material that governs a weld, as the code bridges of the connection FE model creator read it.
	/// </summary>
	public static class WeldExtensions
	{
		/// <summary>The weld's critical material: the weld's own material, whose name the checks report.</summary>
		public static IMaterial GetCriticalMaterial(this IWeld wld)
		{
			return wld.Material;
		}
	}
}
