using System;
using System.Globalization;
using System.Linq;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.RUS;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.WsLibCssService;
using MprlBoltAssembly = SyneLin.MprlModel.Fasteners.Perst.BoltAssembly;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Turns the MPRL library's materials and bolt assemblies into the structural model's. A
	/// material element keeps its values as named properties, each named after the library
	/// interface that holds it ("IMprlMaterial.E", as the MPRL storage writes them): its kind
	/// ("IMprlMaterial.MaterialType"), the values of every material, a steel's strengths
	/// ("IMprlMatSteel.fy", "IMprlMatSteel.fu", and EN's "IMprlMatSteelECEN.fy40" and ".fu40" for
	/// parts over 40 mm), a concrete's strength ("IMprlMatConcrete.Fc", or its code's "Fck" or "Fc"), a bolt grade's
	/// ("IMprlMatBoltGrade.Fu") and a weld metal's ("IMprlWeldingMaterial.fu"). Each code's
	/// factory makes the instance of its own material class.
	/// </summary>
	public static class MprlToolsForMaterial2
	{
		public static IMaterial CreateMaterialECEN(IMprlElement element, MaterialFactoryECEN factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateAmericanMaterial(IMprlElement element, MaterialFactoryAmerican factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateCanadianMaterial(IMprlElement element, MaterialFactoryCAN factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateAUSMaterial(IMprlElement element, MaterialFactoryAUS factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateMaterialRUS(IMprlElement element, MaterialFactoryRUS factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateMaterialCHN(IMprlElement element, MaterialFactoryCHN factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateMaterialIND(IMprlElement element, MaterialFactoryIND factory)
		{
			return Create(element, factory);
		}

		public static IMaterial CreateMaterialHKG(IMprlElement element, MaterialFactoryHKG factory)
		{
			return Create(element, factory);
		}

		/// <summary>The kind of the library material: its "IMprlMaterial.MaterialType" property.</summary>
		public static MaterialType GetMaterialType(IMprlElement element)
		{
			object value = ReadProperty(element, "IMprlMaterial.MaterialType");
			return value != null && Enum.TryParse(value.ToString(), out MaterialType kind) ? kind : MaterialType.Undefined;
		}

		/// <summary>
		/// The library material as a material of the kind: the factory's class for it (the plain
		/// class of the kind without a factory), with its name and values. Null for no element.
		/// </summary>
		public static IMaterial CreateMaterial(IMprlElement element, MaterialType kind, MprlMaterialFactory factory)
		{
			if (element == null)
			{
				return null;
			}

			IMaterial material = factory?.NewMaterial(kind) ?? NewPlainMaterial(kind);
			material.Name = element.Name;
			material.E = ReadDouble(element, "IMprlMaterial.E");
			material.Poisson = ReadDouble(element, "IMprlMaterial.Poisson");
			if (ReadProperty(element, "IMprlMaterial.G") != null)
			{
				material.G = ReadDouble(element, "IMprlMaterial.G");
			}

			material.UnitMass = ReadDouble(element, "IMprlMaterial.UnitMass");
			material.ThermalExpansion = ReadDouble(element, "IMprlMaterial.ThermalExpansion");
			material.SpecificHeat = ReadDouble(element, "IMprlMaterial.SpecificHeat");
			material.ThermalConductivity = ReadDouble(element, "IMprlMaterial.ThermalConductivity");
			switch (material)
			{
				case MatSteelECEN steelEN:
					steelEN.fy40 = ReadDouble(element, "IMprlMatSteelECEN.fy40");
					steelEN.fu40 = ReadDouble(element, "IMprlMatSteelECEN.fu40");
					break;
				case MatConcreteECEN concreteEN:
					concreteEN.Fck = ReadDouble(element, "IMprlMatConcreteECEN.Fck");
					break;
				case MaterialConcrete concrete:
					concrete.Fc = ReadFirst(element, "IMprlMatConcrete.Fc", "IMprlMatConcreteACI.Fc", "IMprlMaterialConcreteCAN.Fc", "IMprlMaterialConcreteAUS.Fc", "IMprlMaterialConcreteRUS.Fck", "IMprlMaterialConcreteIND.Fck", "IMprlMaterialConcreteCHN.Fck", "IMprlMaterialConcreteHKG.Fck");
					break;
				case MaterialBoltGrade boltGrade:
					boltGrade.GradeName = element.Name;
					boltGrade.Fu = ReadDouble(element, "IMprlMatBoltGrade.Fu");
					break;
				case MaterialWelding welding:
					welding.fu = ReadDouble(element, "IMprlWeldingMaterial.fu");
					break;
			}

			if (material is MaterialSteel steel)
			{
				steel.fy = ReadDouble(element, "IMprlMatSteel.fy");
				steel.fu = ReadDouble(element, "IMprlMatSteel.fu");
			}

			return material;
		}

		/// <summary>
		/// The library's bolt assembly as the structural model's, with the grade given: its name,
		/// the bolt's, nut's and washers' dimensions and where its washers sit.
		/// </summary>
		public static BoltAssembly CreateBoltAssembly(IMprlElement mprlBoltAssembly, IMaterial boltGrade)
		{
			BoltAssembly bolt = new BoltAssembly { Name = mprlBoltAssembly?.Name, BoltGrade = boltGrade };
			if (mprlBoltAssembly is MprlBoltAssembly element)
			{
				bolt.Diameter = element.Diameter;
				bolt.BoreHole = element.BoreHole;
				bolt.HeadDiameter = element.HeadDiameter;
				bolt.DiagonalHeadDiameter = element.DiagonalHeadDiameter;
				bolt.HeadHeight = element.HeadHeight;
				bolt.NutThickness = element.NutThickness;
				bolt.WasherThickness = element.WasherThickness;
				bolt.WasherAtHeat = element.WasherAtHeat;
				bolt.WasherAtNut = element.WasherAtNut;
				bolt.TensileStressArea = element.TensileStressArea;
				bolt.GrossCssArea = element.GrossCssArea;
			}

			return bolt;
		}

		private static IMaterial Create(IMprlElement element, MprlMaterialFactory factory)
		{
			MaterialType kind = GetMaterialType(element);
			return factory != null && element != null ? factory.CreateMaterial(element, kind) : CreateMaterial(element, kind, null);
		}

		private static IMaterial NewPlainMaterial(MaterialType kind)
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

		private static object ReadProperty(IMprlElement element, string name)
		{
			return (element as MprlElementData)?.Data.FirstOrDefault(p => p.Name == name)?.Value;
		}

		private static double ReadDouble(IMprlElement element, string name)
		{
			object value = ReadProperty(element, name);
			return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		private static double ReadFirst(IMprlElement element, params string[] names)
		{
			string name = names.FirstOrDefault(n => ReadProperty(element, n) != null);
			return name == null ? 0.0 : ReadDouble(element, name);
		}
	}
}
