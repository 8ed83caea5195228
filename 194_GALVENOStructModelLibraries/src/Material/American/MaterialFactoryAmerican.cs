using CI.DataModel;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// The material factory of the American code (AISC): it makes the code's materials from its MPRL tables (its steels of ASTM grades).
	/// </summary>
	public class MaterialFactoryAmerican : MprlMaterialFactory
	{
		public MaterialFactoryAmerican(IContainerStorage storage, IMprlManager mprl)
			: base(storage, mprl, CountryCode.American)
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
					return new MatSteelASTM();
			}
		}
	}
}
