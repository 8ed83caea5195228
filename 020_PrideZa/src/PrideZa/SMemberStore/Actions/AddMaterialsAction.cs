using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Adds materials to the member's storage; a material with no id yet gets the next free one.
	/// </summary>
	public class AddMaterialsAction : IChangeModelAction
	{
		public AddMaterialsAction(IList<IMaterial> materials)
		{
			Materials = materials;
		}

		public IList<IMaterial> Materials { get; }
	}
}
