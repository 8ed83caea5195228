/*
 * Builds editor data for a design item and hands it to the editor.
 * DRDEditorTools.SetActualDRDesignItem copies project-wide tables (materials, design materials,
 * cross sections, member data) and the chosen item's own geometry, loads, forces and settings from
 * a MainDataContract into a DRDDataContract, then asks the editor to make that item current.
 * SelfDRDesignEditorContextProvider pairs a given data contract with a 2D model and serves as its
 * own context. The partial DRDEditorItem part declares delegate shapes that each read one double
 * from a result node, 1D position, 1D data element or 2D element node.
 */
namespace DRDModeler.DRDPlugIn
{
    using AnalysisModel;
    using CI.SceneDrw2D;
    using CI.WindowsForms;
    using SyneLin.Common;
    using PrideZa.ClientDataManager;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Media;
    using DRDModeler.Data;
    using SyneLin.DRDesign;
    using SyneLin.DRDesign.Data;
    using SyneLin.DRDesign.ScriptTool;
    using SyneLin.DRDesign.Util;
    using SyneLin.DRDesignCalculator.Result;
    using SyneLin.DRDesignDRModel2DClearSript;
    using SyneLin.DRDesignModel2DCore;
    using SyneLin.DRDesignPresenter;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using PrideZa.ClientDataManager.ClientModel;
    using SyneLin.DRDesign.Operation;

    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        private delegate double ValueFuncNode(ResultNode resNode);

        private delegate double ValueFuncPos(ResultElement1DPosition resPosition);

        private delegate double ValueFuncData(DataElement1D data);

        private delegate double ValueFuncElementNode(ResultElement2DNode resNode);
    }

    public class SelfDRDesignEditorContextProvider : IDRDEditorContextProvider, IDRDEditorContext
    {
        private SyneLin.DRDesign.IDRModel2D myModel;
        private DRDDataContract myData;

        public SelfDRDesignEditorContextProvider(DRDDataContract wsData, SyneLin.DRDesign.IDRModel2D model)
        {
            myData = wsData;
            myModel = model;
        }

        /// <summary>
        /// Returns this instance, so the provider and its context are the same object and both
        /// views read the two fields set in the constructor.
        /// </summary>
        IDRDEditorContext IDRDEditorContextProvider.ActualContext
        {
            get
            {
                return this;
            }
        }

        DRDDataContract IDRDEditorContext.DataWs
        {
            get
            {
                return this.myData;
            }
        }

        SyneLin.DRDesign.IDRModel2D IDRDEditorContext.DRDesignModel2D
        {
            get
            {
                return this.myModel;
            }
        }
    }

    public static class DRDEditorTools
    {
        public static IDRDEditorItem SetActualDRDesignItem(IDRDEditor editor, Guid id, MainDataContract data)
        {
            IDRDEditorItem editorItem = editor.GetItem(id);
            DRDDataContract dataWs = null;
            // Data is assembled only when the editor has no item for this ID or reports that the
            // existing one can be refreshed; otherwise dataWs stays null and null is what gets
            // passed to the editor below.
            if (editorItem == null || editorItem.CanRefresh)
            {
                // Expects data.Items to hold an entry whose header ID matches; the shared tables
                // below come from the whole contract, while the header and the per-item fields
                // come from this entry alone.
                MainData mainData = data.Items.Values.FirstOrDefault(obj => obj.Header.ItemID == id);
                dataWs = DRDDataContract.Default;
                dataWs.HeaderData = mainData.Header;
                // Code setup, report setup and project data each go in under key 1.
                dataWs.CodeSetup.Add(1, data.CodeSetup);
                foreach (var material in data.Material)
                {
                    dataWs.Materials.Add(material.Key, material.Value);
                }
                foreach (var drdMaterial in data.DRDMaterialData)
                {
                    dataWs.DRDMaterialData.Add(drdMaterial.Key, drdMaterial.Value);
                }
                foreach (var crossSection in data.CrossSection)
                {
                    dataWs.CrossSections.Add(crossSection.Key, crossSection.Value);
                }
                foreach (var memberData in data.MemberData)
                {
                    dataWs.MemberData.Add(memberData.Key, memberData.Value);
                }
                dataWs.Geometry = mainData.Geometry;
                dataWs.Loads = mainData.Loads;
                dataWs.LoadImpulses = mainData.LoadImpulses;
                dataWs.Forces = mainData.Forces;
                dataWs.Reinforcements = mainData.Reinforcements;
                dataWs.ResultSections = mainData.ResultSections;
                dataWs.CheckSettings = mainData.CheckSettings;
                dataWs.Parameters = mainData.Parameters;
                dataWs.ParamModelLinks = mainData.ParamModelLinks;
                dataWs.ReportSetup.Add(1, data.ReportSetup);
                dataWs.ProjectData.Add(1, data.ProjectData);
            }

            // If the editor rejects the item the method returns null; otherwise it returns
            // whatever the editor now reports as its actual item.
            if (!editor.DirectSetDRDesignItem(id, dataWs))
            {
                return null;
            }
            return editor.ActualItem;
        }
    }
}
