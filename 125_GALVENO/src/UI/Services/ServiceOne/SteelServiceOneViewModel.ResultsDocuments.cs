/*
 * Connects the steel member check screen to its result service providers and builds its report
 * document. Each check toggle maps to a fixed command name: the getter asks the matching provider
 * for the state, and the setter changes the state, prepares the check and switches the main view
 * to that check family's detailed results. Choosing a ULS or SLS result class or a design option
 * prepares the check again for the last command and refreshes the views and the member selection.
 * GenerateDocument shows a progress window on a separate STA thread while the calling thread
 * builds a FlowDocument, chapter by chapter and member by member. It then shows the document in
 * the DocumentView of MainRegion.
 */
using CI.BasicTypes;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.HandlerBase;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Results;
using CI.ResultsServices;
using CI.SceneDrw2D;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Connection.Steel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel.ServiceOne.Controller;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.Services.Steel.ServiceOne.Plugin;
using GALVENO.Services.Steel.ServiceOne.Property;
using GALVENO.Services.Steel.ServiceOne.UserEvents;
using CI.Setup;
using CI.Setup.Steel;
using CI.Setup.Steel.ECEN;
using GALVENO.StructModel;
using GALVENO.StructModel.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Convention;
using GALVENO.StructModel.Nodes;
using GALVENO.StructModel.Nodes.EventType;
using GALVENO.StructModel.Structure;
using GALVENO.SWCCCheckData;
using GALVENO.UI.Common;
using GALVENO.UI.Common.MemberTypes;
using GALVENO.UI.Common.Selection;
using GALVENO.UI.ControllerInfo;
using GALVENO.UI.ControllerInfo.Units;
using GALVENO.UI.DynamicPresentation;
using GALVENO.UI.Services.BillOfMaterial;
using GALVENO.UI.Services.BillOfMaterial.Document;
using GALVENO.UI.Services.ConfigurationLibrary;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.ServiceOne.Properties;
using GALVENO.UI.Services.Steel.ServiceOne.Dialogs.DesignGroupCreator;
using GALVENO.UI.Services.Steel.ServiceOne.Dialogs.DesignOptionCreator;
using GALVENO.UI.Services.Steel.ServiceOne.Views;
using GALVENO.UI.StructModel;
using ExcelExport;
using PrideZa.BimApi;
using Prism.Regions;
using ServiceDocMan;
using SteelSetup;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Threading;
using Window = System.Windows.Window;
using CI.Presentation2D;
using GALVENO.UI.Controls;

namespace GALVENO.UI.Services.ServiceOne
{
	public partial class SteelServiceOneViewModel
	{
		#region ChechBoxes

