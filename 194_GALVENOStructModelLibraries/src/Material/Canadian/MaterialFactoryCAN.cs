using CI.DataModel;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// The material factory of the Canadian code (CSA): it makes the code's materials from its MPRL tables.
	/// </summary>
	public class MaterialFactoryCAN : MprlMaterialFactory
	{
		public MaterialFactoryCAN(IContainerStorage storage = null, IMprlManager mprl = null)
			: base(storage, mprl, CountryCode.Canada)
		{
		}

		public override IMaterial NewMaterial(MaterialType kind)
		{
			switch (kind)
			{
				case MaterialType.Concrete:
					return new MaterialConcrete();
				case MaterialType.BoltGrade:
					return new MaterialBoltGrade();
				case MaterialType.Weld:
					return new MaterialWelding();
				case MaterialType.Timber:
					return new MaterialTimber();
				default:
					return new MatSteelCAN();
			}
		}
	}
}
