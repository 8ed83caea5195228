using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.Common;
using SyneLin.MprlModel.DataContract;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.Mat
{
	/// <summary>
	/// A material library item: the records of a project's material (its name, the values every
	/// material has and those of its kind) and their conversion to and from the structural model's
	/// material and the MPRL library's record. <see cref="MaterialItemFactory"/> makes it for a
	/// material's MPRL link and item id.
	/// </summary>
	public class MaterialItem : IMaterialItem
	{
		/// <summary>The ids of the item's records.</summary>
		public enum Property
		{
			Name = -1,
			E = 1,
			G = 2,
			Poisson = 3,
			UnitMass = 4,
			ThermalExpansion = 5,
			SpecificHeat = 6,
			ThermalConductivity = 7,
			fy = 10,
			fu = 11,
			fy40 = 12,
			fu40 = 13,
			Fc = 20,
			BoltGradeFu = 30,
			WeldFu = 40,
		}

		/// <summary>The name of each record in the MPRL library's record of a material.</summary>
		private static readonly Dictionary<Property, string> MprlNames = new Dictionary<Property, string>
		{
			{ Property.E, "IMprlMaterial.E" },
			{ Property.G, "IMprlMaterial.G" },
			{ Property.Poisson, "IMprlMaterial.Poisson" },
			{ Property.UnitMass, "IMprlMaterial.UnitMass" },
			{ Property.ThermalExpansion, "IMprlMaterial.ThermalExpansion" },
			{ Property.SpecificHeat, "IMprlMaterial.SpecificHeat" },
			{ Property.ThermalConductivity, "IMprlMaterial.ThermalConductivity" },
			{ Property.fy, "IMprlMatSteel.fy" },
			{ Property.fu, "IMprlMatSteel.fu" },
			{ Property.fy40, "IMprlMatSteelECEN.fy40" },
			{ Property.fu40, "IMprlMatSteelECEN.fu40" },
			{ Property.Fc, "IMprlMatConcrete.Fc" },
			{ Property.BoltGradeFu, "IMprlMatBoltGrade.Fu" },
			{ Property.WeldFu, "IMprlWeldingMaterial.fu" },
		};

		private readonly MaterialMprlData mprl;
		private readonly Guid itemId;

		public MaterialItem(MaterialMprlData mprl, Guid itemId)
		{
			this.mprl = mprl ?? new MaterialMprlData();
			this.itemId = itemId;
		}

		/// <summary>The records of the material's kind, with the name of its MPRL link.</summary>
		public LibItemDefine Define()
		{
			LibItemDefine define = new LibItemDefine { ItemId = itemId };
			define.AddString((int)Property.Name, nameof(Property.Name), null, mprl.Name ?? string.Empty);
			foreach (Property property in Properties())
			{
				define.AddDouble((int)property, property.ToString(), null, 0.0, Unit(property));
			}

			define.Synchronize(define.InitData);
			define.InitData.ShortName = mprl.Name;
			return define;
		}

		/// <summary>The data holds when the modulus of elasticity is positive.</summary>
		public ValidateResult Validate(LibItemData data)
		{
			ValidateResult ret = new ValidateResult { ResData = data };
			if (data.ReadDouble((int)Property.E) <= 0.0)
			{
				ret.Result = false;
				ret.Results[(int)Property.E] = false;
			}

			return ret;
		}

		/// <summary>Fills the structural model's material from the item's data.</summary>
		public void UpdateToSM(LibItemData libData, IMaterial matSM)
		{
			matSM.Name = libData.ReadString((int)Property.Name);
			foreach (Property property in Properties())
			{
				Write(matSM, property, libData.ReadDouble((int)property));
			}
		}

		/// <summary>Writes the structural model's material into the item's data.</summary>
		public void UpdateFromSM(LibItemData libData, IMaterial matSM)
		{
			Define().Synchronize(libData);
			libData.WriteString((int)Property.Name, matSM.Name);
			libData.ShortName = matSM.Name;
			foreach (Property property in Properties())
			{
				libData.WriteDouble((int)property, Read(matSM, property));
			}
		}

		/// <summary>The MPRL library's record of the material the data holds, of the link's kind and code.</summary>
		public MprlElementData CreateMprlElementData(LibItemData data)
		{
			MprlElementData element = new MprlElementData { Name = data.ReadString((int)Property.Name), DatabaseTableUniqueId = mprl.TableId };
			element.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.MaterialType", Value = mprl.Type.ToString(), Type = typeof(string).Name });
			element.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.CountryCode", Value = mprl.CountryCode.ToString(), Type = typeof(string).Name });
			foreach (Property property in Properties())
			{
				element.Data.Add(new PropertyDescriptor { Name = MprlNames[property], Value = data.ReadDouble((int)property), Type = typeof(double).Name });
			}

			return element;
		}

		/// <summary>No help picture ships with the material items.</summary>
		public BitmapImage HelpPicture()
		{
			return null;
		}

		/// <summary>The value records of the link's kind.</summary>
		private IEnumerable<Property> Properties()
		{
			IEnumerable<Property> common = new[] { Property.E, Property.G, Property.Poisson, Property.UnitMass, Property.ThermalExpansion, Property.SpecificHeat, Property.ThermalConductivity };
			switch (mprl.Type)
			{
				case MaterialType.Steel:
					return common.Concat(new[] { Property.fy, Property.fu, Property.fy40, Property.fu40 });
				case MaterialType.Concrete:
					return common.Concat(new[] { Property.Fc });
				case MaterialType.BoltGrade:
					return common.Concat(new[] { Property.BoltGradeFu });
				case MaterialType.Weld:
					return common.Concat(new[] { Property.WeldFu });
				default:
					return common;
			}
		}

		private static TypeUnit Unit(Property property)
		{
			switch (property)
			{
				case Property.Poisson:
				case Property.ThermalExpansion:
				case Property.SpecificHeat:
				case Property.ThermalConductivity:
					return TypeUnit.None;
				case Property.UnitMass:
					return TypeUnit.Density;
				default:
					return TypeUnit.Stress;
			}
		}

		private static double Read(IMaterial material, Property property)
		{
			switch (property)
			{
				case Property.E: return material.E;
				case Property.G: return material.G;
				case Property.Poisson: return material.Poisson;
				case Property.UnitMass: return material.UnitMass;
				case Property.ThermalExpansion: return material.ThermalExpansion;
				case Property.SpecificHeat: return material.SpecificHeat;
				case Property.ThermalConductivity: return material.ThermalConductivity;
				case Property.fy: return (material as IMatSteel)?.fy ?? 0.0;
				case Property.fu: return (material as IMatSteel)?.fu ?? 0.0;
				case Property.fy40: return (material as IMatSteelECEN)?.fy40 ?? 0.0;
				case Property.fu40: return (material as IMatSteelECEN)?.fu40 ?? 0.0;
				case Property.Fc: return (material as IMatConcrete)?.Fc ?? 0.0;
				case Property.BoltGradeFu: return (material as IMatBoltGrade)?.Fu ?? 0.0;
				case Property.WeldFu: return (material as IWeldingMaterial)?.fu ?? 0.0;
				default: return 0.0;
			}
		}

		private static void Write(IMaterial material, Property property, double value)
		{
			switch (property)
			{
				case Property.E: material.E = value; break;
				case Property.G: material.G = value; break;
				case Property.Poisson: material.Poisson = value; break;
				case Property.UnitMass: material.UnitMass = value; break;
				case Property.ThermalExpansion: material.ThermalExpansion = value; break;
				case Property.SpecificHeat: material.SpecificHeat = value; break;
				case Property.ThermalConductivity: material.ThermalConductivity = value; break;
				case Property.fy when material is IMatSteel steel: steel.fy = value; break;
				case Property.fu when material is IMatSteel steel: steel.fu = value; break;
				case Property.fy40 when material is IMatSteelECEN steel: steel.fy40 = value; break;
				case Property.fu40 when material is IMatSteelECEN steel: steel.fu40 = value; break;
				case Property.Fc when material is MaterialConcrete concrete && !(concrete is MatConcreteECEN): concrete.Fc = value; break;
				case Property.Fc when material is MatConcreteECEN concrete: concrete.Fck = value; break;
				case Property.BoltGradeFu when material is IMatBoltGrade grade: grade.Fu = value; break;
				case Property.WeldFu when material is MaterialWelding weld: weld.fu = value; break;
			}
		}
	}
}
