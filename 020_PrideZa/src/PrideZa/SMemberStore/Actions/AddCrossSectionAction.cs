using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Adds a cross-section to the member's storage, with the materials it is made of.
	/// </summary>
	public class AddCrossSectionAction : IChangeModelAction
	{
		public AddCrossSectionAction(ICrossSection crossSection, IList<IMaterial> materials)
		{
			CrossSection = crossSection;
			Materials = materials;
		}

		public ICrossSection CrossSection { get; }

		public IList<IMaterial> Materials { get; }
	}
}
