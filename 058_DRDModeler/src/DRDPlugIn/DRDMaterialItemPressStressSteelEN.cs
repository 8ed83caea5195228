/*
 * EN variant of the prestressing steel item whose GUID attribute equals IDPrestressSteelDrdEN; it
 * adds no fields of its own. Its MyValidate checks the structural material linked to the item and
 * throws when that material is not an EN prestressing steel, otherwise it leaves visibility to the
 * base.
 */
using System;
using System.Linq;
using CI.Common;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Gcss.Service;

namespace DRDModeler.DRDPlugIn
{
	[System.Runtime.InteropServices.GuidAttribute("42A0B075-77F3-4645-B62E-C3AD9407A30E")]
	public class DRDMaterialItemPressStressSteelEN : DRDMaterialItemPressStressSteel
	{
		/// <param name="contextProvider"></param>
		public DRDMaterialItemPressStressSteelEN(IDRDEditorContextProvider contextProvider) :
      base(contextProvider) {
        ; }

    /// <summary>
    /// Returns the same command GUID as the base.
    /// </summary>
    public override Guid GetCommandGuid()
		{
			return DRDesignCmdTypes.CreateMaterialPrestressingDiagramCommandGuid;
		}

    internal override void CreateMyDefine(LibItemDefine def)
		{
			base.CreateMyDefine(def);
		}

    internal override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			// AddData carries the DRD material data Id as a serialized IntParam, and only the
			// first linked material is examined.
			if (data.AddData != null && myContextProvider != null && myContextProvider.ActualContext != null && myContextProvider.ActualContext.DataWs != null)
			{
				int id = SyneLin.Common.DataSerializer<IntParam>.ReadBIN(data.AddData).Value;
				DRDMaterialData dd = myContextProvider.ActualContext.DataWs.DRDMaterialData.Values.FirstOrDefault(m => m.Id == id);
				if (dd != null && dd.MaterialId != null && dd.MaterialId.Count > 0)
				{
					int idMat = dd.MaterialId.FirstOrDefault();
					IMaterial mat;
					new ConversionTableAdapter(myContextProvider.ActualContext.DataWs.Materials).TryGetSMMaterial(idMat, out mat);
					if (mat != null)
					{
						if (mat is IMatPrestressSteelECEN)
						{
							_ = (mat as IMatPrestressSteelECEN).DiagramType;
							
						}
						else
						{
							// Any linked material of another type stops validation with
							// NotImplementedException instead of returning a result.
							throw new System.NotImplementedException("MyValidate");
						}
					}
				}
			}
			// Visibility and the result come entirely from the base.
			return base.MyValidate(initialize, data, ret);
		}
	}
}
