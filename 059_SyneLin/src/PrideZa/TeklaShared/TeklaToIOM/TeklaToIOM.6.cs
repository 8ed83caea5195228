using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using MaterialItem = global::Tekla.Structures.Catalogs.MaterialItem;
using TeklaMaterial = global::Tekla.Structures.Model.Material;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	/// <summary>
	/// The materials of the converted parts, as 033's version of the class finds them (its
	/// GetMaterial2 and CreateReinforcementMaterial, over that version's own cache, counter and
	/// default materials): each Tekla material once in the open model, under its Tekla name, with
	/// the id that the material table keeps for that name; its properties are the library's
	/// material of that name (LoadFromLibrary).
	/// </summary>
	public partial class TeklaToIOM
	{
		/// <summary>
		/// The open model's material of the Tekla material's name (steel, then concrete, then
		/// reinforcement); where there is none, a new one of the kind the Tekla catalog gives it
		/// (concrete, reinforcement, else steel).
		/// </summary>
		private SyneLin.OpenModel.Material.Material GetMaterial2(OpenModel openModel, TeklaMaterial teklaMaterial)
		{
			string name = teklaMaterial.MaterialString;
			if (!dictMaterial.TryGetValue(name, out SyneLin.OpenModel.Material.Material material))
			{
				material = (SyneLin.OpenModel.Material.Material)openModel.MatSteel.Find(m => m.Name == name)
					?? (SyneLin.OpenModel.Material.Material)openModel.MatConcrete.Find(m => m.Name == name)
					?? openModel.MatReinforcement.Find(m => m.Name == name);
				if (material == null)
				{
					MaterialItem item = new MaterialItem();
					item.Select(name);
					if (item.Type == MaterialItem.MaterialItemTypeEnum.MATERIAL_REBAR)
					{
						material = AddRebarMaterialToIOM(openModel, teklaMaterial);
					}
					else
					{
						material = item.Type == MaterialItem.MaterialItemTypeEnum.MATERIAL_CONCRETE ? CreateConcrete() : (SyneLin.OpenModel.Material.Material)CreateSteel();
						material.Id = TableMaterials.MapId(name);
						material.Name = name;
						material.LoadFromLibrary = true;
						if (material is MatConcrete concrete)
						{
							openModel.MatConcrete.Add(concrete);
						}
						else
						{
							openModel.MatSteel.Add((MatSteel)material);
						}
					}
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

		private MatConcrete CreateConcrete()
		{
			switch (CountryCode)
			{
				case CountryCode.American:
					return new MatConcreteACI();
				case CountryCode.Canada:
					return new MatConcreteCAN();
				case CountryCode.Australia:
					return new MatConcreteAUS();
				case CountryCode.RUS:
					return new MatConcreteRUS();
				case CountryCode.CHN:
					return new MatConcreteCHN();
				case CountryCode.HKG:
					return new MatConcreteHKG();
				case CountryCode.India:
					return new MatConcreteIND();
				default:
					return new MatConcreteEc2();
			}
		}
	}
}
