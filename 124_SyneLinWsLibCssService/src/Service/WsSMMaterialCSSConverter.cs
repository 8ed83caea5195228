using CI.Common;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.WsLibCssService.Gcss.Service;
using System.Collections.Generic;

namespace SyneLin.WsLibCssService.Service
{
	/// <summary>
	/// Converts between the library's (MPRL/WsLib) materials and the structural model's: the
	/// model's materials become library materials keyed by their ids, paired with them in a
	/// conversion table, and a library material becomes a model material (WsSMMaterialConverter).
	/// </summary>
	public class WsSMMaterialCSSConverter
	{
		/// <summary>
		/// Adds a library material for each model material to <paramref name="wsMaterials"/>, under
		/// the material's id, with its name, its kind and the code, and pairs that id with the
		/// model material in <paramref name="conversionTable"/>.
		/// </summary>
		public void FillMaterials(CodeType codeType, Dictionary<int, MaterialData> wsMaterials, IMaterialContainerConversionTable conversionTable, IEnumerable<IMaterial> materials)
		{
			foreach (IMaterial material in materials)
			{
				wsMaterials[material.Id] = new MaterialData
				{
					Id = material.Id,
					IdMprl = new MaterialMprlData
					{
						Id = material.Id,
						Name = material.Name,
						Type = GetMaterialType(material),
						CountryCode = codeType
					}
				};
				conversionTable.Add(material.Id, material);
			}
		}

		/// <summary>As <see cref="FillMaterials"/>, for a container's materials by their ids.</summary>
		public void SyncMaterialsSMtoWS(CodeType codeType, Dictionary<int, MaterialData> wsMaterials, IMaterialContainerConversionTable conversionTable, IReadOnlyDictionary<int, IMaterial> materials)
		{
			FillMaterials(codeType, wsMaterials, conversionTable, materials.Values);
		}

		/// <summary>The model material that a library material stands for.</summary>
		public static IMaterial CreateMaterial(MaterialData data)
		{
			return WsSMMaterialConverter.CreateSMFromWS(data);
		}

		/// <inheritdoc cref="CreateMaterial"/>
		public static IMaterial FromWs(MaterialData data)
		{
			return CreateMaterial(data);
		}

		/// <summary>The library's code type of a project's country code.</summary>
		public static CodeType GetCodeType(CountryCode countryCode)
		{
			return countryCode.GetCodeType();
		}

		/// <summary>The library's kind of a model material, as WsSMMaterialConverter reads it back.</summary>
		private static MaterialType GetMaterialType(IMaterial material)
		{
			switch (material)
			{
				case MaterialConcrete _:
					return MaterialType.Concrete;
				case MaterialReinforcement _:
					return MaterialType.Reinforcement;
				case MaterialPrestressSteel _:
					return MaterialType.Prestress;
				case MaterialBoltGrade _:
					return MaterialType.BoltGrade;
				default:
					return MaterialType.Steel;
			}
		}
	}
}
