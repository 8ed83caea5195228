/*
 * Concrete item for EN 1992 that adds the strains εcu2, εcu3 and εct to the base concrete fields,
 * under IDs starting at the base NextId so they never collide with the base IDs 0 to 11. Its GUID
 * attribute equals IDConcreteDrdEN in DRDMaterialItemGUID. MyValidate looks up the structural
 * material linked to the item to decide whether εcu2 or εcu3 is shown, then hands over to the base
 * validation. FromDRD and ToDRD handle the three strains first and then call the base for
 * everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using SyneLin.Common;
using SyneLin.DRDesign;
// The concrete diagram data stands in SyneLin.DRDesign.Data, beside the other diagram data, where
// the base item DRDMaterialItemConcrete names it.
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Export/import itemu pro materiál beton EN
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("EE8CE289-3C71-420D-9E0F-49C8B8A59600")]
	public class DRDMaterialItemConcreteEN : DRDMaterialItemConcrete
	{
		public DRDMaterialItemConcreteEN(IDRDEditorContextProvider contextProvider) : base(contextProvider)
		{ }

		/// <summary>
		/// IDs 100 to 103; the base MyValidate sets only indices 0 to 9, so it never overwrites
		/// these flags.
		/// </summary>
		enum myIdEN
		{
			gEN1992 = myID.NextId,
			epscu2,
			epscu3,
			epsct
		}

		public override Guid GetCommandGuid()
		{
			return DRDesignCmdTypes.CreateConcreteMaterialDiagramCommandGuid;
		}

		internal override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)myIdEN.gEN1992, Properties.Resources.OtherProperties, Properties.Resources.OtherProperties);
			def.AddDouble((int)myIdEN.epscu2, "εcu2", Properties.Resources.ExpEpscuTT, 0.05, TypeUnit.Relative);
			def.AddDouble((int)myIdEN.epscu3, "εcu3", Properties.Resources.ExpEpscuTT, 0.05, TypeUnit.Relative);
			def.AddDouble((int)myIdEN.epsct, "εct", Properties.Resources.ExpEpstTT, 0.07, TypeUnit.Relative);

			base.CreateMyDefine(def);
		}

		internal override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			// Parabolic is kept unless every lookup below succeeds and finds an EN concrete with a
			// bi-parabolic diagram.
			GALVENO.StructModel.Libraries.Material.ConcDiagramType diagramType = GALVENO.StructModel.Libraries.Material.ConcDiagramType.Parabolic;
			if (data.AddData != null && myContextProvider != null && myContextProvider.ActualContext != null && myContextProvider.ActualContext.DataWs != null)
			{
				// AddData holds a serialized IntParam whose Value is the Id of the DRD material
				// data edited here.
				int id = SyneLin.Common.DataSerializer<IntParam>.ReadBIN(data.AddData).Value;
				DRDMaterialData dd = myContextProvider.ActualContext.DataWs.DRDMaterialData.Values.FirstOrDefault(m => m.Id == id);
				if (dd != null && dd.MaterialId != null && dd.MaterialId.Count > 0)
				{
					// Only the first linked material decides the diagram type.
					int idMat = dd.MaterialId.FirstOrDefault();
					GALVENO.StructModel.Libraries.Material.IMaterial mat;
					// The return value of TryGetSMMaterial is ignored; the null test on mat below
					// covers a failed lookup.
					new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(
						myContextProvider.ActualContext.DataWs.Materials).TryGetSMMaterial(idMat, out mat);
					if (mat != null && mat is GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN)
					{
						diagramType = (mat as GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN).DiagramType == 
							GALVENO.StructModel.Libraries.Material.ConcDiagramType.BiParabolic ?
						GALVENO.StructModel.Libraries.Material.ConcDiagramType.BiParabolic : diagramType;
					}
				}
			}

			bool adv = DRDesignTemplatesTools.AdvancedModuleAvailable();
			
			// Bi-parabolic shows εcu3 and hides εcu2, any other type does the reverse; without the
			// advanced module the shown field gets null instead of false.
			if(diagramType == GALVENO.StructModel.Libraries.Material.ConcDiagramType.BiParabolic)
			{
				if (adv)
				{

					ret.UnVisibility[(int)myIdEN.epscu3] = false;
				}
				else
				{
					ret.UnVisibility[(int)myIdEN.epscu3] = null;
				}
				
				ret.UnVisibility[(int)myIdEN.epscu2] = true;
			}
			else
			{
				ret.UnVisibility[(int)myIdEN.epscu3] = true;
				if (adv)
				{
					ret.UnVisibility[(int)myIdEN.epscu2] = false;
				}
				else
				{
					ret.UnVisibility[(int)myIdEN.epscu2] = null;
				}
			}

			ret.UnVisibility[(int)myIdEN.epsct] = adv == false;
			
			// The base runs last, so its negative creep check decides the returned result.
			return base.MyValidate(initialize, data, ret);
		}

		public override void FromDRD(LibItemData libData, ConcreteMaterialDiagramData materialData, IDRDEditorContext context)
		{
			//EurocodeParam for EN codes
			libData.WriteDouble((int)myIdEN.epscu2, materialData.EpsCu2);
			libData.WriteDouble((int)myIdEN.epscu3, materialData.EpsCu3);
			libData.WriteDouble((int)myIdEN.epsct, materialData.EpsCt);

			base.FromDRD(libData, materialData, context);
		}

		public override void ToDRD(ConcreteMaterialDiagramData materialData, LibItemData libData, IDRDEditorContext context)
		{
			materialData.EpsCu2 = libData.ReadDouble((int)myIdEN.epscu2);
			materialData.EpsCu3 = libData.ReadDouble((int)myIdEN.epscu3);
			materialData.EpsCt = libData.ReadDouble((int)myIdEN.epsct);

			base.ToDRD(materialData, libData, context);
		}
	}
}
