/*
 * Redux action carrying one material, stored as given and exposed read-only through
 * UpdatedMaterial.
 */
using GALVENO.StructModel.Libraries.Material;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateMaterialAction : IAction
	{
		private readonly IMaterial _modifiedMaterial;

		public IMaterial UpdatedMaterial
		{
			get { return _modifiedMaterial; }
		}

		public UpdateMaterialAction(IMaterial mat)
		{
			_modifiedMaterial = mat;
		}
	}
}
