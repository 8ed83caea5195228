using CI.DataModel;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// The material factory of EN (Eurocode): it makes the code's materials from its MPRL tables (its steels of EN 1993-1-1, its concretes of EN 1992-1-1).
	/// </summary>
	public class MaterialFactoryECEN : MprlMaterialFactory
	{
		public MaterialFactoryECEN(IContainerStorage storage = null, IMprlManager mprl = null)
			: base(storage, mprl, CountryCode.ECEN)
		{
		}

		public override IMaterial NewMaterial(MaterialType kind)
		{
			switch (kind)
			{
				case MaterialType.Concrete:
					return new MatConcreteECEN();
				case MaterialType.BoltGrade:
					return new MaterialBoltGrade();
				case MaterialType.Weld:
					return new MaterialWelding();
				case MaterialType.Timber:
					return new MaterialTimber();
				default:
					return new MatSteelECEN();
			}
		}
	}
}
