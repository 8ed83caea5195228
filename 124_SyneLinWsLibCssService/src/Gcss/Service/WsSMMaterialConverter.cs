using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace SyneLin.WsLibCssService.Gcss.Service
{
	/// <summary>
	/// Turns a project's material (the modeller's MaterialData) into the structural model's
	/// material: the class of its kind (the MPRL link's type; steel when it has none) and code,
	/// with its id and name. MaterialData carries no values of its own here: the library items
	/// that would write them (IMaterialItem.UpdateToSM) have no implementation in the tree.
	/// </summary>
	public static class WsSMMaterialConverter
	{
		public static IMaterial CreateSMFromWS(MaterialData data)
		{
			if (data == null)
			{
				return null;
			}

			MaterialMprlData mprl = data.IdMprl;
			bool en = mprl != null && IsEN(mprl.CountryCode);
			IMaterial material;
			switch (mprl?.Type ?? MaterialType.Steel)
			{
				case MaterialType.Concrete:
					material = en ? new MatConcreteECEN() : new MaterialConcrete();
					break;
				case MaterialType.Reinforcement:
					material = en ? new MatReinforcementECEN() : new MaterialReinforcement();
					break;
				case MaterialType.Prestress:
					material = en ? new MatPrestressSteelECEN() : new MaterialPrestressSteel();
					break;
				case MaterialType.BoltGrade:
					material = new MaterialBoltGrade();
					break;
				default:
					material = en ? new MatSteelECEN() : new MaterialSteel();
					break;
			}

			material.Id = data.Id;
			material.Name = data.ReadName();
			return material;
		}

		private static bool IsEN(CodeType code)
		{
			switch (code)
			{
				case CodeType.EC:
				case CodeType.EN:
				case CodeType.EN_Country:
				case CodeType.EUROCODE:
				case CodeType.Eurocode:
				case CodeType.EC2:
				case CodeType.EC3:
				case CodeType.EC4:
				case CodeType.ECEN:
				case CodeType.EC3EN:
				case CodeType.EC3_EN:
				case CodeType.ECCZ:
					return true;
				default:
					return false;
			}
		}
	}
}
