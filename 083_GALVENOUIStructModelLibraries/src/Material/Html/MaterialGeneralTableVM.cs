using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Properties;
using System.Globalization;
using System.Net;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// Represent a view model for general table.
	/// </summary>
	public class MaterialGeneralTableVM
	{
		/// <summary>
		/// Every property reads straight from this material, so values follow later changes to it.
		/// </summary>
		IMaterial mat;

		/// <summary>
		/// The culture is not used; formatting happens later in the column converters.
		/// </summary>
		public MaterialGeneralTableVM(IMaterial material, CultureInfo requiredCulture)
		{
			mat = material;
		}

		/// <summary>
		/// Name of the material
		/// </summary>
		public string Name { get => WebUtility.HtmlEncode(mat.Name); }

		/// <summary>
		/// Young modulus of the material
		/// </summary>
		public double E => mat.E;

		/// <summary>
		/// Poisson ratio of the material
		/// </summary>
		public double Poisson => mat.Poisson;

		/// <summary>
		/// UnitMass of the material
		/// </summary>
		public double UnitMass => mat.UnitMass;
	}
}
