using System;
using System.Runtime.InteropServices;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The bolt assembly library item: the records of a project's bolt assembly (its name, the
	/// bolt's geometry and its grade) and their conversion to and from the structural model's
	/// <see cref="BoltAssembly"/>. <see cref="FastenerLibFactory"/> makes it by its GUID.
	/// </summary>
	[Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910")]
	public class BoltAssemblyItem : WsLibItem, IFastenerLibItem
	{
		/// <summary>The ids of the item's records.</summary>
		public enum Property
		{
			Name = -1,
			Diameter = 1,
			BoreHole = 2,
			HeadDiameter = 3,
			DiagonalHeadDiameter = 5,
			HeadHeight = 6,
			NutThickness = 7,
			WasherThickness = 8,
			WasherAtHead = 9,
			WasherAtNut = 10,
			TensileStressArea = 11,
			GrossCssArea = 12,
		}

		private LibItemDefine myDefine;

		public BoltAssemblyItem(IUnitsProvider units) : base(units)
		{
		}

		public override LibItemDefine CreateDefine()
		{
			LibItemDefine def = new LibItemDefine();
			def.AddObject((int)Property.Name, nameof(Property.Name), null, new StringParam(string.Empty));
			def.AddDouble((int)Property.Diameter, nameof(Property.Diameter), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.BoreHole, nameof(Property.BoreHole), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.HeadDiameter, nameof(Property.HeadDiameter), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.DiagonalHeadDiameter, nameof(Property.DiagonalHeadDiameter), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.HeadHeight, nameof(Property.HeadHeight), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.NutThickness, nameof(Property.NutThickness), null, 0.0, TypeUnit.Length);
			def.AddDouble((int)Property.WasherThickness, nameof(Property.WasherThickness), null, 0.0, TypeUnit.Length);
			def.AddBool((int)Property.WasherAtHead, nameof(Property.WasherAtHead), null, true);
			def.AddBool((int)Property.WasherAtNut, nameof(Property.WasherAtNut), null, true);
			def.AddDouble((int)Property.TensileStressArea, nameof(Property.TensileStressArea), null, 0.0);
			def.AddDouble((int)Property.GrossCssArea, nameof(Property.GrossCssArea), null, 0.0);
			def.AddObject((int)CssPropertiesId.FASTENER_MATERIAL, nameof(CssPropertiesId.FASTENER_MATERIAL), null, new MaterialMprlData { Type = MaterialType.BoltGrade });
			return def;
		}

		/// <summary>The item's define, made once.</summary>
		public LibItemDefine GetDefine()
		{
			return myDefine ?? (myDefine = CreateDefine());
		}

		/// <summary>
		/// The data holds when the bolt has a diameter and its hole is not narrower than the bolt.
		/// </summary>
		public override ValidateResult Validate(bool initial, LibItemData data)
		{
			ValidateResult ret = new ValidateResult { ResData = data };
			double diameter = data.ReadDouble((int)Property.Diameter);
			double hole = data.ReadDouble((int)Property.BoreHole);
			if (diameter <= 0.0)
			{
				ret.Result = false;
				ret.Results[(int)Property.Diameter] = false;
			}

			if (hole < diameter)
			{
				ret.Result = false;
				ret.Results[(int)Property.BoreHole] = false;
			}

			return ret;
		}

		/// <summary>
		/// Writes the bolt assembly of the structural model into the item's data: its name, its
		/// geometry and the name of its grade.
		/// </summary>
		public void FromCM(LibItemData data, BoltAssembly bolt, IMaterialContainerConversionTable materials)
		{
			GetDefine().Synchronize(data);
			DataWrapper<StringParam> name = new DataWrapper<StringParam>(data.Data[(int)Property.Name]) { Value = new StringParam(bolt.Name) };
			name.UpdateData();
			data.WriteDouble((int)Property.Diameter, bolt.Diameter);
			data.WriteDouble((int)Property.BoreHole, bolt.BoreHole);
			data.WriteDouble((int)Property.HeadDiameter, bolt.HeadDiameter);
			data.WriteDouble((int)Property.DiagonalHeadDiameter, bolt.DiagonalHeadDiameter);
			data.WriteDouble((int)Property.HeadHeight, bolt.HeadHeight);
			data.WriteDouble((int)Property.NutThickness, bolt.NutThickness);
			data.WriteDouble((int)Property.WasherThickness, bolt.WasherThickness);
			data.WriteBool((int)Property.WasherAtHead, bolt.WasherAtHeat);
			data.WriteBool((int)Property.WasherAtNut, bolt.WasherAtNut);
			data.WriteDouble((int)Property.TensileStressArea, bolt.TensileStressArea);
			data.WriteDouble((int)Property.GrossCssArea, bolt.GrossCssArea);
			if (bolt.BoltGrade != null)
			{
				MaterialMprlData grade = data.ReadObject<MaterialMprlData>((int)CssPropertiesId.FASTENER_MATERIAL);
				grade.Name = bolt.BoltGrade.Name;
				grade.Type = MaterialType.BoltGrade;
				data.WriteObject((int)CssPropertiesId.FASTENER_MATERIAL, grade);
			}
		}

		/// <summary>
		/// Fills the bolt assembly of the structural model from the item's data. Its grade is the
		/// material of the table whose name the data's grade record holds; none when the table has
		/// no such material.
		/// </summary>
		public void ToCM(BoltAssembly bolt, LibItemData data, IMaterialContainerConversionTable materials)
		{
			GetDefine().Synchronize(data);
			bolt.Name = new DataWrapper<StringParam>(data.Data[(int)Property.Name]).Value.Value;
			bolt.Diameter = data.ReadDouble((int)Property.Diameter);
			bolt.BoreHole = data.ReadDouble((int)Property.BoreHole);
			bolt.HeadDiameter = data.ReadDouble((int)Property.HeadDiameter);
			bolt.DiagonalHeadDiameter = data.ReadDouble((int)Property.DiagonalHeadDiameter);
			bolt.HeadHeight = data.ReadDouble((int)Property.HeadHeight);
			bolt.NutThickness = data.ReadDouble((int)Property.NutThickness);
			bolt.WasherThickness = data.ReadDouble((int)Property.WasherThickness);
			bolt.WasherAtHeat = data.ReadBool((int)Property.WasherAtHead);
			bolt.WasherAtNut = data.ReadBool((int)Property.WasherAtNut);
			bolt.TensileStressArea = data.ReadDouble((int)Property.TensileStressArea);
			bolt.GrossCssArea = data.ReadDouble((int)Property.GrossCssArea);
			bolt.BoltGrade = null;
			string gradeName = data.ReadObject<MaterialMprlData>((int)CssPropertiesId.FASTENER_MATERIAL)?.Name;
			if (materials == null || string.IsNullOrEmpty(gradeName))
			{
				return;
			}

			foreach (int id in materials.GetOldIds())
			{
				if (materials.TryGetSMMaterial(id, out IMaterial material) && material.Name == gradeName)
				{
					bolt.BoltGrade = material;
					return;
				}
			}
		}
	}
}
