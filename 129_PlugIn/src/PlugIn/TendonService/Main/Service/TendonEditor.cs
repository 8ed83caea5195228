/*
 * Serves the tendon plug-in's editing requests against the structural model. It opens a design
 * group by resolving a check member, reports which check members are steel groups that hold
 * members, copies restraint and steel member data, and renders the design scene. Writes arriving
 * through the data-recorder base are routed by contract id: the id is split into a task and a
 * sub-contract, and for the connect-design task each record is dispatched by its action to the
 * delete, update or create handler. Those handlers call the design-data provider with the shared
 * service input parameters, and every write ends by bumping the model's manifest touch counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Unity;

using SyneLin.Common;

using CI.DataModel;
using SyneLin.WsLib;
using CI.Geometry.Calculus;
using CI.StandardContract.Service.Steel;

using GALVENO.StructModel.Structure;
using CI.SceneDrw2D;
using CI.Tools.StructuralModel;
using GALVENO.StructModel.StructureInfomation.StructModelGenerators;
using SyneLin.Common.PlugIn;
using CI.DataModel.LTB;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.StructModel.Libraries.Section.Steel;
using GALVENO.StructModel.Steel.Service.One;
using GALVENO.StructModel.Libraries.Section.Steel.ECEN;
using PlugIn.TendonService.Main.DataContract;
using PlugIn.TendonService.Main.DataContract.Prop;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Section.Steel.SIA;
using GALVENO.StructModel.Libraries.Material.SIA;
using PlugIn.TendonService.Design.DataContract;
using CI.Common.DesignMember;

namespace PlugIn.TendonService.Main.Service
{
    public partial class TendonEditor : WsDataRecorderBase<TypeTable>, ITendonEditor
    {
        /// <summary>
        /// Dependency container handed to the data provider whenever a main data contract is
        /// rebuilt.
        /// </summary>
        Unity.IUnityContainer myContainer;
        /// <summary>
        /// Gives access to the structural model, its container storage and the scene provider;
        /// every handler and data-provider call in this class goes through it.
        /// </summary>
        GALVENO.Services.Common.IServiceInputParam myServiceInputParam;
        /// <summary>
        /// Design group last opened with an explicit identifier; null until OpenDG receives a
        /// non-null group.
        /// </summary>
        SyneLin.Common.PlugIn.ModelItemIdentifier myActualDG;
        /// <summary>
        /// Check member resolved by the latest OpenDG; it is reset on each call and decides whether
        /// a contract is returned.
        /// </summary>
        ICheckMember myCheckMember;
        /// <summary>
        /// Backing field for MyWsCallback.
        /// </summary>
        IWsCallback myWsCallback;

        /// <summary>
        /// Stores the container and service parameters; no design group is open after construction.
        /// </summary>
        public TendonEditor(IUnityContainer container, GALVENO.Services.Common.IServiceInputParam serviceIP)
        {
            myContainer = container;
            myServiceInputParam = serviceIP;
            myActualDG = null;
        }

        /// <summary>
        /// Renders the design scene into a picture of the requested size; the scene is built inside
        /// the callback passed to Utilities.CreatePicture.
        /// </summary>
        public byte[] GetPicture_Design(MainSetupData setup, PlugIn.TendonService.Design.DesignSetupData taskSetup, IntParam width, IntParam height)
        {
            return Utilities.CreatePicture(width.Value, height.Value, () =>
            {
                return GetScene2D_Design(setup, taskSetup);
            });
        }

        /// <summary>
        /// Delegates scene construction to the service provider of the input parameters.
        /// </summary>
        public Scene2D GetScene2D_Design(MainSetupData setup, PlugIn.TendonService.Design.DesignSetupData taskSetup)
        {
            return myServiceInputParam.ServiceProvider.GetScene2D_Design(setup, taskSetup);
        }

        #region implement base

        /// <summary>
        /// Handles each record by its action, in list order; actions other than delete, update and
        /// create are ignored.
        /// </summary>
        protected void WriteData_Design(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            foreach (var item in data)
            {
                switch (item.Action)
                {
                    case WsDataRecordAction.DELETE:
                        DeleteDesignData(idContract, type, item);
                        break;
                    case WsDataRecordAction.UPDATE:
                        UpdateDesignData(idContract, type, item);
                        break;
                    case WsDataRecordAction.CREATE:
                        CreateDesignData(idContract, type, item);
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Picks the provider delete call by sub-contract id; the LTB restraint, critical-position
        /// and 3D restraint contracts all remove LTB restraint data, while the steel design tool
        /// and member contracts remove tendon design data. Unknown ids do nothing.
        /// </summary>
        private void DeleteDesignData(string idContract, WsDataRecorder_WriteType type, WsDataRecord item)
        {
            if (idContract == TenSysPresentationUtils.LTBRestraintDataContractType)
            {
                DataProvider_TenDesignDataEnums.DeleteLTBRestraintData(item.ObjectId, item.DesignGroup, myServiceInputParam);
            }
            else if (idContract == TenSysPresentationUtils.TendonSteelDesignToolDataContractType)
            {
                // Delete records reach this method only from the DELETE case of the dispatcher, so
                // for this contract the action equals DELETE here and the design data is
                // deleted.
                if (item.Action != WsDataRecordAction.DELETE)
                {
                    return;
                }
                DataProvider_TenDesignDataEnums.DeleteTenDesignData(item.ObjectId, item.DesignGroup, myServiceInputParam);
            }
            else if (idContract == TenSysPresentationUtils.LTBCriticalPositionsDataContractType
                || idContract == TenSysPresentationUtils.LTBRestraint3DDataContractType)
            {
                DataProvider_TenDesignDataEnums.DeleteLTBRestraintData(item.ObjectId, item.DesignGroup, myServiceInputParam);
            }
            else if (idContract == TenSysPresentationUtils.TendonMemberDataContractType)
            {
                // Delete records reach this method only from the DELETE case of the dispatcher, so
                // for this contract the action equals DELETE here and the design data is
                // deleted.
                if (item.Action != WsDataRecordAction.DELETE)
                {
                    return;
                }
                DataProvider_TenDesignDataEnums.DeleteTenDesignData(item.ObjectId, item.DesignGroup, myServiceInputParam);
            }
        }

        /// <summary>
        /// The LTB, material, weld and weld-edge contracts are passed on as LTB restraint records,
        /// and the web and flange section contracts as member records. The `as` cast gives null
        /// when the record is of another type, and unknown ids do nothing.
        /// </summary>
        private void UpdateDesignData(string idContract, WsDataRecorder_WriteType type, WsDataRecord item)
        {
            if (idContract == TenSysPresentationUtils.LTBCriticalPositionsDataContractType
                || idContract == TenSysPresentationUtils.LTBRestraintDataContractType
                || idContract == TenSysPresentationUtils.TendonWebMaterialDataContractType
                || idContract == TenSysPresentationUtils.TendonFlangeMaterialDataContractType
                || idContract == TenSysPresentationUtils.TendonWebCalcWeldDataContractType
                || idContract == TenSysPresentationUtils.TendonFlangeCalcWeldDataContractType
                || idContract == TenSysPresentationUtils.TendonWebWeldEdgeDataContractType
                || idContract == TenSysPresentationUtils.TendonFlangeWeldEdgeDataContractType)
            {
                DataProvider_TenDesignDataEnums.UpdateTenDesignData(item as PlugIn.TendonService.Design.DataContract.LTBRestraintData, myServiceInputParam);
                return;
            }
            else if (idContract == TenSysPresentationUtils.TendonWebSectionDataContractType
                || idContract == TenSysPresentationUtils.TendonFlangeSectionDataContractType)
            {
                DataProvider_TenDesignDataEnums.UpdateTenDesignData(item as PlugIn.TendonService.Design.DataContract.TendonMemberData, myServiceInputParam);
                return;
            }
        }

        /// <summary>
        /// Picks the provider create call by sub-contract id; critical positions and 3D restraints
        /// go first, then member, LTB restraint and steel design tool records. Unknown ids do
        /// nothing.
        /// </summary>
        private void CreateDesignData(string idContract, WsDataRecorder_WriteType type, WsDataRecord item)
        {
            if (idContract == TenSysPresentationUtils.LTBCriticalPositionsDataContractType)
            {
                DataProvider_TenDesignDataEnums.CreateTenDesignData(item as PlugIn.TendonService.Design.DataContract.LTBRestraintData, myServiceInputParam);
                return;
            }
            else if (idContract == TenSysPresentationUtils.LTBRestraint3DDataContractType)
            {
                DataProvider_TenDesignDataEnums.CreateLTBRestraint3DData(item as PlugIn.TendonService.Design.DataContract.LTBRestraintData, myServiceInputParam);
                return;
            }
            else if (idContract == TenSysPresentationUtils.TendonMemberDataContractType)
            {
                DataProvider_TenDesignDataEnums.CreateTenDesignData(item as PlugIn.TendonService.Design.DataContract.TendonMemberData, myServiceInputParam);
                return;
            }
            // An LTB restraint record is stored as plain design data or as 3D restraint data
            // depending on its manual 3D mode.
            if (idContract == TenSysPresentationUtils.LTBRestraintDataContractType)
            {
                PlugIn.TendonService.Design.DataContract.LTBRestraintData data = item as PlugIn.TendonService.Design.DataContract.LTBRestraintData;
                // With manual 3D switched off the record is created like a critical-position
                // record; any other mode goes to the 3D restraint store.
                if (data.ManualMode3D == ManualMode3DSettingsEnum.OFF3DLTB)
                {
                    DataProvider_TenDesignDataEnums.CreateTenDesignData(data, myServiceInputParam);
                }
                else
                {
                    DataProvider_TenDesignDataEnums.CreateLTBRestraint3DData(data, myServiceInputParam);
                }
                return;
            }
            else if (idContract == TenSysPresentationUtils.TendonSteelDesignToolDataContractType)
            {
                DataProvider_TenDesignDataEnums.CreateTenDesignData(item as PlugIn.TendonService.Design.DataContract.TendonMemberData, myServiceInputParam);
                return;
            }
        }

        #endregion
        
        /// <summary>
        /// Unity injects the callback when one is registered and otherwise leaves it unset, so this
        /// value can be null.
        /// </summary>
        [OptionalDependency]
        public IWsCallback MyWsCallback
        {
            get { return myWsCallback; }
            set { myWsCallback = value; }
        }
        #region implement WsDataRecorderBase

        /// <summary>
        /// Returns the main data contract for the requested design group, or for a default group
        /// when none is given; returns null when no check member is found.
        /// </summary>
        public MainDataContract OpenDG(SyneLin.Common.PlugIn.ModelItemIdentifier designGroupe)
        {
            // Cleared first so a check member from an earlier call cannot make this call return a
            // contract.
            myCheckMember = null;

            if (designGroupe != null)
            {
                myActualDG = designGroupe;
                // Looks the check member up by the group's first id; if it is absent,
                // myCheckMember stays null and the method returns null.
                myServiceInputParam.StructModelGenerater.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.ICheckMember>().TryGetValue(myActualDG.Id1, out myCheckMember);
            }
            else
            {
                // Without a requested group, the first check member that is a one-dimensional
                // compound member is taken, and an identifier is built for it below so the
                // contract can carry its group.
                myCheckMember = myServiceInputParam.StructModelGenerater.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.ICheckMember>().FirstOrDefault(x => x is GALVENO.StructModel.Structure.ICompoundCheckMember1D);

                if (myCheckMember != null)
                {
                    // myActualDG is not changed in this branch.
                    designGroupe = new SyneLin.Common.PlugIn.ModelItemIdentifier()
                    {
                        Id1 = myCheckMember.Id1,
                        TypeId = typeof(GALVENO.StructModel.Structure.ICheckMember).FullName
                    };
                }
            }
            // The contract's setup gets the resolved group identifier, which lets later calls name
            // the group again.
            if (myCheckMember != null)
            {
                MainDataContract mdc = DataProvider.GetMainDataContract(myContainer, myServiceInputParam, designGroupe.Id1);
                mdc.Setup.DesignGroup = designGroupe;
                return mdc;
            }
            return null;
        }

        /// <summary>
        /// Closing a group changes no state here.
        /// </summary>
        public void CloseDG(SyneLin.Common.PlugIn.ModelItemIdentifier designGroupe)
        {
        }


        /// <summary>
        /// Performs no calculation; the returned flag is true for every input.
        /// </summary>
        public BoolParam Calculate(IntParam typeDMDG, IntParam id)
        {
            bool res = true;
            BoolParam bp = new BoolParam();
            bp.Value = res;
            return bp;
        }

        /// <summary>
        /// Reads the structure-explorer model type stored in the container storage and returns its
        /// app name. It returns an empty string when the entry is missing or is not the expected
        /// generator data.
        /// </summary>
        internal string WsAppName(IContainerStorage containerStorage)
        {
            object tmp;
            containerStorage.Data.TryGetData("StructureExplorerModelType", out tmp);
            StructuralModelOrigin smo = tmp as StructuralModelOrigin;
            if (smo != null)
            {
                WSStructModelGeneratorData data = smo.WSStructureExplorerModelType as WSStructModelGeneratorData;
                if (data != null)
                {
                    return data.WsAppName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// An empty contract id means no task-specific data is written, but the manifest is still
        /// touched.
        /// </summary>
        protected override void WriteData(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            if (string.IsNullOrEmpty(idContract))
            {
                // The early return keeps the counter from being incremented twice for a single
                // write.
                UpdateStructModelDBManifest();
                return;
            }
            else
            {
                // The contract id encodes both the task and the sub-contract id used by the design
                // handlers.
                Tuple<TaskIdent, string> result = Utilities.ConvertIdContract(idContract);
                // Only the connect-design task is handled; records for any other task are dropped,
                // yet the manifest is still touched below.
                switch (result.Item1)
                {
                    case TaskIdent.ConnectDesign:
                        WriteData_Design(result.Item2, type, data);
                        break;
                }
            }
            // Runs after every non-empty write, whether or not a handler matched.
            UpdateStructModelDBManifest();
        }

        /// <summary>
        /// Akualisiert die Daten im StructmodelDBManifest
        /// </summary>
        private void UpdateStructModelDBManifest()
        {
            var structModel = myServiceInputParam.StructModelGenerater.StructuralModel;

            // Increments the touch counter by one under the tendon generator's app name, which
            // lets other readers see that the stored data changed.
            structModel.IncrementStructModelDBManifestLastWriteTouchCounter(Services.StructModelGenerators.Tendon.Constants.WS_APP_NAME, 1);
        }

        /// <summary>
        /// The id is converted but the result is discarded, and no correction result is ever
        /// returned.
        /// </summary>
        protected override WsDataRecorderCorrectResult CorrectData(string idCorrect,
            List<WsDataRecord> data)
        {
            Utilities.ConvertIdContract(idCorrect);
            return null;
        }
        #endregion

        #region IResultService

        /// <summary>
        /// Returns identifiers for check members that are steel design groups with at least one
        /// member.
        /// </summary>
        public List<ModelItemIdentifier> FilterItemsApplicable(List<ModelItemIdentifier> items)
        {
            List<ModelItemIdentifier> result = new List<ModelItemIdentifier>();
            var checkMembers = myServiceInputParam.StructModelGenerater.ContainerStorage.GetContainer<ICheckMember>();
            // A null list means all check members of the model are tested instead of a given
            // selection.
            if (items == null)
            {
                foreach (var item in checkMembers)
                {
                    if (IsSteelDG(item) && GetMemberCount(item) > 0)
                    {
                        result.Add(new ModelItemIdentifier() { TypeId = Constants.DMID_TYPE_CHECKMEMBER, Id1 = item.Id1 });
                    }
                }
            }
            else
            {
                // Items whose type id is not the check-member type are skipped rather than looked
                // up.
                foreach (var item in items)
                {
                    if (item.TypeId == Constants.DMID_TYPE_CHECKMEMBER)
                    {
                        // Resolved through the container's indexer by the item's first id.
                        ICheckMember chkMember = checkMembers[item.Id1];
                        if (IsSteelDG(chkMember))
                        {
                            if (GetMemberCount(chkMember) > 0)
                            {
                                result.Add(new ModelItemIdentifier() { TypeId = Constants.DMID_TYPE_CHECKMEMBER, Id1 = chkMember.Id1 });
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Members

        /// <summary>
        /// Copies LTB restraints from one member onto the members of the given group, then returns
        /// the rebuilt main contract for that group with its setup set to the group.
        /// </summary>
        public MainDataContract CopyLTBRestraintsOntoGroup(IntParam member1DID,
          SyneLin.Common.PlugIn.ModelItemIdentifier dg, BoolParam overwrite)
        {
            TenSysPresentationUtils.CopyLTBRestraints(member1DID.Value, dg.Id1, myServiceInputParam, overwrite.Value);
            MainDataContract result = DataProvider.GetMainDataContract(myContainer, myServiceInputParam, dg.Id1);
            result.Setup.DesignGroup = dg;
            return result;
        }

        /// <summary>
        /// Copies LTB restraints across the whole structure instead of a single group, then returns
        /// the rebuilt contract for the given group so the editor can refresh it.
        /// </summary>
        public MainDataContract CopyLTBRestraintsOntoStructure(IntParam member1DID,
            SyneLin.Common.PlugIn.ModelItemIdentifier dg, BoolParam overwrite)
        {
            TenSysPresentationUtils.CopyLTBRestraints(member1DID.Value, myServiceInputParam, overwrite.Value);
            MainDataContract result = DataProvider.GetMainDataContract(myContainer, myServiceInputParam, dg.Id1);
            result.Setup.DesignGroup = dg;
            return result;
        }

        /// <summary>
        /// Copies steel member data from one member onto the group's members and returns that
        /// group's refreshed contract.
        /// </summary>
        public MainDataContract CopySteelMemberDataOntoGroup(IntParam member1DID,
            SyneLin.Common.PlugIn.ModelItemIdentifier dg)
        {
            TenSysPresentationUtils.CopySteelMemberData(member1DID.Value, dg.Id1, myServiceInputParam);
            MainDataContract result = DataProvider.GetMainDataContract(myContainer, myServiceInputParam, dg.Id1);
            result.Setup.DesignGroup = dg;
            return result;
        }

        /// <summary>
        /// Copies steel member data onto the whole structure; the group only selects which contract
        /// is rebuilt and returned.
        /// </summary>
        public MainDataContract CopySteelMemberDataOntoStructure(IntParam member1DID,
            SyneLin.Common.PlugIn.ModelItemIdentifier dg)
        {
            TenSysPresentationUtils.CopySteelMemberData(member1DID.Value, myServiceInputParam);
            MainDataContract result = DataProvider.GetMainDataContract(myContainer, myServiceInputParam, dg.Id1);
            result.Setup.DesignGroup = dg;
            return result;
        }
        #endregion
        /// <summary>
        /// A check member counts as a steel group when it supports exactly one interface and that
        /// interface is either the ECEN or the SIA steel material type.
        /// </summary>
        private bool IsSteelDG(ICheckMember item)
        {
            IList<Type> ids = item.GetSupportedInterfaces();
            // For example, a member reporting both steel material types has two entries and is
            // rejected, as is one with no entries.
            if (ids.Count == 1)
            {
                if (ids[0] == typeof(MatSteelECEN))
                {
                    return true;
                }
                else if (ids[0] == typeof(MatSteelSIA))
                {
                    return true;
                }
            }
            return false;
        }

        #region TEST

        /// <summary>
        /// Builds a selection from a fixed command string; any other text gives an empty selection.
        /// </summary>
        public SelectionMessenger CalculateSelectionTEST(StringParam selection)
        {
            List<ModelItemIdentifier> result = new List<ModelItemIdentifier>();
            var checkMembers = myServiceInputParam.StructModelGenerater.ContainerStorage.GetContainer<ICheckMember>();

            if (selection.Value == "select all DG")
            {
                foreach (var item in checkMembers)
                {
                    result.Add(new ModelItemIdentifier() { TypeId = Constants.DMID_TYPE_CHECKMEMBER, Id1 = item.Id1 });
                }
            }
            else if (selection.Value == "select all DG to 1")
            {
                // The counter rises before the check, so at most two check members are added,
                // under the design-member type id rather than the check-member type id used above.
                int i = 0;
                foreach (var item in checkMembers)
                {
                    i++;
                    result.Add(new ModelItemIdentifier() { TypeId = typeof(IDesignMember).FullName, Id1 = item.Id1 });
                    if (i == 2)
                    {
                        break;
                    }
                }
            }
            SelectionMessenger sm = new SelectionMessenger();
            sm.SetSelection(result);
            return sm;
        }

        #endregion
    }
}
