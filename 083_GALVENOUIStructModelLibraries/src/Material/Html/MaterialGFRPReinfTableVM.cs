using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using System.Globalization;
using System.Net;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// View model for Material GFRP resinforcement table.
	/// </summary>
	public class MaterialGFRPReinfTableVM
	{
		IMatReinforcement mat;

		/// <summary>
		/// A null material skips the copy below but Name would then fail when read.
		/// </summary>
		public MaterialGFRPReinfTableVM(IMatReinforcement material, CultureInfo requiredCulture)
		{
			mat = material;

			// Check GFRP reinforcement material
			if (material is IMatReinforcementGFRP)
			{
				// The type check above ensures this cast does not yield null.
				IMatReinforcementGFRP gfrpReinf = material as IMatReinforcementGFRP;
				E = gfrpReinf.E;

				FFk0 = gfrpReinf.FFk0;
				FFk = gfrpReinf.FFk;
				EpsUls = gfrpReinf.EpsUls;
				UnitMass = gfrpReinf.UnitMass;
			}
		}

		/// <summary>
		/// Name of the material
		/// </summary>
		public string Name { get => WebUtility.HtmlEncode(mat.Name); }

		public double FFk0 { get; set; }

		public double FFk { get; set; }

		public double EpsUls { get; set; }

		public double E { get; set; }
		public double UnitMass { get; set; }
	}
}
