using CI.DataModel;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Libraries.Material.CHN
{
	/// <summary>
	/// The material factory of the Chinese code (GB): it makes the code's materials from its MPRL tables.
	/// </summary>
	public class MaterialFactoryCHN : MprlMaterialFactory
	{
		public MaterialFactoryCHN(IContainerStorage storage, IMprlManager mprl)
			: base(storage, mprl, CountryCode.CHN)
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
					return new MaterialSteel();
			}
		}
	}
}
