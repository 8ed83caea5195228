/*
 * Exposes the editor view model's summary-of-checks, nonconformity and auxiliary-result state as
 * bindable properties, most of them recomputed on every read from SummaryList, HasResults,
 * IsAdvancedMode and AuxiliarySettings. Setters of the backing values call ActualizeVisibility
 * with a resource key so that dependent flags are re-read. It also carries the combination-rule
 * round trip: GetCombinationRules reads rules through a service callback, and SetCombinationRules
 * removes stale combination cases in one change batch and rewrites the remaining rules in a
 * second. CreateChilds registers the child task view models under several TaskIdent keys each.
 */
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using SyneLin.Common.PlugIn;
using SyneLin.Common;
using SyneLin.WsBase;
using DRDModeler.DRDPlugIn.Service;
using SyneLin.DRDesignPresenter;
using DRDModeler.Properties;
using CI.Math;



namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorVM :
		SyneLin.Common.PlugIn.VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>,  /* DRD */
		IDRDEditorVM
	{
		public string SummaryListCalcCase
		{
			get { return summaryListCalcCase; }
			set
			{
				// The field is assigned before ActualizeVisibility runs, so anything refreshed by
				// that call already reads the new value.
				summaryListCalcCase = value;
				this.ActualizeVisibility(DRDModeler.Properties.Resources.SummaryListCalcCase);
			}
		}

		public SyneLin.WsBase.DiViewModelList<SyneLin.WsBase.SummaryCheckResDataVM> SummaryList
		{
			get
			{
				// Each read calls GetSummaryList again, so every derived property below fetches
				// the list anew each time it is evaluated.
				return this.GetSummaryList(null);
			}
		}

		public IEnumerable<SummaryCheckResDataVM> SummaryListSimpleInfo
		{
			get
			{
				var list = this.SummaryList;
				// Drops only the overall row; when SummaryList is null the result is null, not an
				// empty sequence.
				return list?.Where(c => c.Type != SummaryCheckResData.SummaryCheckType.CHECK_TYPE_OVERALL);
			}
		}

		public IEnumerable<SummaryCheckResDataVM> SummaryListSimpleInfoULS
		{
			get
			{
				var list = this.SummaryList;
				// The selection switches on whether any wall-declared row exists: if so, wall,
				// diaphragm and design-bearing-capacity rows are returned, otherwise declared,
				// design and diaphragm rows. A list holding one wall row and one design row yields
				// only the wall row. With a null list the lifted comparison is false, so control
				// reaches the second return, which yields null.
				if (list?.Count(c => c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DECLARED_WALL) > 0)
					return list?.Where(c => (c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DECLARED_WALL ||
											 c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DECLARED_DIAPHRAGM) ||
											 c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DESIGN_BEARING_CAPACITY);
				return list?.Where(c => c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DECLARED ||
									    c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DESIGN ||
									    c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CODE_DECLARED_DIAPHRAGM);
			}
		}

		public bool SummaryListSimpleInfoULSVisible
		{
			get
			{
				// Comparing with true turns a null sequence into false, so the flag is false for
				// both a missing and an empty list.
				return this.SummaryListSimpleInfoULS?.Any() == true;
			}
		}

		public SummaryCheckResData OverallCheckULS
		{
			get { return overallCheckULS; }
		}

		public IEnumerable<SummaryCheckResDataVM> SummaryListSimpleInfoSLS
		{
			get
			{
				var list = this.SummaryList;
				return list?.Where(c => c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CONCRETECMS_SERVICEABILITY);
			}
		}

		public bool SummaryListSimpleInfoSLSVisible
		{
			get
			{
				return this.SummaryListSimpleInfoSLS?.Any() == true;
			}
		}

		public bool SummaryListCalcCaseNameVisible
		{
			get
			{
				var list = this.SummaryList;
				// True only when at least one loading-changes row is present; a null list gives
				// false.
				if ((list?.Any(c => c.Type == SummaryCheckResData.SummaryCheckType.CHECK_TYPE_CONCRETECMS_LOADINGCHANGES) == true))
					return true;
				return false;
			}
		}

		public SummaryCheckResData OverallCheckSLS
		{
			get { return overallCheckSLS; }
		}

		public SummaryCheckResDataVM SummaryListOverallCheck
		{
			get { return overallCheck; }
		}

		public bool SummaryListOverallCheckVisible
		{
			get
			{
				// Visibility follows the overallCheck field alone, not the contents of
				// SummaryList.
				return this.overallCheck != null;
			}
		}

		public SyneLin.WsBase.DiViewModelList<SyneLin.WsBase.NonconformityResDataVM> Nonconformities
		{
			get
			{
				return this.nonconformities;
			}
			set
			{
				this.nonconformities = value;
				this.ActualizeVisibility(DRDModeler.Properties.Resources.NonConformities);
			}
		}

		public bool VisibilityNonconformities
		{
			get
			{
				// False for both a null and an empty list; VisibilityModelNonconformities below
				// keeps the same rule with an explicit null test.
				return this.nonconformities?.Any() == true;
			}
		}

		public SyneLin.WsBase.DiViewModelList<SyneLin.WsBase.NonconformityResDataVM> ModelNonconformities
		{
			get
			{
				return this.modelNonconformities;
			}
			set
			{
				this.modelNonconformities = value;
				this.ActualizeVisibility(DRDModeler.Properties.Resources.ModelNonconformities);
			}
		}

		public bool VisibilityModelNonconformities
		{
			get
			{
				if (this.modelNonconformities != null)
					return this.modelNonconformities.Any();

				return false;
			}
		}


		public bool AuxiliaryVisible
		{
			get { return this.SelectedTypeTable == CheckSetupData.TypeTable.AuxiliaryResults; }
		}

		public bool AuxiliaryTensileStrainTypeVisible
		{
			// Computes the same condition as AuxiliaryReinforcementModelTypeVisible below, written
			// as a short-circuit instead of an if.
			get { return this.HasResults && IsAdvancedMode; }
		}

		public bool AuxiliaryReinforcementModelTypeVisible
		{
			get
			{
				if (this.HasResults)
					return IsAdvancedMode;

				return false;
			}
		}

		public bool AuxiliaryDeflectionVisible
		{
			get
			{
				// AuxiliarySettings is read only once HasResults is true; the other result-type
				// flags guard it the same way, and the && at AuxiliaryTensorConcreteVisible
				// short-circuits to the same effect.
				if (this.HasResults)
					return this.AuxiliarySettings.ResultType == AuxiliaryResultType.Deflection;

				return false;
			}
		}

		public bool DeformedMeshVisible
		{
			get
			{
				return IsAdvancedMode;
			}
		}

		public bool DeformationFiyVisible
		{
			get
			{
				return this.CanShowDeformationFiy;
			}
		}

		public bool AuxiliaryTensileStrainVisible
		{
			get
			{
				if (this.HasResults)
					return this.AuxiliarySettings.ResultType == AuxiliaryResultType.TensileStrain;

				return false;
			}
		}

		public bool AuxiliaryReinforcementRatioVisible
		{
			get
			{
				if (this.HasResults)
					return this.AuxiliarySettings.ResultType == AuxiliaryResultType.ReinforcementRatio;

				return false;
			}
		}

		public bool AuxiliaryTensorConcreteVisible
		{
			get
			{
				return this.HasResults && this.AuxiliarySettings.ResultType == AuxiliaryResultType.TensorConcrete;
			}
		}

		public bool AuxiliaryTensorConcreteEthVisible
		{
			get
			{
				// Unlike the result-type flags, these two check the mode first and only then the
				// results condition.
				if (IsAdvancedMode)
					return this.CanShowEthResults;

				return false;
			}
		}

		public bool AuxiliaryResultsEthVisible
		{
			get
			{
				if (IsAdvancedMode)
					return this.HasResults;

				return false;
			}
		}

		public bool AuxiliaryReinforcementModelVisible
		{
			get
			{
				if (this.HasResults)
					return this.AuxiliarySettings.ResultType == AuxiliaryResultType.ReinforcementModel;

				return false;
			}
		}

		public LoadOperationGroup LoadsGroup
		{
			get
			{
				// Created on first read and initialized with this editor before being cached, so
				// every later read returns the same initialized group.
				if (this.myLoadsGroup == null)
				{
					LoadOperationGroup group = new LoadOperationGroup();
					group.Initialize(this);
					this.myLoadsGroup = group;
				}
				return this.myLoadsGroup;
			}
		}

		public event Action OnChangedDRDItem
		{
			add
			{
				// Lock-free subscription: a snapshot of tk is combined with the handler, and
				// CompareExchange stores the result only if tk still equals the snapshot;
				// otherwise the loop retries with the value it just read, so concurrent
				// subscriptions do not overwrite one another.
				Action current = tk;
				Action previous;
				do
				{
					previous = current;
					Action combined = (Action)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref tk, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				// Same retry loop for removal; Delegate.Remove returns the list unchanged when the
				// handler is not in it, so removing an absent handler is harmless.
				Action current = tk;
				Action previous;
				do
				{
					previous = current;
					Action reduced = (Action)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref tk, reduced, previous);
				}
				while (current != previous);
			}
		}

		#region VMCONTROLLER

		/// <summary>
		/// Returns true when the collection holds no frame joints. Otherwise every frame joint with
		/// a non-empty error message has that message shown, the ints returned by ShowErrorMessage
		/// are collected, and the result is false only when id is among them.
		/// </summary>
		public bool FilterFJ(SyneLin.Common.IDiWrapperCollection list, int id)
		{
			IEnumerable<GeomWr> nodesAndMembers = list.OfType<GeomWr>();
			if (nodesAndMembers.Any(x => x.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateFrameJointCommandGuid))
			{
				List<int> errors = new List<int>();
				List<GeomWr> frameJoints = nodesAndMembers.Where(x => x.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateFrameJointCommandGuid).
					ToList();
				// Walks frameJoints with an explicit enumerator, one AddErrorMsg call per joint.
				var iterator = frameJoints.GetEnumerator();
				while (iterator.MoveNext())
				{
					string msg = (this.AddErrorMsg(SyneLin.DRDesign.DRDesignCmdTypes.CreateFrameJointCommandGuid, iterator.Current.Name, Resources.connectionSelectError));
					if (!string.IsNullOrEmpty(msg))
					{
						bool ret = true;
						errors.Add(ShowErrorMessage(msg, ref ret));
					}
				}
				return !errors.Contains(id);

			}
			return true;

		}

		public SyneLin.DRDesign.DRDType DetailType
		{
			get
			{
				// The order of the tests sets priority: a model holding both a frame-joint node
				// and a member node is reported as a joint, and Undefined is returned only when
				// none of the four command types appears.
				if (this.ModelVM.Geometry.Nodes.Any(c => c.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateFrameJointCommandGuid))
					return SyneLin.DRDesign.DRDType.DRDJoint;
				if (this.ModelVM.Geometry.Nodes.Any(c => c.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateMember1DCommandGuid))
					return SyneLin.DRDesign.DRDType.DRDMember;
				if (this.ModelVM.Geometry.Nodes.Any(c => c.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateDiaphragmCommandGuid))
					return SyneLin.DRDesign.DRDType.DRDDiaphragm;
				if (this.ModelVM.Geometry.Nodes.Any(c => c.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateWallCommandGuid))
					return SyneLin.DRDesign.DRDType.DRDWall;
				return SyneLin.DRDesign.DRDType.DRDUndefined;
			}
		}

		public SyneLin.WsLibCssService.CodeType CheckDesignCodeType
		{
			get { return this.ModelVM.CodeSetup.CodeType; }
		}

		#endregion

		#region PROPERTY

		private SyneLin.DRDesignPresenter.PaletteSettingData PaletteSettings
		{
			get { return paletteSetting; }
			set
			{
				paletteSetting = value;
				// The new setting is handed to the service before the editor drawing is rebuilt
				// from it.
				myService.PaletteSetting = paletteSetting; //set paletteSetting in DAL
				this.InitializeEditorDrawing(paletteSetting);
			}
		}

		#endregion

		#region METHOD

		private void Reinforcement_OnChangedActualId(SyneLin.Common.IDiWrapperCollection arg1, int arg2, int arg3)
		{
			// Only the third handler argument is used; it becomes the active reinforcement id
			// before the graphics tab is brought forward.
			this.AuxiliarySettings.ReinforcementId = arg3;
			if (myChildVM != null) //schow tab in GUI
				myChildVM[TaskIdent.TASK_GRAPHICS].View.Activate();
		}

		private void Loads_OnChangedActualId(SyneLin.Common.IDiWrapperCollection arg1, int arg2, int arg3)
		{
			// Stores the load id without switching tabs or redrawing.
			this.AuxiliarySettings.LoadsId = arg3;
		}

		private void InternalForces_OnChangedActualId(SyneLin.Common.IDiWrapperCollection arg1, int arg2, int arg3)
		{
			// Internal-force and load-impulse selections both bring the geometry tab forward; only
			// a load-impulse change also redraws results.
			this.AuxiliarySettings.InternalForcesId = arg3;
			if (myChildVM != null) //schow tab in GUI
				myChildVM[TaskIdent.TASK_GEOMETRY].View.Activate();
		}

		private void LoadImpulses_OnChangedActualId(SyneLin.Common.IDiWrapperCollection arg1, int arg2, int arg3)
		{
			this.AuxiliarySettings.LoadImpulseId = arg3;
			if (myChildVM != null) //schow tab in GUI
				myChildVM[TaskIdent.TASK_GEOMETRY].View.Activate();
			this.RedrawResults();
		}

		#endregion

		/// <summary>
		/// Hands out the controller's own dictionary, which can be null, as the checks in the
		/// handlers above show.
		/// </summary>
		public Dictionary<TaskIdent, IVMControllerChild> ChildTasks
		{
			get
			{
				return myChildVM;
			}
		}

		public IWsPipe WSPipe
		{
			get { return wsPipe; }
		}

		public DRDResultsProvider ToolTipProvider
		{
			get { return myToolTipProvider; }
		}

		public IList<SyneLin.DRDesign.Data.CombinationData> GetCombinationRules()
		{
			// The result is whatever the callback assigned; if the service does not call it before
			// returning, null is returned.
			List<SyneLin.DRDesign.Data.CombinationData> rules = null;
			myService.GetCombinationRules(delegate(List<SyneLin.DRDesign.Data.CombinationData> tmp)
			{
				rules = tmp;
			});
			return rules;
		}

		public void SetCombinationRules(CombinationsDataVM combinationsVM)
		{
			// First batch handles deletions only. An exception cancels this batch, and the method
			// still goes on to the update batch.
			this.ModelVM.Model.BeginChanges(new ChangesInfo(TaskIdent.TASK_GEOMETRY, ""));
			try
			{
				// newIds is a deferred query over combinationsVM, enumerated again for each
				// Contains test below.
				IEnumerable<int> newIds = combinationsVM.Select(c => c.Id);
				// Only cases created by the combination command are candidates for deletion, so
				// ordinary load cases are never removed here. The ids are collected before the loop
				// below deletes any case.
				IEnumerable<int> deletedIds = this.ModelVM.Library.CalcCases
					.Where(c => c.CommandGuid == SyneLin.DRDesign.DRDesignCmdTypes.CreateCombinationCommandGuid)
					.Select(d => d.Id)
					.Where(id => !newIds.Contains(id))
					.ToList();
				foreach (int delete in deletedIds)
				{
					CalcCaseDataWr wr = this.ModelVM.Library.CalcCases.FirstOrDefault(c => c.Id == delete);
					this.ModelVM.DeleteCalcCase(wr);
				}
				this.ModelVM.Model.EndChanges(false, null);
			}
			catch (Exception)
			{
				this.ModelVM.Model.CancelChanges(null);
			}
			this.ModelVM.Model.BeginChanges(new ChangesInfo(TaskIdent.TASK_GEOMETRY, ""));
			try
			{
				foreach (CombinationRuleVM rule in combinationsVM)
				{
					int id = rule.Id;
					// Each rule triggers a fresh GetCombinationRules call; a rule whose id is not
					// found gets a new id and a new Combination-type record.
					SyneLin.DRDesign.Data.CombinationData data = this.GetCombinationRules().FirstOrDefault(c => c.Id == id);
					if (data == null)			//create the new instance
					{
						id = this.ModelVM.GetNewId(null, null);
						SyneLin.DRDesign.Data.CombinationData newData = new SyneLin.DRDesign.Data.CombinationData();
						newData.Id = id;
						newData.Name = rule.Name;
						newData.CalcCaseType = SyneLin.DRDesign.CalcCaseType.Combination;
						data = newData;
					}
					SyneLin.DRDesign.Data.CombinationRule CR = new SyneLin.DRDesign.Data.CombinationRule();
					// rule.Factors is indexed in step with the columns of
					// combinationsVM.Combinations. Zero factors are skipped, and every kept item
					// has Coefficient equal to the factor and Multiplier 1.0; factors 1.35, 0 and
					// 1.5 over three cases yield two items.
					for (int i = 0; i < combinationsVM.Combinations.Count; i++)
					{
						double factor = rule.Factors[i];
						if (!factor.IsZero())
						{
							CalcCaseDataVM libVM = combinationsVM.Combinations.GetCalcCaseVM(i);
							SyneLin.DRDesign.Data.CombinationItem item = new SyneLin.DRDesign.Data.CombinationItem();
							item.CalcCaseId = libVM.DataWr.Id;
							item.Coefficient = factor;
							item.Multiplier = 1.0;
							SyneLin.DRDesign.Data.CombinationItem combItem = item;
							CR.Add(combItem);
						}
					}
					// The rule is replaced as a whole, not merged with any earlier items of the
					// record.
					data.CombinationRule = CR;
					data.Name = rule.Name;
					data.Type = rule.Type;
					data.Description = rule.Description;
					CalcCaseDataWr libWr = this.ModelVM.Library.CalcCases.FirstOrDefault(c => c.Id == id);
					// The record is written back only when a library calc case with this id
					// exists.
					if (libWr != null)
					{
						libWr.Name = data.Name;
						this.SetCombiRule(data, libWr);
						this.ModelVM.Library.RefreshItem(libWr.Id);
						libWr.UpdateView();
					}
				}
				this.ModelVM.Model.EndChanges(false, null);
				// Runs only after the update batch has been committed; a cancelled batch skips it.
				this.RefreshCombinations();
			}
			catch (Exception)
			{
				this.ModelVM.Model.CancelChanges(null);
			}
		}

		/// <summary>
		/// set the combination rule
		/// </summary>
		/// <param name="data"></param>
		/// <param name="wr"></param>
		/// <returns>true if ok</returns>
		private bool SetCombiRule(SyneLin.DRDesign.Data.CombinationData data, CalcCaseDataWr wr)
		{
			bool isOK = false;/* result */
			// isOK becomes true only if the callback receives a non-null item, which is first
			// added to the wrapper and then used to refresh its library info.
			myService.SerializationDataOut(data, delegate(SyneLin.WsLib.LibItemData tmp)
			{
				if (tmp != null)
				{
					wr.AddLibrary(tmp);
					wr.UpdateLibraryInfo(tmp);
					isOK = true;
				}
			});
			return isOK;
		}

		/// <summary>
		/// creates child tasks
		/// </summary>
		/// <param name="childVM">list of child &lt;TaskIdent, TaskChild&gt;</param>
		protected override void CreateChilds(Dictionary<TaskIdent, IVMControllerChild> childVM)
		{
			// The tasks that stand beside the editor, each under its own task and under the other
			// names by which the editor's pieces read it.
			AddChild(childVM, new TaskGeometryVM(this), TaskIdent.mDRDGeometry, TaskIdent.Geometry, TaskIdent.TASK_GEOMETRY);
			AddChild(childVM, new TaskLoadsVM(this), TaskIdent.mDRDLoads, TaskIdent.Loads, TaskIdent.OBJ_LOADS);
			AddChild(childVM, new TaskCheckVM(this), TaskIdent.mDRDCheck, TaskIdent.Check, TaskIdent.CheckTask, TaskIdent.ResCheck, TaskIdent.Results, TaskIdent.OBJ_CHECK, TaskIdent.GeneralDrd, TaskIdent.Checking);
			AddChild(childVM, new TaskReportVM(this), TaskIdent.mDRDReport, TaskIdent.tidReport);
			AddChild(childVM, new TaskBillOfMaterialVM(this), TaskIdent.mDRDBOM);
		}

		/// <summary>
		/// Entries are set through the indexer, so a key listed twice overwrites the earlier entry
		/// instead of throwing, and every key listed for a child maps to the same instance.
		/// </summary>
		private static void AddChild(Dictionary<TaskIdent, IVMControllerChild> childVM, IVMControllerChild child, params TaskIdent[] tasks)
		{
			foreach (TaskIdent task in tasks)
				childVM[task] = child;
		}
	}
}
