using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using TeklaMaterial = global::Tekla.Structures.Model.Material;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	/// <summary>
	/// The materials of the converted parts: each Tekla material once in the open model, under
	/// its Tekla name, with the id that the material table keeps for that name. Its properties
	/// are the library's material of that name (LoadFromLibrary).
	/// </summary>
	public partial class TeklaToIOM
	{
		/// <summary>
		/// The steel of a plate or a part: the open model's material of that name where there is
		/// one, else a new steel of the design code's kind.
		/// </summary>
		private SyneLin.OpenModel.Material.Material GetMaterial2(OpenModel openModel, TeklaMaterial teklaMaterial)
		{
			string name = teklaMaterial.MaterialString;
			if (!dictMaterial.TryGetValue(name, out SyneLin.OpenModel.Material.Material material))
			{
				material = (SyneLin.OpenModel.Material.Material)openModel.MatSteel.Find(m => m.Name == name)
					?? openModel.MatConcrete.Find(m => m.Name == name);
				if (material == null)
				{
					MatSteel steel = CreateSteel();
					steel.Id = TableMaterials.MapId(name);
					steel.Name = name;
					steel.LoadFromLibrary = true;
					openModel.MatSteel.Add(steel);
					material = steel;
				}

				dictMaterial.Add(name, material);
			}

			return material;
		}

		/// <summary>
		/// A new reinforcement material of the bars' grade, of the design code's kind.
		/// </summary>
		private SyneLin.OpenModel.Material.Material AddRebarMaterialToIOM(OpenModel openModel, TeklaMaterial rebarMaterial)
		{
			MatReinforcement reinforcement = CountryCode == CountryCode.American ? new MatReinforcementACI() : (MatReinforcement)new MatReinforcementEc2();
			reinforcement.Id = TableMaterials.MapId(rebarMaterial.MaterialString);
			reinforcement.Name = rebarMaterial.MaterialString;
			reinforcement.LoadFromLibrary = true;
			openModel.MatReinforcement.Add(reinforcement);
			return reinforcement;
		}

		private MatSteel CreateSteel()
		{
			switch (CountryCode)
			{
				case CountryCode.American:
					return new MatSteelAISC();
				case CountryCode.Canada:
					return new MatSteelCISC();
				case CountryCode.Australia:
					return new MatSteelAUS();
				case CountryCode.RUS:
					return new MatSteelRUS();
				case CountryCode.CHN:
					return new MatSteelCHN();
				case CountryCode.HKG:
					return new MatSteelHKG();
				case CountryCode.India:
					return new MatSteelIND();
				default:
					return new MatSteelEc2();
			}
		}
	}
}