		/// <summary>
		/// Every toggle below follows one pattern: the getter reads the state from the provider,
		/// and the setter ignores the assigned value and hands only the command name to SetChecked.
		/// It then switches the main view to the DetailedResults view of the same check family and
		/// raises PropertyChanged, so the binding reads the state back through the getter.
		/// </summary>
		public bool TwistIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.DeflectionCheck.Twist");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.DeflectionCheck.Twist");
				this.SwitchMainView("Steel1993-1-1.DeflectionCheck.DetailedResults");
				NotifyPropertyChanged("TwistIsChecked");
			}
		}

		public bool CombinedTwistNormalIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.DeflectionCheck.CombinedTwistNormal");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.DeflectionCheck.CombinedTwistNormal");
				this.SwitchMainView("Steel1993-1-1.DeflectionCheck.DetailedResults");
				NotifyPropertyChanged("CombinedTwistNormalIsChecked");
			}
		}
		 

		public bool CombinedTwistLateralIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.DeflectionCheck.CombinedTwistLateral");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.DeflectionCheck.CombinedTwistLateral");
				this.SwitchMainView("Steel1993-1-1.DeflectionCheck.DetailedResults");
				NotifyPropertyChanged("CombinedTwistLateralIsChecked");
			}
		}

		/// <summary>
		/// Strength toggles switch to the StrengthCheck detailed results, whichever strength item
		/// changed.
		/// </summary>
		public bool TensionResistanceIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.TensionResistance");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.TensionResistance");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("TensionResistanceIsChecked");
			}
		}

		public bool TorsionResistanceIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.TorsionResistance");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.TorsionResistance");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("TorsionResistanceIsChecked");
			}
		}

		public bool CompressionResistanceIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.CompressionResistance");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.CompressionResistance");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("CompressionResistanceIsChecked");
			}
		}

		public bool ShearResistanceNormalIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.ShearResistanceNormal");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.ShearResistanceNormal");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("ShearResistanceNormalIsChecked");
			}
		}

		public bool ShearResistanceLateralIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.ShearResistanceLateral");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.ShearResistanceLateral");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("ShearResistanceLateralIsChecked");
			}
		}

		public bool MomentResistanceNormalIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.MomentResistanceNormal");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.MomentResistanceNormal");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("MomentResistanceNormalIsChecked");
			}
		}

		public bool MomentResistanceLateralIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.MomentResistanceLateral");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.MomentResistanceLateral");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("MomentResistanceLateralIsChecked");
			}
		}

		public bool InteractionCheckIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StrengthCheck.InteractionCheck");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StrengthCheck.InteractionCheck");
				this.SwitchMainView("Steel1993-1-1.StrengthCheck.DetailedResults");
				NotifyPropertyChanged("InteractionCheckIsChecked");
			}
		}

		/// <summary>
		/// Stability toggles share the StabilityCheck detailed results view, in the same way as the
		/// strength group.
		/// </summary>
		public bool FlexuralBucklingIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StabilityCheck.FlexuralBuckling");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StabilityCheck.FlexuralBuckling");
				this.SwitchMainView("Steel1993-1-1.StabilityCheck.DetailedResults");
				NotifyPropertyChanged("FlexuralBucklingIsChecked");
			}
		}

		public bool TorsionaFlexuralBucklingIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StabilityCheck.TorsionaFlexuralBuckling");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StabilityCheck.TorsionaFlexuralBuckling");
				this.SwitchMainView("Steel1993-1-1.StabilityCheck.DetailedResults");
				NotifyPropertyChanged("TorsionaFlexuralBucklingIsChecked");
			}
		}

		public bool LateralTorsionalBucklingIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StabilityCheck.LateralTorsionalBuckling");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StabilityCheck.LateralTorsionalBuckling");
				this.SwitchMainView("Steel1993-1-1.StabilityCheck.DetailedResults");
				NotifyPropertyChanged("LateralTorsionalBucklingIsChecked");
			}
		}

		public bool CombinedAxialMomentBucklingIsChecked
		{
			get
			{
				return this.IsChecked("Steel1993-1-1.StabilityCheck.CombinedAxialMomentBuckling");
			}
			set
			{
				this.SetChecked("Steel1993-1-1.StabilityCheck.CombinedAxialMomentBuckling");
				this.SwitchMainView("Steel1993-1-1.StabilityCheck.DetailedResults");
				NotifyPropertyChanged("CombinedAxialMomentBucklingIsChecked");
			}
		}

		/// <summary>
		/// Always goes through serviceProviderResults, not through the provider resolved from the
		/// name as UpdateResultsSettings does.
		/// </summary>
		private void UpdateValue(string name)
		{
			serviceProviderResults.UpdateResultsSettings(steelCheckProject.StructModel, name);
		}

		#endregion
		#region Commands

		/// <summary>
		/// Builds new results settings and initializes the provider on every call. A binding read
		/// therefore costs a full InitData plus SetSelection before the state query.
		/// </summary>
		private bool IsChecked(object obj)
		{
			string cmdName = obj.ToString();
			// The selection handed to the provider is always an empty list here.
			List<IModelItem> selection = new List<IModelItem>();
			ServiceProviderBase sp = GetServiceAccToName(cmdName);

			ResultsServiceSettings resSer = new ResultsServiceSettings
			{
				StructuralModel = StructModel,
				CheckResultStorage = steelCheckProject.CheckResults,
				ServiceInputParam = steelCheckProject.ServiceInputParam,
				SystemLengthProvider = systemLengthProvider
			};
			// InitData must come before SetSelection and IsChecked, because it supplies the model,
			// the stored check results and the input parameters that the query works on.
			sp.InitData(ResultsSettingsGlobal, cmdName, resSer);
			sp.SetSelection(resultClassProvider, selection);
			return sp.IsChecked(steelCheckProject.StructModel, cmdName);
		}

		/// <summary>
		/// Changes the state through the provider, then prepares a check with the selection key
		/// "ActualMember" and no explicit member list. The provider is ready for the current member
		/// before the setter switches views.
		/// </summary>
		private void SetChecked(object obj)
		{
			string cmdName = obj.ToString();
			ServiceProviderBase sp = GetServiceAccToName(cmdName);

			sp.SetChecked(steelCheckProject.StructModel, obj.ToString());
			this.PrepareServisDocManStartCheck(cmdName, sp, "ActualMember", null);
		}

		private void UpdateResultsSettings(object obj)
		{
			string cmdName = obj.ToString();

			// The split keeps only non-empty parts, so a name such as "." or an empty string gives
			// 0 parts and is skipped. "Steel1993-1-1.StrengthCheck" gives 2 parts and is
			// forwarded.
			if (cmdName.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries).Count() > 0)
			{
				ServiceProviderBase sp = GetServiceAccToName(cmdName);
				sp.UpdateResultsSettings(steelCheckProject.StructModel, cmdName);
			}
		}

		/// <summary>
		/// The command is disabled exactly while CommandsLock is set.
		/// </summary>
		private bool CanUpdateResultsSettings(object arg)
		{
			if (CommandsLock)
				return false;
			return true;
		}
		#endregion
		#region Check Classes

		/// <summary>
		/// The ULS result class lives in resultClassProvider, not in a field. The setter stores it
		/// first, prepares the check for lastCommand when a provider exists, and clears all
		/// results. Only after that does it rebuild the data, main and info regions for
		/// lastCommand.
		/// </summary>
		public IResultClass ActualResultClassULS
		{
			get
			{
				return resultClassProvider.GetResultsClass(TypeResultsClass.ULS);
			}
			set
			{
				var resultClassUls = value;
				resultClassProvider.SetResultsClass(resultClassUls, TypeResultsClass.ULS);
				// lastCommand may not resolve to a provider. In that case preparation is skipped,
				// but the results are still cleared and the views switched.
				var sp = this.GetServiceAccToName(lastCommand);
				if (sp != null)
					this.PrepareServisDocManStartCheck(lastCommand, sp, "ActualMember", null);
				RemoveAllResultsData();
				SwitchDataRegion(lastCommand);
				SwitchMainView(lastCommand);
				SwitchInfoView(lastCommand);
				NotifyPropertyChanged("ListResultsClass");
				NotifyPropertyChanged("ActualResultClassULS");
			}
		}

		/// <summary>
		/// The field is written first because SetActualMemberForGroup reads it. In group mode the
		/// current member is always chosen again. Otherwise it is chosen only when no member is
		/// selected yet.
		/// </summary>
		public IDesignOptionSteelData ActualDesignOptionSteelSWCCData
		{
			get
			{
				return actualDesignOptionSteelSWCCData;
			}
			set
			{
				actualDesignOptionSteelSWCCData = value;
				var sp = this.GetServiceAccToName(lastCommand);
				if (sp != null)
				{
					this.PrepareServisDocManStartCheck(lastCommand, sp, "ActualMember", null);
					this.UpdateListOfBeamAfterCheck("ActualMember", null);
				}
				if (TypeLocationNavigator == ValueSelectionCheckType.CheckMembersGroups)
					SetActualMemberForGroup();
				else
				{
					if (ActualCheckMember == null)
					{
						SetActualMemberForGroup();
					}
				}
				NotifyPropertyChanged("ActualDesignOptionSteelSWCCData");
				// Outside group mode the navigator is switched to group mode instead of notifying
				// the group list.
				if (TypeLocationNavigator == ValueSelectionCheckType.CheckMembersGroups)
					NotifyPropertyChanged("ActualMembersGroupsInProjectList");
				else
					TypeLocationNavigator = ValueSelectionCheckType.CheckMembersGroups;
			}
		}

		/// <summary>
		/// Among the members assigned to the current design option, picks the view model with the
		/// highest CheckValue that already has results. Design members are expanded into their own
		/// members. For example, A at 0.8, B at 1.2 and C without results gives B. If none has
		/// results, it falls back to the first item.
		/// </summary>
		private void SetActualMemberForGroup()
		{
			if (actualDesignOptionSteelSWCCData != null)
			{
				// With no design option, or with no members assigned to it, the current member is
				// left unchanged.
				IList<IModelItem> listItems = this.StructModel.ContainerStorage.GetMembersForDesignOptionSteelData(actualDesignOptionSteelSWCCData.Id);
				if (listItems.Count > 0)
				{
					var count = MembersInProjectList.Count;

					IMember1DViewModel finalmember = null;
					for (int i = 0; i < listItems.Count; i++)
					{
						IMember1DViewModel tmpmember = null;
						IList<IModelItem> members = null;
						if (listItems[i] is IDesignMember)
							members = (listItems[i] as IDesignMember).Members;
						else
						{
							members = new List<IModelItem>();
							members.Add(listItems[i]);
						}
						// Finds the first view model whose beam id equals the id of any member of
						// this item.
						for (int k = 0; k < count; k++)
						{
							tmpmember = MembersInProjectList[k];
							bool ex = false;
							foreach (var design in members)
							{
								if (tmpmember.BeamCheck.Beam.Id == design.Id)
								{
									ex = true;
									break;
								}
							}
							if (ex)
								break;
							// Reset so that finishing the loop without a match leaves null, not
							// the last view model in the list.
							tmpmember = null;
						}

						if (tmpmember != null && tmpmember.BeamCheck.Results != null)
						{
							if (finalmember == null)
								finalmember = tmpmember;
							else
							{
								// Only a strictly larger CheckValue replaces the current choice,
								// so on a tie the earlier item wins.
								if (finalmember.BeamCheck.Results.CheckValue < tmpmember.BeamCheck.Results.CheckValue)
									finalmember = tmpmember;
							}
						}

					}
					if (finalmember != null)
						ActualCheckMember = finalmember;
					else
					{
						{
							// Fallback when no matching member has results. It uses only the first
							// assigned item, or the first member of that item if it is a design
							// member. An empty design member selects nothing.
							IMember1DViewModel tmpmember1 = null;
							for (int i = 0; i < count; i++)
							{
								tmpmember1 = MembersInProjectList[i];
								IModelItem design = listItems[0];
								if (design is IDesignMember)
									design = (design as IDesignMember).Members.FirstOrDefault();
								if (design != null && tmpmember1.BeamCheck.Beam.Id == design.Id)
								{
									ActualCheckMember = tmpmember1;
									break;
								}

							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null while the model has no container storage, so bindings get no list instead
		/// of an exception.
		/// </summary>
		public CI.DataModel.IContainer ListActualDesignOptionSteelSWCCData
		{
			get
			{
				if (steelCheckProject.StructModel.ContainerStorage == null)
				{
					return null;
				}
				return steelCheckProject.StructModel.ContainerStorage.GetContainer(typeof(IDesignOptionSteelData));
			}
		}

		/// <summary>
		/// Mirrors ActualResultClassULS for the SLS slot: store, prepare for lastCommand, clear
		/// results, then switch the three regions.
		/// </summary>
		public IResultClass ActualResultClassSLS
		{
			get
			{
				return resultClassProvider.GetResultsClass(TypeResultsClass.SLS);
			}
			set
			{
				var resultClassSls = value;
				resultClassProvider.SetResultsClass(resultClassSls, TypeResultsClass.SLS);
				var sp = this.GetServiceAccToName(lastCommand);
				if (sp != null)
					this.PrepareServisDocManStartCheck(lastCommand, sp, "ActualMember", null);
				RemoveAllResultsData();
				SwitchDataRegion(lastCommand);
				SwitchMainView(lastCommand);
				SwitchInfoView(lastCommand);
				NotifyPropertyChanged("ActualResultClassSLS");
				NotifyPropertyChanged("ListResultsClass");
			}
		}

		public CI.DataModel.IContainer ListResultsClass
		{
			get
			{
				if (steelCheckProject.StructModel.ContainerStorage == null)
				{
					return null;
				}
				return steelCheckProject.StructModel.ContainerStorage.GetContainer(typeof(IResultClass));
			}
		}

		/// <summary>
		/// Looks only at the last element of the container, not at the event's new items. It fills
		/// a ULS or SLS slot only while that slot is empty. Unlike the property setters, it
		/// prepares no check and switches no view.
		/// </summary>
		private void ResultClassCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var resultClass = (sender as IContainer<IResultClass>).LastOrDefault();
			if (resultClass != null)
			{
				if (ActualResultClassULS == null && resultClass.TypeResultClass == TypeResultsClass.ULS)
				{
					var resultClassUls = resultClass;
					resultClassProvider.SetResultsClass(resultClassUls, TypeResultsClass.ULS);
					NotifyPropertyChanged("ListResultsClass");
					NotifyPropertyChanged("ActualResultClassULS");
				}

				if (ActualResultClassSLS == null && resultClass.TypeResultClass == TypeResultsClass.SLS)
				{
					var resultClassSls = resultClass;
					resultClassProvider.SetResultsClass(resultClassSls, TypeResultsClass.SLS);
					NotifyPropertyChanged("ListResultsClass");
					NotifyPropertyChanged("ActualResultClassSLS");
				}
			}

		}
		#endregion
		#region Presentation

		#region IActivePresenterController implementation

		/// <summary>
		/// Snapping is always off for this presenter controller.
		/// </summary>
		public SnapFilter SnapFilters
		{
			get
			{
				return SnapFilter.None;
			}
		}

		public ISelectionController SelController
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// Returns null when there is no presentation manager, no view settings, or view mode NONE.
		/// Otherwise it returns the presenter for the current view mode.
		/// </summary>
		public IModelPresenter GetActivePresenter()
		{
			if (presentationManager == null)
			{
				return null;
			}
			ViewSettings viewSett = steelCheckProject.ViewSettings;
			if (viewSett == null)
			{
				return null;
			}
			if (viewSett.ViewMode == ViewMode.NONE)
			{
				return null;
			}
			return presentationManager.GetPresenter(viewSett.ViewMode);
		}
		#endregion

		#region private Method
		/// <summary>
		/// First maps each member id to the design member that contains it. When a member belongs
		/// to several groups, the first group found keeps it. Then it creates one view model per
		/// member.
		/// </summary>
		private List<IMember1DViewModel> CreateVMforMembers1D(SteelServiceOneModel project)
		{
			IDictionary<int, IDesignMember> storeMembers = new Dictionary<int, IDesignMember>();

			foreach (IDesignMember group in StructModel.ContainerStorage.GetContainer<IDesignMember>())
			{
				foreach (IMember1D member in group.Members)
				{
					if (!storeMembers.ContainsKey(member.Id))
					{
						storeMembers.Add(member.Id, group);
					}
				}

			}

			// Without a stored selection list, every IMember1D in the model gets a view model.
			// Otherwise only the non-null members of the selection list do.
			List<IMember1DViewModel> listResult = new List<IMember1DViewModel>();
			if (project.Member1DSelectionList == null)
			{

				foreach (IMember1D item in structModel.ContainerStorage.GetContainer<IMember1D>())
				{
					ISelectedBeamCheck sbc = new SelectedBeamCheck();
					sbc.Beam = item;
					IDesignMember dm;
					// A member in no group leaves dm null, and the view model is built without a
					// design member.
					storeMembers.TryGetValue(item.Id, out dm);
					// Each view model receives the list that is still being filled, so all of them
					// end up sharing the complete list.
					listResult.Add(new GALVENO.ServiceOnePresentation.Member1DViewModel(project.ServiceInputParam, dm, sbc, listResult));
				}
			}
			else
			{
				foreach (var item in project.Member1DSelectionList)
				{
					if (item != null)
					{
						ISelectedBeamCheck sbc = new SelectedBeamCheck();
						sbc.Beam = item;
						IDesignMember dm;
						storeMembers.TryGetValue(item.Id, out dm);
						listResult.Add(new GALVENO.ServiceOnePresentation.Member1DViewModel(project.ServiceInputParam, dm, sbc, listResult));
					}
				}
			}

			return listResult;
		}

		/// <summary>
		/// Builds the bill of material for the given selection and appends it to the document as
		/// one block. The block's DataContext is set after the block is added.
		/// </summary>
		private void AddBOMDocument(BlockCollection document, IEnumerable<IModelItem> selection)
		{
			BillOfMaterial.BillOfMaterial billOfMaterial =new BillOfMaterial.BillOfMaterial(StructModel, selection);
			BillOfMaterialVM billOfMaterialVM = new BillOfMaterialVM(billOfMaterial.DesignMembersBOMSteelCss, billOfMaterial.DesignMembersBOMConcrete, billOfMaterial.DesignGroupsBOMConcreteForSummary, billOfMaterial.DesignMembersBOM2D);
			BillOfMaterialBlock bammb = new BillOfMaterialBlock();
			document.Add(bammb);
			bammb.DataContext = billOfMaterialVM;
		}

		/// <summary>
		/// Shows a document containing only the bill of material, built with a null selection, in
		/// the DocumentView of MainRegion.
		/// </summary>
		private void ShowBOMDocument()
		{
			var doc = new FlowDocument();

			this.AddBOMDocument(doc.Blocks, null);

			var viewDocument = regionManager.Regions["MainRegion"].GetView("DocumentView");
			regionManager.Regions["MainRegion"].Activate(viewDocument);
			(viewDocument as CheckDocumentViewer).Document = doc;
		}

		/// <summary>
		/// Builds the complete check report for the given report type and shows it in the
		/// DocumentView.
		/// </summary>
		private void GenerateDocument(string typeOfDocument)
		{
			// The progress window runs its own dispatcher loop on a separate thread, because the
			// calling thread stays busy building the document until the finally block ends that
			// thread.
			Thread newWindowThread = new Thread(new ThreadStart(() =>
			{
				ProgressWindowSimple cp = new ProgressWindowSimple(Resources.PleaseWait, Resources.GenReportMessage);
				cp.Show();
				Dispatcher.Run();
			}));
			// WPF windows need an STA thread.
			newWindowThread.SetApartmentState(ApartmentState.STA);
			// A background thread does not keep the process alive if the finally block never runs.
			newWindowThread.IsBackground = true;
			newWindowThread.Start();
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();

				var doc = new FlowDocument();
				string selection = string.Empty;
				ValueSelectionCheckType typeResult = ValueSelectionCheckType.CheckMembers;
				bool allMember = true;
				IList<IModelItem> listDesignOptionOld = null;
				// GetItemsGroup fills the report scope through the ref parameters. Without
				// changes, the defaults are member mode, all members, and no design option list.
				var listgroupmem = this.GetItemsGroup(typeOfDocument, ref typeResult, ref allMember, ref listDesignOptionOld);
				// Only a partial selection takes the extreme mode from the document settings: the
				// member setting in member mode, the group setting in group mode. With all members
				// selected, the current resultsSettingsGlobal.Extreme stays.
				if (allMember == false)
				{
					if (typeResult == ValueSelectionCheckType.CheckMembers)
					{
						this.resultsSettingsGlobal.Extreme = documentSettings.TypeExtremeProtocolMember;
					}
					if (typeResult == ValueSelectionCheckType.CheckMembersGroups)
					{
						this.resultsSettingsGlobal.Extreme = documentSettings.TypeExtremeProtocolGroup;
					}
				}

				string steelCheckTitle = Resources.SteelCheckTitle;
				Paragraph title = CreateSectionHeader(steelCheckTitle);
				doc.Blocks.Add(title);

				// The fixed introductory chapters come first, in this order, before any per-item
				// result chapters.
				this.AddProjectData(doc.Blocks);
				this.AddBeamList(doc.Blocks, typeResult, listDesignOptionOld);
				this.AddDesignGroupList(doc.Blocks, typeResult, allMember, listgroupmem);
				this.AddCombiList(doc.Blocks);
				this.AddMaterial(doc.Blocks);
				this.AddCSSList(doc.Blocks, typeResult, allMember, listgroupmem);
				this.AddSteelSetupBlock(doc.Blocks);

				// The steel setup is looked up under key 1. If there is no such entry, setup stays
				// null and is passed on as null.
				ISteelSetupECEN setup;
				(this.Project.StructModel.ContainerStorage.GetContainer<ISteelSetupECEN>()).GetElements().TryGetValue(1, out setup);

				foreach (var item in listgroupmem)
				{
					// In group mode, groups without a steel design option attribute get no
					// chapter. In member mode every item is processed.
					if (typeResult != ValueSelectionCheckType.CheckMembersGroups
						|| (item as IMemberAttributes).GetAttribute<IDesignOptionSteelData>() != null)
					{
						ChapterBlock titleInDoc = new ChapterBlock();
						BlockCollection resultsDocument = null;
						IList<IModelItem> checkValues = GetSelectedItems(typeOfDocument, typeResult, item, resultsSettingsGlobal.Extreme);

						IList<IExtremeItem> checkValuesExtrem = null;
						// Extremes are always collected under the overall check for the selected
						// members, even when they are not used afterwards.
						GetCheckExtremesMembers("Steel1993-1-1.OverallCheck", checkValues, selection, out checkValuesExtrem);
						IList<IModelItem> finalCheckValues = null;
						finalCheckValues = checkValues;
						// For these two extreme modes, the report covers the members found by the
						// extreme search instead of the selected members.
						if (resultsSettingsGlobal.Extreme == ResultsExtreme.TheMostFailingLoadCases || resultsSettingsGlobal.Extreme == ResultsExtreme.LoadCombinations)
						{
							finalCheckValues = new List<IModelItem>();
							foreach (IExtremeItem extremeItem in checkValuesExtrem)
							{
								finalCheckValues.Add(extremeItem.ModelItem);
							}

						}

						// An item whose final member list is empty adds no chapter and does not
						// refresh the beam list.
						if (finalCheckValues.Count >= 1)
						{
							if (typeResult == ValueSelectionCheckType.CheckMembersGroups)
							{
								titleInDoc.ChapterDescription = Resources.Group + " " + item.Name;
								resultsDocument = titleInDoc.Blocks;
							}
							else
							{
								// Here the title depends on the TypeExtremeProtocolGroup property,
								// not on the current extreme setting. The foreach with break takes
								// the first final member's name.
								if (TypeExtremeProtocolGroup == ResultsExtreme.LoadCombinations || TypeExtremeProtocolGroup == ResultsExtreme.TheMostFailingLoadCases)
								{
									foreach (var firstMember in finalCheckValues)
									{
										titleInDoc.ChapterDescription = Resources.Member + " " + firstMember.Name;
										break;
									}
								}
								else
									titleInDoc.ChapterDescription = Resources.Member + " " + item.Name;

								resultsDocument = titleInDoc.Blocks;
							}

							// Each member gets its own subsection under the group chapter only in
							// group mode with per-member extremes. In every other case all members
							// write straight into the item's chapter. The new section is then
							// discarded.
							foreach (IModelItem member in finalCheckValues)
							{
								ChapterBlock section = new ChapterBlock();
								BlockCollection docCheck = null;
								docCheck = section.Blocks;

								if (typeResult == ValueSelectionCheckType.CheckMembersGroups)
								{
									if (resultsSettingsGlobal.Extreme == ResultsExtreme.TheMostFailingLoadCasesPerMember)
									{
										docCheck = section.Blocks;
										section.ChapterDescription = Resources.Member + " " + member.Name;
										titleInDoc.Blocks.Add(section);
									}
									else
									{
										docCheck = resultsDocument;
									}
								}
								else
								{
									docCheck = resultsDocument;
								}

								// Each check runs on a one-element list, so every document part
								// describes only this member.
								IList<IModelItem> memberList = new List<IModelItem>();
								memberList.Add(member);
								if (this.documentSettings.OverallCheckEx)
									this.GenerateCheckDocument("Steel1993-1-1.OverallCheck.SummaryResults", docCheck, selection, memberList);

								this.AddCssPicture(docCheck, item, member as IMember1D);
								this.AddDesignOptionsBlock(docCheck, item);
								this.AddInternalForces(docCheck, typeOfDocument, selection, memberList);
								this.AddDeformation(docCheck, typeOfDocument, selection, memberList);
								this.AddLTBRestrainsPicture(docCheck, member as IMember1D);
								this.AddPictureBucklingLengths(docCheck, serviceProviderResults, member as IMember1D);
								// Both flags start false and are set through ref. The stability
								// and deflection chapters appear only when the flag is set and the
								// matching document setting is enabled.
								bool bucklingCheck = false;
								bool deflectionCheck = false;
								this.ExStabilityDeflectionCheck(setup, memberList, ref bucklingCheck, ref deflectionCheck);
								// The "All" variants produce the same chapters as their base
								// report types. Any other report type adds only the shared parts
								// written above.
								switch (typeOfDocument)
								{
									case "SummaryReport":
									case "SummaryReportAll":
										{
											if (documentSettings.StrengthCheckEx)
												this.GenerateCheckDocument("Steel1993-1-1.StrengthCheck.SummaryResults", docCheck, selection, memberList);

											if (documentSettings.StabilityCheckEx && bucklingCheck)
												this.GenerateCheckDocument("Steel1993-1-1.StabilityCheck.SummaryResults", docCheck, selection, memberList);

											if (documentSettings.DeflectionCheckEx && deflectionCheck)
												this.GenerateCheckDocument("Steel1993-1-1.DeflectionCheck.SummaryResults", docCheck, selection, memberList);
											break;
										}
									case "DetailedReport":
									case "DetailedReportAll":
										{
											if (documentSettings.StrengthCheckEx)
											{
												this.GenerateCheckDocument("Steel1993-1-1.StrengthCheck.DetailedResults", docCheck, selection, memberList);
												// Each detailed chapter is followed by the result
												// pictures from serviceProviderCheck.
												this.AddPictureResults(docCheck, serviceProviderCheck, true);
											}

											if (documentSettings.StabilityCheckEx && bucklingCheck)
											{
												this.GenerateCheckDocument("Steel1993-1-1.StabilityCheck.DetailedResults", docCheck, selection, memberList);
												this.AddPictureResults(docCheck, serviceProviderCheck, true);
											}

											if (documentSettings.DeflectionCheckEx && deflectionCheck)
											{
												this.GenerateCheckDocument("Steel1993-1-1.DeflectionCheck.DetailedResults", docCheck, selection, memberList);
												this.AddPictureResults(docCheck, serviceProviderCheck, true);
											}
											break;
										}
								}
							}
							// Refreshes the member list with the selected items, not with the
							// extreme-filtered list.
							this.UpdateListOfBeamAfterCheck(selection, checkValues);
							doc.Blocks.Add(titleInDoc);
						}
					}
				}
				// The bill of material chapter is added only for the four report types and when it
				// is enabled, limited to the design option list from GetItemsGroup.
				if (typeOfDocument == "DetailedReport" || typeOfDocument == "SummaryReport" || typeOfDocument == "SummaryReportAll" || typeOfDocument == "DetailedReportAll")
				{
					if (this.documentSettings.EnableBOMDocumentChapter)
						this.AddBOMDocument(doc.Blocks, listDesignOptionOld);
				}

				// Cross section and design group view models recalculate their values from the
				// member list after the checks above have run.
				if (listCSSInProjectViewModel != null)
				{
					foreach (CSSInProjectViewModel item in listCSSInProjectViewModel)
					{
						item.CalcValues(StructModel.ContainerStorage, membersInProjectList);
					}
				}

				if (designGroupInProjectList != null)
				{
					foreach (GALVENO.ServiceOnePresentation.DesignGroupViewModel item in designGroupInProjectList)
					{
						item.CalcValues(StructModel.ContainerStorage, membersInProjectList);
					}
				}

				var view = this.regionManager.Regions["MainRegion"].GetView("DocumentView");
				this.regionManager.Regions["MainRegion"].Activate(view);

				var ri = view as CheckDocumentViewer;
				IList<ProtocolChapter> lp = new List<ProtocolChapter>();
				// Numbering walks the finished block tree from 1 with an empty prefix, so it must
				// run after every chapter has been added.
				FlowDocumentHelpers.AddChapterNumbers(doc.Blocks, string.Empty , 1, ref lp);
				ri.Document = doc;


			}
			finally
			{
				// Runs even when generation throws, so the progress thread always ends.
				newWindowThread.Abort();
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
			}
		}
		/// <summary>
		/// The provider resolved by name only decides whether preparation runs. Preparation and
		/// reading the extremes both use the serviceProviderCheck field, and the extremes are read
		/// even when preparation was skipped.
		/// </summary>
		void GetCheckExtremesMembers(string typeOfDocument, IList<IModelItem> listmemb, string selection,
			out IList<IExtremeItem> listmembExtrem)
		{
			var sp = GetServiceAccToName(typeOfDocument);
			if (sp != null)
				this.PrepareServisDocManStartCheck(typeOfDocument, serviceProviderCheck, selection, listmemb);
			this.serviceProviderCheck.GetCheckExtremesMembers(out listmembExtrem);
		}
		#endregion
	}
}
