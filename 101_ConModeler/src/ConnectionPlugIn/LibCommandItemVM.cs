/*
 * Hosts the property grid for one library command, identified by a Guid that the constructor
 * serializes into a binary GuidParam for the base multi-item view model. Whenever the actual data
 * changes, the new LibItemData is handed to the onResult callback. For property definitions the
 * base class does not handle itself, CreateUnknownObject picks a custom property view model from
 * the definition's Type name. It passes that view model the context, container, units, filter and
 * change callback it needs.
 */
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class LibCommandItemVM : WsLibMultiItemVM
    {
        /// <summary>
        /// Receives each changed LibItemData; when it is null, changes are not forwarded.
        /// </summary>
        private System.Action<LibItemData> myOnResult;
        private System.Guid myCommandId;
        private IConnectionEditorWr myContext;
        private IUnityContainer myContainer;
        /// <summary>
        /// Operation command id passed on to the plate editor properties so they can request data
        /// for this command.
        /// </summary>
        private int myOpCmdId;
        /// <summary>
        /// Rounding preference passed to the weld data property view model.
        /// </summary>
        private CI.ApplicationSettings.PreDesign.PreferredRounding myRounding;

        public LibCommandItemVM(IDalWsLibMulti dalLib, System.Guid idCommand, System.Collections.Generic.IDictionary<int, IUnitData> units, IConnectionEditorWr context, IUnityContainer container, int opCmdId, CI.ApplicationSettings.PreDesign.PreferredRounding rounding, System.Action<LibItemData> onResult)
                : base(dalLib, DataSerializer<GuidParam>.WriteBIN(new GuidParam() { Value = idCommand }), units)
        {
            myOnResult = onResult;
            myCommandId = idCommand;
            myOpCmdId = opCmdId;
            myIsDrawing = false;
            myContext = context;
            myContainer = container;
            // Fixed widths for the property grid and its label column.
            PropertyGridWidth = 320;
            PropertyGridLabelWidth = 130;
            myRounding = rounding;
        }

        public override void OnChangedActualData(LibItemData newData)
        {
            if (myOnResult != null)
            {
                myOnResult(newData);
            }
        }

        public override IPropertyGridItem CreateUnknownObject(DefineRec item, DataRec data, string cat, DataRec filter, System.Collections.Generic.IDictionary<int, IUnitData> units, System.Action<DataRec> action)
        {
            // Dispatch uses the exact Type string of the definition. Any name not listed throws
            // NotImplementedException, so a new custom property type needs a case here.
            switch (item.Type)
            {
                case "CssOpCmdProp":
                    return new CssPropertyVM(item, data, cat, action, myContext);
                case "BoltAssemblyOpCmdProp":
                    return new BoltAssemblyPropertyVM(item, data, cat, action, myContext, myContainer);
                case "MatOpCmdProp":
                    return new MatPropertyVM(item, data, cat, action, myContext);
                case "SelectOpCmdProp":
                    return new SelectPropertyVM<SelectOpCmdProp>(item, data, myContainer, cat, filter, action);
                case "SelectOpCmdWithFilterSwitchProp":
                    return new SelectEntityByPartTypeVM(item, data, myContainer, cat, filter, action);
                case "PlateEditorData":
                // Both type names are edited by the same plate editor property.
                case "AnchoringEditorData2":
                    return new PlateEditorPropertyVM(item, data, cat, units, myContainer, myOpCmdId, action);
                case "WeldDataCmdProp":
                    // The design code from the header data chooses the weld view model. The lambda
                    // returns myActualData at the moment it is called, not its value now.
                    return DesignViewFactory.CreateWeldDataPropertyVM(myContext.HeaderData.DesignCode, myRounding, item, data, cat, units, myContext, action, () => myActualData);
                case "RegionDataCmdProp":
                    return new RegionDataPropertyVM(item, data, cat, units, action);
                case "PlateMprlData":
                    return new PlateThicknessProperty(item, data, cat, myUnits, action);
                case "NumberGroups":
                    return new NumberGroupsVM(item, data, cat, units, action);
                case "Integers":
                    return new IntegersVM(item, data, cat, units, action);
                case "PointClass":
                    return new PointClassVM(item, data, cat, units, action);
                case "Point3D":
                    return new Point3DVM(item, data, cat, units, action);
                case "PlateWithSideCmdProp":
                    return new PlateWithSideVM(item, data, myContainer, cat, units, filter, action);
                case "OffsetCmdProp":
                    return new OffsetCmdPropVM(item, data, cat, units, action);
                case "SelectPlatesProp":
                    return new SelectPlatesVM(item, data, myContainer, cat, action);
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
