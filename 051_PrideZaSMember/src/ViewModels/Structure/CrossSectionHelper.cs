/*
 * Opens the cross-section editor for a new or an existing section and turns its result into a
 * model cross section plus lists of new and changed materials. Both entry points convert the
 * model's materials to Ws material data through PrepareMaterials, wrap them, and hand
 * SolutionDispatcher a callback. When the editor returns, the callback runs PrepareMaterials again
 * and compares that fresh copy with the dictionary the editor worked on, to find added and edited
 * user materials. It then registers those materials in the fresh conversion table, builds the
 * section from it and passes the section and both lists to the caller's callback.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.OpenModel.Material;
using SyneLin.Plugin.Framework;
using SyneLin.WsBaseCore;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Service;
using PrideZa.Plugin;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.ViewModels.Structure
{
	internal static partial class CrossSectionHelper
	{
		internal static void AddCrossSection(ICrossSection currentCrossSection, SMemberState state, Action<ICrossSection, IList<IMaterial>, IList<IMaterial>> callback)
		{
			Dictionary<int, MaterialData> wsMaterials;
			DiWrapperDictionary<MaterialData, MaterialDiWrapper> materialWr;
			SyneLin.WsLibCssService.Service.WsSMMaterialCSSConverter conv;
			IMaterialContainerConversionTable convTable;
			PrepareMaterials(state, out wsMaterials, out conv, out convTable);
			materialWr = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(wsMaterials, new DataDiWrapperCreatorSync(convTable), true);
			// The view profile picks the filter: Concrete limits the editor to concrete materials,
			// Steel to steel, and any other profile keeps matnone.
			var filter = new CssTypeFilter() { MaterialFilter = MaterialType.matnone };
			if (state.Config.ViewProfile == ApplicationViewProfile.Concrete)
			{
				filter.MaterialFilter = MaterialType.matconcrete;
			}

			if (state.Config.ViewProfile == ApplicationViewProfile.Steel)
			{
				filter.MaterialFilter = MaterialType.matsteel;
			}

			// NewCssCallback later compares this same wsMaterials instance with a fresh copy, so
			// whatever the editor changes in it is what becomes new or updated materials.
			SolutionDispatcher.EditCrossSection(filter, (matType) => wsMaterials.Values.FirstOrDefault(m => m.MprlData.Type == matType).MprlData, materialWr, PluginApp.SelectedDataProviderClient, (newCss) => NewCssCallback(newCss, state, materialWr, wsMaterials, callback), true);
		}

		internal static void EditCrossSection(ICrossSection currentCrossSection, SMemberState state, Action<ICrossSection, IList<IMaterial>, IList<IMaterial>> callback)
		{
			Dictionary<int, MaterialData> wsMaterials;
			DiWrapperDictionary<MaterialData, MaterialDiWrapper> materialWr;
			WsSMMaterialCSSConverter conv;
			IMaterialContainerConversionTable convTable;
			PrepareMaterials(state, out wsMaterials, out conv, out convTable);
			materialWr = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(wsMaterials, new DataDiWrapperCreatorSync(convTable), true);

			string materialName = string.Empty;
			// The first component's material is looked up in the conversion table to get the Ws id
			// that PrepareMaterials gave it, so the converter can pick the matching original
			// material.
			IMaterial material = currentCrossSection.Components.GetAllComponents().First().Material;
			int origId;
			bool mappedById = convTable.OldIdFromNew(material, out origId);
			CrossSectionData csData = conv.GetWsCrossSectionAbstract(wsMaterials, null, currentCrossSection, origId, out materialName, state.ProjectData.Data.CountryCode.ToString());
			// If the converter gives no editable CrossSection, the editor starts from
			// OrigCrossSection instead.
			if (csData.CrossSection == null)
			{
				csData.CrossSection = csData.OrigCrossSection;
			}
			SolutionDispatcher.EditSection(csData, (matType) => wsMaterials.Values.FirstOrDefault(m => m.MprlData.Type == matType).MprlData, materialWr, true, PluginApp.SelectedDataProviderClient, (cssData) => EditCssCallback(cssData, state, currentCrossSection, materialWr, wsMaterials, callback));
		}

		/// <summary>
		/// Each call builds a new Ws dictionary and a new conversion table from every material in
		/// model storage, so a second call shows the model as stored and not the edits made in the
		/// editor. The code type comes from the first project data entry's country code, and
		/// Enum.Parse throws if that code is not a CodeType name.
		/// </summary>
		private static void PrepareMaterials(SMemberState state, out Dictionary<int, MaterialData> wsMaterials, out WsSMMaterialCSSConverter conv, out IMaterialContainerConversionTable convTable)
		{

			wsMaterials = new Dictionary<int, MaterialData>();

			var modelInput = state.InputModel;

            var storage = modelInput.GetStorage();
			var allMaterials = storage.GetContainer<IMaterial>();

			var newConvTable = new MaterialContainerConversionTable();
			convTable = newConvTable;

			conv = new SyneLin.WsLibCssService.Service.WsSMMaterialCSSConverter();
			wsMaterials = new Dictionary<int, MaterialData>();

			SyneLin.WsLibCssService.Service.WsSMMaterialCSSConverter csConv = conv;
			var codeType = (CodeType)Enum.Parse(typeof(CodeType), state.InputModel.GetStorage().ProjectData.Values.First().CountryCode.ToString());
			Dictionary<int, MaterialData> wsMat = wsMaterials;
			IMaterialContainerConversionTable convTab = convTable;
			IReadOnlyDictionary<int, IMaterial> materials = allMaterials.Items;
			MapSMMaterialsToWS(csConv, codeType, wsMat, convTab, materials);
		}

		/// <summary>
		/// A key the table does not know is a material created in the editor and is converted as
		/// new. A known key counts as updated only if its material is user-defined and differs from
		/// its original entry, and it keeps the old LineSerialNumber so it takes that material's
		/// place. Known materials that are unchanged or not user-defined are left out.
		/// wsMaterialsOrig must hold every key the table knows, which is true when both come from
		/// the same PrepareMaterials call.
		/// </summary>
		private static void MapNewAndUpdatedWSMaterialToSM(Dictionary<int, MaterialData> wsMaterialsOrig, Dictionary<int, MaterialData> wsMaterials, IMaterialContainerConversionTable convTable, out Dictionary<int, IMaterial> newMaterials, out Dictionary<int, IMaterial> updatedMaterials)
		{
			newMaterials = new Dictionary<int, IMaterial>();
			updatedMaterials = new Dictionary<int, IMaterial>();

			foreach (var item in wsMaterials)
			{
				if (!convTable.NewIdFromOld(item.Key, out IMaterial oldMaterial))
				{
					var newMaterial = WsSMMaterialCSSConverter.FromWs(item.Value);
					newMaterials.Add(item.Key, newMaterial);
				}
				else
				{
					//check changes
					var origWsMat = wsMaterialsOrig[item.Key];
					if (item.Value.MprlData.IsUserDefined)
					{
						if (!item.Value.IsEqual(origWsMat))
						{
							var mat = WsSMMaterialCSSConverter.FromWs(item.Value);
							mat.LineSerialNumber = oldMaterial.LineSerialNumber;
							updatedMaterials.Add(item.Key, mat);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a new table that holds only the old ids whose lookup in the source succeeds; ids
		/// that fail the lookup are dropped.
		/// </summary>
		private static MaterialContainerConversionTable CopyMatConvTable(IMaterialContainerConversionTable source)
		{

            MaterialContainerConversionTable result = new MaterialContainerConversionTable();

            foreach (var id in source.GetOldIds())
			{
				if (source.NewIdFromOld(id, out var material))
				{
					result.SetNewOldIds(material, id);
				}
			}
			return result;
		}

		private static void NewCssCallback(CrossSectionData newCss, SMemberState state, DiWrapperDictionary<MaterialData, MaterialDiWrapper> materialWr, Dictionary<int, MaterialData> wsMaterials, Action<ICrossSection, IList<IMaterial>, IList<IMaterial>> callback)
		{
			// A null result means the editor returned no section, so the caller's callback is not
			// invoked.
			if (newCss == null)
			{
				return;
			}
			// Different materials could have the same, e.g. Fy, but different E
			// this can lead to mo css connections withs mat uplift
			// assign mat CSS a new Index
			var currentMat = newCss.OrigCrossSection;
			materialWr.Add(currentMat, true);
	
			CssFactory.AssignMatIndexToCompIndex(newCss, currentMat);

			// This fresh copy holds the model's materials before the edit, ready to compare with
			// wsMaterials, and its conversion table is the one used to build the section.
			PrepareMaterials(state, out var wsMaterialsOrig, out _, out var matConvTable);

			MapNewAndUpdatedWSMaterialToSM(wsMaterialsOrig, wsMaterials, matConvTable, out var newMaterials, out var updatedMaterials);

			// New materials are registered under their Ws keys so that the section's components
			// can resolve them through the table.
			foreach (var cm in newMaterials)
			{
				matConvTable.SetOldNewIds(cm.Key, cm.Value);
			}

			foreach (var cm in updatedMaterials)
			{
				// RemoveNew runs before SetOldNewIds so that the key ends up mapped to the rebuilt
				// material.
				matConvTable.RemoveNew(cm.Value);
				matConvTable.SetOldNewIds(cm.Key, cm.Value);
			}

			ICssItem cssItem = newCss.CssLibItem.CssItem;
			var cssFactory = new CssFactory(null, new CssComponentFactory());
			// A new section is numbered one past the current count: with 4 sections in storage it
			// gets 5.
			int lineSerialNumber = state.InputModel.GetStorage().CrossSections.Items.Count + 1;
			ICrossSection cs = GALVENO.WsLibCss.Services.CssFactory.CreateCrossSection(cssItem, currentMat, cssFactory, matConvTable, lineSerialNumber);
			cs.Description = newCss.Description;
			string name = newCss.Name;
			// A null or empty edited name falls back to OrigName.
			if (string.IsNullOrEmpty(name))
			{
				cs.Name = newCss.OrigName;
			}
			else
			{
				cs.Name = name;
			}

			// The callback is optional, and it receives lists built from the dictionary values.
			callback?.Invoke(cs, newMaterials.Values.ToList(), updatedMaterials.Values.ToList());

		}

		/// <summary>
		/// Follows the same steps as NewCssCallback, except that the rebuilt section keeps the
		/// edited section's LineSerialNumber so it replaces that section instead of being numbered
		/// after the last one.
		/// </summary>
		private static void EditCssCallback(CrossSectionData cssData, SMemberState state, ICrossSection currentCrossSection, DiWrapperDictionary<MaterialData, MaterialDiWrapper> materialWr, Dictionary<int, MaterialData> wsMaterials, Action<ICrossSection, IList<IMaterial>, IList<IMaterial>> callback)
		{
			if (cssData == null)
			{
				return;
			}
			// Different materials could have the same, e.g. Fy, but different E
			// this can lead to mo css connections withs mat uplift
			// assign mat CSS a new Index
			var currentMat = cssData.OrigCrossSection;
			materialWr.Add(currentMat, true);

			CssFactory.AssignMatIndexToCompIndex(cssData, currentMat);

			// it feels strange but it needs to be done once more to update newly updated materials
			PrepareMaterials(state, out var wsMaterialsOrig, out _, out var matConvTable);


			// Materials added or changed during this edit are found by comparing with the fresh
			// copy, exactly as for a new section.
			MapNewAndUpdatedWSMaterialToSM(wsMaterialsOrig, wsMaterials, matConvTable, out var newMaterials, out var updatedMaterials);
			foreach (var cm in newMaterials)
			{
				matConvTable.SetOldNewIds(cm.Key, cm.Value);
			}

			foreach (var cm in updatedMaterials)
			{
				matConvTable.RemoveNew(cm.Value);
				matConvTable.SetOldNewIds(cm.Key, cm.Value);
			}

			ICssItem cssItem = cssData.CssLibItem.CssItem;
			var cssFactory = new CssFactory(null, new CssComponentFactory());
			// The serial number of the section being edited is passed through unchanged.
			ICrossSection cs = GALVENO.WsLibCss.Services.CssFactory.CreateCrossSection(cssItem, currentMat, cssFactory, matConvTable, currentCrossSection.LineSerialNumber);
			cs.Description = cssData.Description;
			string name = cssData.Name;
			if (string.IsNullOrEmpty(name))
			{
				cs.Name = cssData.OrigName;
			}
			else
			{
				cs.Name = name;
			}


			callback?.Invoke(cs, newMaterials.Values.ToList(), updatedMaterials.Values.ToList());


		}
    }
}
