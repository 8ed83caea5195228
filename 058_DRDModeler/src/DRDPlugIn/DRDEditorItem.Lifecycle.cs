/*
 * Loads a design data contract through the owner's input/output manager, rebuilds the design model
 * from it, routes record writes and corrections to per-task handlers, commits recorded user
 * changes and starts solver analyses on the current model. SetWsData swaps the contract and drops
 * the cached cross-section, material and member tables, and the load paths then call
 * FullRegenerateDRDesign. ModelProvider and DRDesignModel2D are looked up through the owner's
 * calculation controller on every access. The analysis methods return early when the result they
 * would compute already exists. CheckModuleProtection gates corrections and analyses, and several
 * self-modification commands record their changes for the next Commit.
 */
using CI.Common;
using GALVENO.K2Solver;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using GALVENO.StructModel.SW;
using GALVENO.StructModel.SW.Drawing2D.Drawing;
using GALVENO.StructModel.TemplateFile;
using CI.WsTools;
using DRDModeler.DRDPlugIn.Action;
using DRDModeler.DRDPlugIn.Service.Tools;
using DRDModeler.Properties;
using HDSolverW32;
using SyneLin;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Connection;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Results;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignDRModel2DClearSript.GeneralFace;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignService;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.DesignParams;
using SyneLin.PictureGalleryUI;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Models.CrossSection;
using SyneLin.WsLibMatService;
using SyneLin.WsLibMatService.Models.Material;
using SyneLin.WsProjectMgr;
using SyneLin.WsStructure;
using PrideZa.DB.PgMapping;
using PrideZa.Foundation.Model2D;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.ReportTools;
using PrideZa.Safnull;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Xml.Linq;
using Unity;
using Unity.Resolution;
using Task = System.Threading.Tasks.Task;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Builds the label as name, dash, joint text, spaced dash, part name; for example "F1",
        /// Knee and "P" give "F1-" plus Resources.KneeJoint plus " - P". Any joint type other than
        /// Knee gets the cross-joint text.
        /// </summary>
        private string GetFrameJointTypeDescription(FrameJointType frameJointType, string fjName, string partName)
        {
            return string.Concat(new string[]
            {
                string.Empty + fjName + "-",
                (frameJointType == FrameJointType.Knee) ? Resources.KneeJoint : Resources.CrossJoint,
                " - ",
                partName
            });
        }

        /// <summary>
        /// Packs the current operations, the owner's factories, the contract and the operation
        /// filter into one argument and runs the command against this item. The model is read from
        /// the argument's operations after Execute, so whatever the command leaves there is what
        /// the caller receives.
        /// </summary>
        public IDRModel2D CreateDRDesignModel2D(List<int> operationsfilter, DRDDrawingSetup drawSetup)
        {
            CreateDRDesignModelCommandArg createDRDesignModelCommandArg = new CreateDRDesignModelCommandArg
            {
                DRDesignOperations = DRDesignOperations,
                LibDataFactory = myOwner.LibDataFactory,
                DRDMaterialFactory = myOwner.DRDMaterialFactory,
                WsData = myWsData,
                OperationCommandsFilter = operationsfilter
            };
			CreateDRDesignModelCommand createDRDesignModelCommand = new CreateDRDesignModelCommand(this);
			createDRDesignModelCommand.Execute(createDRDesignModelCommandArg);
            return createDRDesignModelCommandArg.DRDesignOperations.DRDesignModel2D;
        }

        public WsDataRecorderCorrectResult WriteCorrect(string idCorrect, List<WsDataRecord> data)
        {
            // A null or empty id, or the literal "SetBackOldData", skips the protection check. Any
            // other id is refused with the protection error while CheckProtection reports false.
            if (!string.IsNullOrEmpty(idCorrect) && !idCorrect.Equals("SetBackOldData") && !this.CheckProtection())
            {
                return WsDataRecorderCorrectResult.ErrorMesage(Resources.ChangeProtectionErr);
            }
            // The id is decoded into a task and a sub-id. Tasks other than geometry, loads and
            // reinforcement produce no correction records and no error, so the incoming data comes
            // back unchanged as the corrected data.
            Tuple<TaskIdent, string> tuple = TaskTable.TransactionDecode(idCorrect);
            string str = null;
            List<WsDataRecord> list = new List<WsDataRecord>();
            switch (tuple.Item1)
            {
                case TaskIdent.mDRDGeometry:
                    str = WriteCorrectData_Geometry(tuple.Item2, data, list);
                    break;
                case TaskIdent.mDRDLoads:
                    str = WriteCorrectData_Loads(tuple.Item2, data, list);
                    break;
                case TaskIdent.mDRDReinfor:
                    str = WriteCorrectData_Reinforcement(tuple.Item2, data, list);
                    break;
            }
            // A non-empty message from a handler aborts the whole correction, and none of the
            // collected correction records are returned.
            if (!string.IsNullOrEmpty(str))
            {
                return WsDataRecorderCorrectResult.ErrorMesage(str);
            }
            // The merged list starts with the incoming records; each lookup below searches only
            // the correction records, and only the first record that compares equal is changed or
            // removed.
            List<WsDataRecord> mergedList = new List<WsDataRecord>(data);
            mergedList.AddRange(list);
            foreach (WsDataRecord item in data)
			{
				// An incoming Add that a correction record also produces is sent as a Change for
				// that correction. For example, if the caller adds record 5 and the geometry
				// handler emits record 5 again, the merged list holds the Add and a Change.
				if (item.Action == WsDataRecordAction.Add)
				{
					WsDataRecord first = list.Find((WsDataRecord x) => x.Compare(item) == 0);
					if (first != null)
					{
						first.Action = WsDataRecordAction.Change;
					}
				}
				else if (item.Action == WsDataRecordAction.Remove)
				{
					// For an incoming Remove, the matching correction record is dropped from the
					// merged list, so the removal is not undone by a correction emitted for the
					// same record.
					WsDataRecord first = list.Find((WsDataRecord x) => x.Compare(item) == 0);
					if (first != null)
					{
						mergedList.Remove(first);
					}
				}
            }
            return WsDataRecorderCorrectResult.CorrectedData(mergedList);
        }

        /// <summary>
        /// Empty geometry always passes and sets the counter to 100, so the first call after
        /// geometry appears re-evaluates. Otherwise the module check is cached and redone once the
        /// counter reaches 50: calls 1 and 51 evaluate, and calls 2 to 50 reuse the cached answer.
        /// </summary>
        private bool CheckProtection()
        {
            if (DataWs.Geometry.Count == 0) 
            {
                protectionCounter = 100;
                return true;
            }
            if ((!checkProtection.HasValue) || protectionCounter >= 50)
            {
                protectionCounter = 0;
                checkProtection = CheckModuleProtection();
            }
            protectionCounter++;
            bool? flag = checkProtection;
            if (!flag.HasValue)
            {
                return false;
            }
            return flag.GetValueOrDefault();
        }

        private bool CheckModuleProtection()
        {
            // Empty geometry makes Any false, so the second module is checked. One geometry item
            // created with the 1D-member command id is enough to switch to the first module.
            bool flag = DataWs.Geometry.Values.Any(delegate (GeomData g)
            {
                return g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0;

            });
            if (flag)
            {
                return ModuleAvailable(1043);
            }
            return ModuleAvailable(1042);
        }

        private bool ModuleAvailable(int module)
        {
            object obj;
            // The entry must exist, be non-null and be greater than zero. The cast unboxes, so the
            // stored value must be a boxed uint.
            if (DE.Instance.Data.TryGetValue(module, out obj) && obj != null && (uint)obj > 0U)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Before any contract has been set this is Guid.Empty rather than an exception.
        /// </summary>
        public Guid ItemID
            {
            get
            {
                if (myWsData == null)
                {
                    return Guid.Empty;
                }
                return myWsData.HeaderData.ItemID;
            }
            }

        public bool CanZommAll
        {
            get
            {
                return myCanZoomAll;
            }
            set
            {
                myCanZoomAll = value;
            }
        }

        public IDRDesignOperations DRDesignOperations
            {
            get
            {
                return myDRDesignOperations;
            }
            }

        public DRDDataContract DataWs
        {
            get
            {
                return myWsData;
            }
        }

        /// <summary>
        /// The operations' model is passed to the controller, and the provider's model is returned
        /// instead. Each access repeats the controller lookup, so callers reading this several
        /// times do several lookups.
        /// </summary>
        public IDRModel2D DRDesignModel2D
            {
            get
            {
                return CalcController.GetModelProvider(DRDesignOperations.DRDesignModel2D, true).ModelDR2D;
            }
            }

        public IDRDEditorItemOwner Owner
        {
            get
            {
                return myOwner;
            }
        }

        public IParametersService Parameters { get; private set; }

        public IDRDFemSolverService SolverService
            {
            get
            {
                return solverService;
            }
            set
            {
                solverService = value;
            }
        }

        /// <summary>
        /// CodeSetup must hold at least one entry, since First throws on an empty collection. When
        /// the first entry has no library data, default initial data is created from the registered
        /// factory by its type id and cloned into it.
        /// </summary>
        private void SetWsData(DRDDataContract data)
        {
            myWsData = data;
            WsLibData first = myWsData.CodeSetup.Values.First();
            if (first != null && first.LibData == null)
            {
                CodeSetupItem codeSetupItem = myOwner.Container.Resolve<CodeSetupFactory>(new ResolverOverride[0]).CreateType(first.TypeId);
                first.LibData = codeSetupItem.CreateDefine().InitData.Clone();
            }
            // Recorder info is reset, so changes not yet committed are discarded. The cached
            // tables are cleared so that nothing built from the previous contract is read
            // afterwards.
            myWsDataRecorderInfo = WsDataRecorderInfo.Default;
            myCssDictionary = null;
            myMaterialTable = null;
            myMemberData = null;
        }

        /// <summary>
        /// Always reports success; reading and regeneration problems surface only as exceptions.
        /// </summary>
        public bool Initialize()
        {
            DirectInitialize(myOwner.InputOutputManager.ReadData());
            return true;
        }

        /// <summary>
        /// A null contract keeps the current one, but the model is still fully regenerated.
        /// </summary>
        public void DirectInitialize(DRDDataContract data)
        {
            if (data != null)
            {
                SetWsData(data);
            }
            FullRegenerateDRDesign();
        }

        /// <summary>
        /// Maps each load's case id to the matching case in the current model. Loads with no
        /// matching case are left out. Two loads sharing a case id would make Add throw. Without a
        /// model the result is null, not an empty dictionary.
        /// </summary>
        internal IDictionary<int, DRCalcCase> GetCalcCasesInModel()
        {
            if (DRDesignModel2D != null)
            {
                Dictionary<int, DRCalcCase> dictionary = new Dictionary<int, DRCalcCase>();
                using (Dictionary<int, CalcCaseData>.Enumerator enumerator = myWsData.Loads.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, CalcCaseData> item = enumerator.Current;
                        DRCalcCase drdCalcCase = DRDesignModel2D.Cases.FirstOrDefault(delegate (DRCalcCase calcCase)
						{
							return calcCase.Id == item.Value.Id;
						});
						if (drdCalcCase != null)
						{
							dictionary.Add(item.Value.Id, drdCalcCase);
						}
                    }
                }
                return dictionary;
            }
            return null;
        }

        public bool Refresh()
        {
            // Reloads when the input/output manager reports a change or the CanRefresh flag is
            // set, then clears the flag. Always returns true.
            if (myOwner.InputOutputManager.IsChanged || CanRefresh)
            {
                SetWsData(myOwner.InputOutputManager.ReadData());
                FullRegenerateDRDesign();
                CanRefresh = false;
            }
            return true;
        }

        public void DirectRefresh(DRDDataContract data)
        {
            // Unlike Refresh, this reacts only to the CanRefresh flag and ignores the manager's
            // change state. A null contract keeps the current data.
            if (CanRefresh)
            {
                if (data != null)
                {
                    SetWsData(data);
                }
                FullRegenerateDRDesign();
                CanRefresh = false;
            }
        }

        public bool Commit()
        {
            // The contract is committed together with the recorded user changes. The recorder info
            // is reset whether or not the commit succeeded.
            bool result = myOwner.InputOutputManager.CommitData(myWsData, myWsDataRecorderInfo);
            myWsDataRecorderInfo = WsDataRecorderInfo.Default;
            return result;
        }

        public string ValidateData(string idContract, List<WsDataRecord> data)
        {
            return null;
        }

        public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            // Records are applied to the contract before dispatch, so handlers see the updated
            // contract. Only User writes are added to the recorder info that Commit sends. Tasks
            // not listed only update the contract.
            Tuple<TaskIdent, string> tuple = TaskTable.TransactionDecode(idContract);
            myWsData.DataRecorderUpdate(data);
            if (type == WsDataRecorder_WriteType.User)
            {
                myWsDataRecorderInfo.DataRecorderUpdate(data);
            }
            switch (tuple.Item1)
            {
                case TaskIdent.mDRDGeometry:
                    WriteData_Geometry(tuple.Item2, type, data);
                    return;
                case TaskIdent.mDRDLoads:
                    WriteData_Loads(tuple.Item2, type, data);
                    return;
                case TaskIdent.mDRDReinfor:
                    WriteData_Design(tuple.Item2, type, data);
                    return;
                case TaskIdent.mDRDCheck:
                    WriteData_Check(tuple.Item2, type, data);
                    return;
                // Report falls out of the switch to the call after it; every other listed task
                // returns from its own case.
                case TaskIdent.mDRDReport:
                    break;
                default:
                    return;
            }
            WriteData_Report(tuple.Item2, type, data);
        }

        private DRDCalculationController CalcController
            {
            get
            {
                return Owner.CalcController;
            }
        }

        /// <summary>
        /// Each access resolves the model through the controller and then the provider again, so
        /// the analysis methods below perform several lookups per call.
        /// </summary>
        internal DRDModelProvider ModelProvider
            {
            get
            {
                return CalcController.GetModelProvider(DRDesignModel2D, true);
            }
        }

        /// <summary>
        /// A null task means there is nothing to run: no seat, no module, no parts, error
        /// nonconformities, or no active case missing a result. The callback is optional and is
        /// resolved only when it has been registered in the container.
        /// </summary>
        public bool DRDAnalysis(bool silent)
        {
            Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>> drdanalysisItemTask = GetDRDAnalysisItemTask();
            if (drdanalysisItemTask == null)
            {
                return false;
            }
            IWsCallback callback = null;
            if (myOwner.Container.IsRegistered<IWsCallback>())
            {
                callback = myOwner.Container.Resolve<IWsCallback>(new ResolverOverride[0]);
            }
            IList<Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>> list = new List<Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>>();
            list.Add(drdanalysisItemTask);
            return CalcController.Calculate(list, SolverService, callback);
        }

        public Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>> GetDRDAnalysisItemTask()
        {
            // Without a seat status in embedded mode, no task is built.
            if (ISeatStatusProviderExtension.GetSeatStatus(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), EmbeddedOperationMode.Embedded) == null)
            {
                return null;
            }
            if (ModelProvider == null || !CheckModuleProtection())
            {
                return null;
            }
            // With no model or a member without parts, no task is built.
            if (DRDesignModel2D == null || DRDesignModel2D.Member.Parts.Count == 0)
            {
                return null;
            }
            if (DRDesignModel2D.Nonconformities != null)
            {
                bool flag = DRDesignModel2D.Nonconformities.Nonconformities.Any((DRModel2DNonConformity n) => n.NonConformity.Severity == NonConformitySeverity.Error);
                if (flag)
                {
                    return null;
                }
            }
            IList<Tuple<DRCalcCase, IEnumerable<object>>> list = new List<Tuple<DRCalcCase, IEnumerable<object>>>();
            if (DRDesignModel2D.Cases.Count > 0)
            {
                // Active cases are taken, but SLS cases only when their id is in the available SLS
                // list, and only cases without a result. For example, active ULS 1 and SLS 2 with
                // SLS 2 unavailable gives only case 1. If case 1 already has a result, the list is
                // empty and null is returned.
                IEnumerable<int> availableSLSCombination = GetAvailableSLSCombination();
                foreach (DRCalcCase drcalcCase in DRDesignModel2D.Cases)
                {
                    if (drcalcCase != null && drcalcCase.IsActive)
                    {
                        if (drcalcCase.CombinationType != CombinationType.SLS || availableSLSCombination.Any((int nSLS) => drcalcCase.Id == nSLS))
                        {
                            IDRDResultNonLinear drdresultNonLinear = ModelProvider.ResultProvider.GetResult(drcalcCase);
                            if (drdresultNonLinear == null || !drdresultNonLinear.HasResult)
                            {
                                IEnumerable<object> checkValues = GetCheckValuesData(drcalcCase);
                                list.Add(Tuple.Create<DRCalcCase, IEnumerable<object>>(drcalcCase, checkValues));
                            }
                        }
                    }
                }
            }
            if (list.Count == 0)
            {
                return null;
            }
            return Tuple.Create<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>(ModelProvider, list);
        }

        /// <summary>
        /// Uses the same module and error checks as the task builder, but does not check the seat,
        /// the parts or whether any case still lacks a result.
        /// </summary>
        public bool CanDRDAnalysis()
        {
            return CheckModuleProtection() && DRDesignModel2D != null && (DRDesignModel2D.Nonconformities == null || !DRDesignModel2D.Nonconformities.Nonconformities.Any((DRModel2DNonConformity n) => n.NonConformity.Severity == NonConformitySeverity.Error));
        }

        public bool DRDReinforcementDesignTopology()
        {
            if (ModelProvider == null)
            {
                return false;
            }
            // With no cases in the model nothing runs and the method reports success.
            if (DRDesignModel2D.Cases.Count > 0)
            {
                DRDResultTopologyOptimization resultTopology = ModelProvider.ResultProvider.GetResultTopologyOptimization();
                if (resultTopology != null && resultTopology.HasResult)
                {
                    return true;
                }
                // Old topology drawings are cleared before a new task is prepared, so a failed run
                // leaves no stale drawings.
                ClearTopologyDrawingResults();
                FemSolverServiceTask femSolverServiceTask = ModelProvider.PrepareTaskForTopologyOptimizationAnalysis();
                if (femSolverServiceTask == null)
                {
                    return false;
                }
                // Wait blocks this thread until the solver finishes. Failure is judged only by the
                // Error flag on the task status.
                SolverService.RunAnalysis(femSolverServiceTask, false, 1).Wait();
                if (femSolverServiceTask.SolverTaskStatus.CurrentStatus.HasFlag(SolverTaskStatus.Error))
                {
                    return false;
                }
            }
            return true;
        }

        public bool DRDReinforcementDesignNonlinearTopology()
        {
            if (ModelProvider == null)
            {
                return false;
            }
            if (DRDesignModel2D.Cases.Count > 0)
            {
                DRDResultTopoNonlinearOptimization resultTopoNL = ModelProvider.ResultProvider.GetResultTopoNonlinearOptimization();
                if (resultTopoNL != null && resultTopoNL.HasResult)
                {
                    return true;
                }
                // The nonlinear topology drawings are cleared first, just as in the linear
                // topology path.
                ClearTopoNonlinearDrawingResults();
                FemSolverServiceTask femSolverServiceTask = ModelProvider.PrepareTaskForTopoNonlinearOptimizationAnalysis();
                if (femSolverServiceTask == null)
                {
                    return false;
                }
                SolverService.RunAnalysis(femSolverServiceTask, false, 1).Wait();
                if (femSolverServiceTask.SolverTaskStatus.CurrentStatus.HasFlag(SolverTaskStatus.Error))
                {
                    return false;
                }
            }
            return true;
        }

        public bool DRDReinforcementDesign()
        {
            if (ModelProvider == null)
            {
                return false;
            }
            if (DRDesignModel2D.Cases.Count > 0)
            {
                DRDResultLinear resultLinear = ModelProvider.ResultProvider.GetResultLinear();
                if (resultLinear != null && resultLinear.HasResult)
                {
                    return true;
                }
                // Unlike the topology paths, no drawing results are cleared before the linear task
                // runs.
                FemSolverServiceTask femSolverServiceTask = ModelProvider.PrepareTaskForLinearAnalysis();
                if (femSolverServiceTask == null)
                {
                    return false;
                }
                SolverService.RunAnalysis(femSolverServiceTask, false, 0).Wait();
                if (femSolverServiceTask.SolverTaskStatus.CurrentStatus.HasFlag(SolverTaskStatus.Error))
                {
                    return false;
                }
            }
            return true;
        }

        public bool DRDReinforcementDesignArea()
        {
            // Unlike the other design runs, this one needs only non-null cases and reinforcements
            // and runs even when the case list is empty.
            if (ModelProvider == null || DRDesignModel2D.Cases == null || DRDesignModel2D.Member.Reinforcements == null)
            {
                return false;
            }
            DRDResultAreaOptimization resultArea = ModelProvider.ResultProvider.GetResultAreaOptimization();
            if (resultArea != null && resultArea.HasResult)
            {
                return true;
            }
            FemSolverServiceTask femSolverServiceTask = ModelProvider.PrepareTaskForAreaOptimizationAnalysis();
            if (femSolverServiceTask == null)
            {
                return false;
            }
            // The solver is skipped when an earlier area result without data carries error
            // nonconformities. The result is then read again and the provider's area
            // nonconformities are added to it.
            if (resultArea == null || !resultArea.Nonconformities.Nonconformities.Any((DRModel2DNonConformity nc) => nc.NonConformity.Severity == NonConformitySeverity.Error))
            {
                SolverService.RunAnalysis(femSolverServiceTask, false, 2).Wait();
            }
            DRDResultAreaOptimization resultArea2 = ModelProvider.ResultProvider.GetResultAreaOptimization();
            DRDModelProvider.AppendAreaResultNonconformities(ModelProvider.GetAreaOptimizationNonconformities(), resultArea2);
            return !femSolverServiceTask.SolverTaskStatus.CurrentStatus.HasFlag(SolverTaskStatus.Error);
        }

        private IList<Reinforcement2D> GetReinforcementItemsToOptimize()
        {
            List<Reinforcement2D> items = new List<Reinforcement2D>();
            (from Model2DGroup g in DRDesignModel2D.Member.Groups
			where g.HasAttribute<BarDesignData>() && g.GetAttribute<BarDesignData>().IsAreaOptimized
			select g).ToList().ForEach(delegate (Model2DGroup g)
			{
				// Members that are not Reinforcement2D become null entries through the as cast
				// rather than being skipped.
				items.AddRange(from Model2DBase m in g.Members
						select m as Reinforcement2D);
			});
            return items;
        }

        internal string ProjectPathRoot
        {
            get
            {
                return projectPathRoot;
            }
            set
            {
                projectPathRoot = value;
            }
        }

        /// <summary>
        /// Unity calls this after construction, supplying the value registered under the name
        /// "ProjectWorkingDir".
        /// </summary>
        [InjectionMethod]
        public void SetProjectWorkingDir([Unity.Dependency("ProjectWorkingDir")] string dir)
        {
            projectPathRoot = dir;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A failure while clearing results is swallowed so the disposed flag is still set. Later
        /// calls then do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                try
                {
                    ClearResults(true, true);
                }
                catch
                {
                }
                isDisposed = true;
            }
        }

        public List<WsDataRecord> SelfModif(string idContract, byte[] dataModif)
        {
            List<WsDataRecord> list = null;
            Tuple<TaskIdent, string> tuple = TaskTable.TransactionDecode(idContract);
            // Template commands carry the template name as a binary StringParam. Any exception
            // while applying it returns null instead of records.
            if (tuple.Item2 == "ApplyTemplate" || tuple.Item2 == "ApplyReinfTemplate")
            {
                string templateName = DataSerializer<StringParam>.ReadBIN(dataModif).Value;
                try
                {
                    bool isReinfOnly = tuple.Item2 == "ApplyReinfTemplate";
                    return ApplyTemplate(templateName, isReinfOnly);
                }
                catch
                {
                    return null;
                }
            }
            // The import returns its own records directly; unlike the parameter commands, nothing
            // is added to the recorder info here.
            if (tuple.Item2 == "ImportModelBimPlus")
            {
                return ImportModelBimPlus();
            }
            if (tuple.Item2 == "UpdateFromModel")
            {
                // Records filled by reference are recorded as user changes before the model is
                // regenerated, so the next Commit includes them.
                UpdateParamsFromModel(ref list);
                myWsDataRecorderInfo.DataRecorderUpdate(list);
                FullRegenerateDRDesign();
            }
            else if (tuple.Item2 == "SetParamToModel")
            {
                List<ParameterData> item = DataSerializer<List<ParameterData>>.ReadBIN(dataModif);
                ApplyParams(item, ref list);
                myWsDataRecorderInfo.DataRecorderUpdate(list);
                FullRegenerateDRDesign();
            }
            else if (tuple.Item2 == "LoadParams")
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "JSON File Dialog",
                    Filter = "All files (*.*)|*.*|All files (*.*)|*.*",
                    CheckFileExists = true
                };
                bool? dialogResult = openFileDialog.ShowDialog();
                bool cancelValue = false;
                // The method returns only when the dialog returned false; a null dialog result
                // goes on to read the file name. At this point list is still null, so a cancel
                // returns null, as an empty parameter file does.
                if (dialogResult.GetValueOrDefault() == cancelValue & dialogResult != null)
                {
                    return list;
                }
                List<ParameterData> newParams = GetNewParams(openFileDialog.FileName);
                if (newParams.Count == 0)
                {
                    return list;
                }
                ApplyParams(newParams, ref list);
                foreach (ParameterData item2 in newParams)
                {
                    // Each loaded parameter updates the first contract parameter with the same
                    // name, and a Change record is added for it. Names with no match are skipped.
                    KeyValuePair<int, ParameterData> keyValuePair = DataWs.Parameters.FirstOrDefault((KeyValuePair<int, ParameterData> x) => x.Value.Name == item2.Name);
                    if (keyValuePair.Value != null)
                    {
                        keyValuePair.Value.Value = item2.Value;
                        list.Add(new WsDataRecord
                        {
                            Action = WsDataRecordAction.Change,
                            Id = keyValuePair.Key,
                            Value = keyValuePair.Value,
                            Type = "drdParameters"
                        });
                    }
                }
                myWsDataRecorderInfo.DataRecorderUpdate(list);
                FullRegenerateDRDesign();
            }
            return list;
        }
    }
}
