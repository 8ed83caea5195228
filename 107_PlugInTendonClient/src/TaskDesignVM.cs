/*
 * Binds the LTB point and line restraint lists and the steel member data of the member selected in
 * the owner's active model. It also provides the commands that add, delete and copy these items,
 * and the ribbon groups and data control that show them. Changes of member go through
 * OnActualMember1DChanged or InitializeVM, which swap in that member's lists between Unsubscribe
 * and Subscribe so the actual-item handlers follow the lists on show. The tab setter, those
 * handlers and the scene handlers keep Setup.ActualRestraintID and Setup.RestraintType pointing at
 * the restraint on show. After each edit the code raises property notifications, asks the owner to
 * refresh its commands and re-queries its own CanExecute predicates.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using Prism.Commands;
using Prism.Events;
using PlugIn.TendonClient.Design;
using PlugIn.TendonClient.Design.VM;
using PlugIn.TendonClient.Design.View;
using PlugIn.TendonClient.Design.View.Ribbon;
using PlugIn.TendonService;
using PlugIn.TendonService.Design;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;

namespace PlugIn.TendonClient
{
	public partial class TaskDesignVM : VMControllerChild<TendonEditorVM, Design.DesignSetupDataWr, IDalSteelEditor>
	{
		/// <summary>
		/// Backing value for SelectedTabIndex: 0 shows point restraints, 1 line restraints and 2
		/// member data, matching the dispatch in OnAction.
		/// </summary>
		private int selectedTabIndex;

		/// <summary>
		/// The data control last returned by GetDataControl; InitializeVM and CleanVM rebind or
		/// detach its data contexts through this reference.
		/// </summary>
		private Design.View.DesignDataControl dControl;

		/// <summary>
		/// -1 means no member has been shown yet; OnActualMember1DChanged rebinds only when the id
		/// differs and captures previous lists only when this is not -1.
		/// </summary>
		private int lastMemberID = -1;

		public TaskDesignVM(TendonEditorVM owner)
			: base(owner)
		{
			// The point and line creation commands have no CanExecute predicate, so they stay
			// enabled; the other six are re-queried in UpdateCommandsStatus.
			NewLTBPointCommand = new DelegateCommand(NewLTBPoint);
			NewLTBLineCommand = new DelegateCommand(NewLTBLine);
			CopyLTBGroupCommand = new DelegateCommand(CopyLTBGroup, CanCopyLTBStructure);
			CopyLTBStructureCommand = new DelegateCommand(CopyLTBStructure, CanCopyLTBStructure);
			NewMemberDataCommand = new DelegateCommand(NewMemberData, CanNewMemberData);
			DeleteMemberDataCommand = new DelegateCommand(DeleteMemberData, CanDeleteMemberData);
			// Both member-data copy commands reuse CanDeleteMemberData, so they are enabled only
			// when the selected member already has actual member data to copy.
			CopyMemberDataGroupCommand = new DelegateCommand(CopyMemberDataGroup, CanDeleteMemberData);
			CopyMemberDataStructureCommand = new DelegateCommand(CopyMemberDataStructure, CanDeleteMemberData);
		}

		/// <summary>
		/// Null while no member's lists are bound; otherwise the list's actual item, which the view
		/// binds to.
		/// </summary>
		public Design.VM.LTBRestraintPGVM ActualLTBPointRestraint
		{
			get
			{
				if (LTBPointRestraints == null)
				{
					return null;
				}
				return LTBPointRestraints.ActualItemS;
			}
		}

		public Design.VM.LTBRestraintPGVM ActualLTBLineRestraint
		{
			get
			{
				if (LTBLineRestraints == null)
				{
					return null;
				}
				return LTBLineRestraints.ActualItemS;
			}
		}

		public Design.VM.SteelMemberDataVM ActualSteelMemberData
		{
			get
			{
				if (SteelMemberData == null)
				{
					return null;
				}
				return SteelMemberData.ActualItemS;
			}
		}

		public Orientation HorizontalVerticalPanel
		{
			get
			{
				// Vertical only when the current language setting equals the compared value; every
				// other setting gives a horizontal layout.
				if (LanguageSettings.CurrentLanguage.Equals("LightGray"))
				{
					return Orientation.Vertical;
				}
				return Orientation.Horizontal;
			}
		}

		protected override Design.DesignSetupDataWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
		{
			// The setup is built and its VM types are registered against DesignSetupDataRoot. It
			// is then registered with the UR service before the change handler is attached, so
			// later changes reach Setup_OnChanged.
			Design.DesignSetupDataWr designSetupDataWr = Design.DesignSetupDataWr.Create();
			SetupControlsVM.SetupVMTypes(designSetupDataWr, typeof(Design.DesignSetupDataRoot));
			urService.RegisterClient(designSetupDataWr);
			designSetupDataWr.UrOnChanged += Setup_OnChanged;
			return designSetupDataWr;
		}

		public DiViewModelList<Design.VM.LTBRestraintPGVM> LTBPointRestraints { get; set; }

		public DiViewModelList<Design.VM.LTBRestraintPGVM> LTBLineRestraints { get; set; }

		public DiViewModelList<Design.VM.SteelMemberDataVM> SteelMemberData { get; set; }

		public int SelectedTabIndex
		{
			get
			{
				return selectedTabIndex;
			}
			set
			{
				// The index is stored and announced first; only tabs 0 and 1 then retarget Setup,
				// and any other index, such as the member data tab 2, changes nothing else.
				selectedTabIndex = value;
				OnPropertyChanged("SelectedTabIndex");
				if (selectedTabIndex == 0)
				{
					// Without a bound list Setup.ActualRestraintID keeps its previous value, but
					// RestraintType still switches.
					if (LTBPointRestraints != null)
					{
						Setup.ActualRestraintID = LTBPointRestraints.ActualItemID;
					}
					Setup.RestraintType = RestraintType.PointRestraint;
					OnPropertyChanged("ActualLTBPointRestraint");
					OnPropertyChanged("ShowButtonsForStructure");
					myOwner.SetCommandsStatus();
				}
				else if (selectedTabIndex == 1)
				{
					if (LTBLineRestraints != null)
					{
						Setup.ActualRestraintID = LTBLineRestraints.ActualItemID;
					}
					Setup.RestraintType = RestraintType.LineRestraint;
					OnPropertyChanged("ActualLTBLineRestraint");
					OnPropertyChanged("ShowButtonsForStructure");
					myOwner.SetCommandsStatus();
				}
			}
		}

		public bool ShowButtonsForStructure
		{
			get
			{
				// Returns false for the compared language setting and true otherwise; the tab
				// setter re-notifies it on each switch to tab 0 or 1.
				if (LanguageSettings.CurrentLanguage.Equals("LightGray") || LanguageSettings.CurrentLanguage.Equals("LightGray") || LanguageSettings.CurrentLanguage.Equals("LightGray"))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Resolved from the owner's container on every access, not cached.
		/// </summary>
		private IWrDataRecorder Recorder => myOwner.DesignController.UnityContainer.Resolve<IWrDataRecorder>();

		public DelegateCommand NewLTBPointCommand { get; private set; }

		public DelegateCommand NewLTBLineCommand { get; private set; }

		public DelegateCommand CopyLTBGroupCommand { get; private set; }

		public DelegateCommand CopyLTBStructureCommand { get; private set; }

		public DelegateCommand NewMemberDataCommand { get; private set; }

		public DelegateCommand DeleteMemberDataCommand { get; private set; }

		public DelegateCommand CopyMemberDataGroupCommand { get; private set; }

		public DelegateCommand CopyMemberDataStructureCommand { get; private set; }

		protected override void OnAction(string arg)
		{
			if (arg.Equals("GoPrestress"))
			{
				// Creates an item of the kind on the current tab: a point restraint for 0, a line
				// restraint for 1, and member data for 2 only when none exists yet. Other indexes
				// do nothing.
				switch (SelectedTabIndex)
				{
				case 0:
					NewLTBPoint();
					break;
				case 1:
					NewLTBLine();
					break;
				case 2:
					if (CanNewMemberData())
					{
						NewMemberData();
					}
					break;
				}
			}
			else if (arg.Equals("DeleteLTBRestraint"))
			{
				DeleteLTBRestraint();
			}
		}

		protected override bool CanAction(string arg)
		{
			// DeleteLTBRestraint is always allowed here; any other action string falls through to
			// the base rule.
			if (arg.Equals("DeleteLTBRestraint"))
			{
				return true;
			}
			return base.CanAction(arg);
		}

		internal void GoPrestress()
		{
			// Publishes, through the global action event, the same action string that OnAction
			// handles.
			UnityContainer.Resolve<IEventAggregator>().GetEvent<GlobalActionEvent>().Publish("GoPrestress");
		}

		public void DeleteLTBRestraint(object arg)
		{
			// A null argument does nothing; otherwise it is taken as LTBRestraintPGVM and its
			// Restraint goes to the design controller, after which both lists, both actual items
			// and all command states are refreshed.
			if (arg != null)
			{
				myOwner.DesignController.DeleteLTBRestraint((arg as Design.VM.LTBRestraintPGVM).Restraint);
				OnPropertyChanged("LTBPointRestraints");
				OnPropertyChanged("LTBLineRestraints");
				OnPropertyChanged("ActualLTBPointRestraint");
				OnPropertyChanged("ActualLTBLineRestraint");
				myOwner.SetCommandsStatus();
				UpdateCommandsStatus();
			}
		}

		private void NewLTBPoint()
		{
			// Adds to the member selected in the active model's design data; setting
			// SelectedTabIndex to 0 afterwards switches Setup to point restraints and copies the
			// list's actual item id into Setup.
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			myOwner.DesignController.AddLTBPointRestraint(num);
			SelectedTabIndex = 0;
			OnPropertyChanged("ActualLTBPointRestraint");
			myOwner.SetCommandsStatus();
			UpdateCommandsStatus();
		}

		private void NewLTBLine()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			myOwner.DesignController.AddLTBLineRestraint(num);
			// Setting the tab to 1 switches Setup to line restraints, as for points above.
			SelectedTabIndex = 1;
			OnPropertyChanged("ActualLTBLineRestraint");
			myOwner.SetCommandsStatus();
			UpdateCommandsStatus();
		}

		private void CopyLTBGroup()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			// The owner performs the copy and reports through the callback; only on success is
			// NeedRefresh cleared and the lists, actual items and owner commands refreshed, while
			// a failed copy leaves the view untouched.
			myOwner.CopyLTBRestraintAlongSelectedMember1D(num, delegate(bool sucess)
			{
				if (sucess)
				{
					NeedRefresh = false;
					OnPropertyChanged("LTBPointRestraints");
					OnPropertyChanged("LTBLineRestraints");
					OnPropertyChanged("ActualLTBPointRestraint");
					OnPropertyChanged("ActualLTBLineRestraint");
					OnPropertyChanged("ActualSteelMemberData");
					myOwner.SetCommandsStatus();
				}
			});
		}

		private void CopyLTBStructure()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			// Same flow as CopyLTBGroup, but the owner copies across the whole 3D frame model
			// rather than along the selected member.
			myOwner.CopyLTBRestraintAlongFrame3DModel(num, delegate(bool sucess)
			{
				if (sucess)
				{
					NeedRefresh = false;
					OnPropertyChanged("LTBPointRestraints");
					OnPropertyChanged("LTBLineRestraints");
					OnPropertyChanged("ActualLTBPointRestraint");
					OnPropertyChanged("ActualLTBLineRestraint");
					OnPropertyChanged("ActualSteelMemberData");
					myOwner.SetCommandsStatus();
				}
			});
		}

		private bool CanCopyLTBStructure()
		{
			// Shared by both LTB copy commands: active design data with a selected member and an
			// active model must exist.
			if (myOwner.ActiveDesignData == null || myOwner.ActiveDesignData.SelectedMember1D == null || myOwner.Project.ActiveModel == null)
			{
				return false;
			}
			// The member then qualifies with at least one line or point restraint: 0 line and 2
			// point restraints gives true, 0 and 0 gives false.
			if (myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBLineRestraints.Items.Count <= 0)
			{
				return myOwner.ActiveDesignData.SelectedMember1D.LTBPointRestraints.Items.Count > 0;
			}
			return true;
		}

		private void NewMemberData()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			myOwner.DesignController.AddMemberData(num);
			// Tab 2 only stores the index, because the tab setter touches Setup for tabs 0 and 1
			// only.
			SelectedTabIndex = 2;
			OnPropertyChanged("ActualSteelMemberData");
			myOwner.SetCommandsStatus();
			UpdateCommandsStatus();
		}

		/// <summary>
		/// With no active model this reports false, so OnAction does not call NewMemberData without
		/// a model.
		/// </summary>
		private bool CanNewMemberData()
		{
			if (myOwner.Project.ActiveModel != null)
			{
				// True only while the selected member has no actual member data, so the command is
				// offered only when there is nothing to replace.
				return myOwner.Project.ActiveModel.DesignData.SelectedMember1D.SteelMemberData.ActualItemS == null;
			}
			return false;
		}

		private void DeleteMemberData()
		{
			// Deletes by the ID of the selected member's actual member data; the command's
			// predicate CanDeleteMemberData enables it only when that item exists.
			int memberDataID = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.SteelMemberData.ActualItemS.ID;
			myOwner.DesignController.DeleteMemberData(memberDataID);
			OnPropertyChanged("ActualSteelMemberData");
			myOwner.SetCommandsStatus();
			UpdateCommandsStatus();
		}

		private bool CanDeleteMemberData()
		{
			if (myOwner.Project.ActiveModel == null)
			{
				return false;
			}
			return myOwner.Project.ActiveModel.DesignData.SelectedMember1D.SteelMemberData.ActualItemS != null;
		}

		private void CopyMemberDataGroup()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			// Completion goes to OnCopyMemberDataGroupFinished, which refreshes only on success.
			myOwner.CopyMemberDataAlongSelectedMember1D(num, OnCopyMemberDataGroupFinished);
		}

		private void CopyMemberDataStructure()
		{
			int num = myOwner.Project.ActiveModel.DesignData.SelectedMemberID;
			// Completion goes to OnCopyMemberDataStructureFinished, which also refreshes only on
			// success.
			myOwner.CopyMemberDataAlongFrame3DModel(num, OnCopyMemberDataStructureFinished);
		}

		private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
		{
			// Any change to the setup, including the restraint id and type written throughout this
			// class, makes the owner re-evaluate its commands.
			myOwner.SetCommandsStatus();
		}

		public override void InitializeVM(bool bStart)
		{
			// Detaches from whatever lists are bound before rebinding, so repeated initialization
			// does not attach the handlers twice.
			Unsubscribe();
			// Without an active model the old lists stay bound but unsubscribed.
			if (myOwner.Project.ActiveModel == null)
			{
				return;
			}
			// With no selected member the previously bound lists are kept and resubscribed below.
			if (myOwner.Project.ActiveModel.DesignData.SelectedMember1D != null)
			{
				LTBPointRestraints = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBPointRestraints;
				LTBLineRestraints = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBLineRestraints;
				SteelMemberData = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.SteelMemberData;
			}
			if (dControl != null)
			{
				// Clearing before reassigning makes WPF re-evaluate bindings even when the same
				// objects are assigned again; the outer control binds to this view model and
				// ContentA to the owner.
				dControl.DataContext = null;
				dControl.ContentA.DataContext = null;
				dControl.DataContext = this;
				dControl.ContentA.DataContext = myOwner;
			}
			OnPropertyChanged("LTBPointRestraints");
			OnPropertyChanged("LTBLineRestraints");
			Subscribe();
			UpdateCommandsStatus();
		}

		public override void CleanVM()
		{
			// Only the two restraint lists are cleared; SteelMemberData stays as it is.
			if (LTBPointRestraints != null)
			{
				LTBPointRestraints.Clear();
			}
			if (LTBLineRestraints != null)
			{
				LTBLineRestraints.Clear();
			}
			if (dControl != null)
			{
				dControl.DataContext = null;
				dControl.ContentA.DataContext = null;
			}
			Unsubscribe();
		}

		public override void OnDataChanged(DataChangedEventArg arg)
		{
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		public void OnActualMember1DChanged(int memberID)
		{
			// Rebinding happens only when the member id differs from the last one; the Setup
			// update below runs on every call.
			if (lastMemberID != memberID)
			{
				Unsubscribe();
				Member1DVM member1DVM = myOwner.Project.ActiveModel.DesignData.Member1Ds.FirstOrDefault((Member1DVM x) => x.MemberID == memberID);
				// An id not found in Member1Ds leaves all three lists null and nothing subscribed,
				// so the Actual properties return null.
				if (member1DVM == null)
				{
					LTBLineRestraints = null;
					LTBPointRestraints = null;
					SteelMemberData = null;
				}
				else
				{
					Design.VM.LTBRestraintPGVM lTBLineRestraint = null;
					Design.VM.LTBRestraintPGVM lTBPointRestraint = null;
					Design.VM.SteelMemberDataVM oldValueData = null;
					DiViewModelList<Design.VM.LTBRestraintPGVM> oldValuePR = null;
					DiViewModelList<Design.VM.LTBRestraintPGVM> oldValueLR = null;
					DiViewModelList<Design.VM.SteelMemberDataVM> oldValueData1 = null;
					// The previous member's lists and actual items are captured only when a member
					// was shown before; on the first call, with -1, they stay null.
					if (lastMemberID != -1)
					{
						lTBLineRestraint = ActualLTBLineRestraint;
						lTBPointRestraint = ActualLTBPointRestraint;
						oldValueData = ActualSteelMemberData;
						oldValuePR = LTBPointRestraints;
						oldValueLR = LTBLineRestraints;
						oldValueData1 = SteelMemberData;
					}
					LTBPointRestraints = member1DVM.LTBPointRestraints;
					LTBLineRestraints = member1DVM.LTBLineRestraints;
					SteelMemberData = member1DVM.SteelMemberData;
					OnPropertyChanged("ActualLTBPointRestraint");
					OnPropertyChanged("ActualLTBLineRestraint");
					OnPropertyChanged("ActualSteelMemberData");
					OnPropertyChanged("LTBPointRestraints");
					OnPropertyChanged("LTBLineRestraints");
					// After the new lists are announced, the previous lists and their captured
					// actual items are passed to ViewModelHelper.UpdateVMProperty.
					if (lastMemberID != -1)
					{
						Design.VM.ViewModelHelper.UpdateVMProperty(oldValueLR, lTBLineRestraint);
						Design.VM.ViewModelHelper.UpdateVMProperty(oldValuePR, lTBPointRestraint);
						Design.VM.ViewModelHelper.UpdateVMProperty(oldValueData1, oldValueData);
					}
					Subscribe();
				}
				// Recorded even when the member was not found, so a repeated call with the same id
				// does not repeat the lookup.
				lastMemberID = memberID;
			}
			// Reset to 0 first so that, when the list for the current restraint type is null,
			// Setup does not keep the previous member's restraint id.
			Setup.ActualRestraintID = 0;
			myOwner.Frame3DModel.Member1D = memberID;
			if (Setup.RestraintType == RestraintType.PointRestraint)
			{
				if (LTBPointRestraints != null)
				{
					Setup.ActualRestraintID = LTBPointRestraints.ActualItemID;
				}
			}
			else if (LTBLineRestraints != null)
			{
				Setup.ActualRestraintID = LTBLineRestraints.ActualItemID;
			}
			myOwner.SetCommandsStatus();
			UpdateCommandsStatus();
		}

		/// <summary>
		/// Raised by the bound point list when its actual item changes. The second argument is
		/// taken as the new actual item, and null maps to restraint id 0. It also switches Setup to
		/// point restraints, so the list touched last decides the restraint type.
		/// </summary>
		private void LTBPointRestraints_OnChangedActualItem(Design.VM.LTBRestraintPGVM arg1, Design.VM.LTBRestraintPGVM arg2)
		{
			OnPropertyChanged("ActualLTBPointRestraint");
			if (arg2 == null)
			{
				Setup.ActualRestraintID = 0;
			}
			else
			{
				Setup.ActualRestraintID = arg2.RestraintID;
			}
			Setup.RestraintType = RestraintType.PointRestraint;
			myOwner.SetCommandsStatus();
		}

		/// <summary>
		/// Mirror of the point handler for the line list; it switches Setup to line restraints.
		/// </summary>
		private void LTBLineRestraints_OnChangedActualItem(Design.VM.LTBRestraintPGVM arg1, Design.VM.LTBRestraintPGVM arg2)
		{
			OnPropertyChanged("ActualLTBLineRestraint");
			if (arg2 == null)
			{
				Setup.ActualRestraintID = 0;
			}
			else
			{
				Setup.ActualRestraintID = arg2.RestraintID;
			}
			Setup.RestraintType = RestraintType.LineRestraint;
			myOwner.SetCommandsStatus();
		}

		private void Subscribe()
		{
			// Attaches only to non-null lists, so it must run after the list properties are
			// assigned, as in InitializeVM and OnActualMember1DChanged.
			if (LTBPointRestraints != null)
			{
				LTBPointRestraints.OnChangedActualItem += LTBPointRestraints_OnChangedActualItem;
			}
			if (LTBLineRestraints != null)
			{
				LTBLineRestraints.OnChangedActualItem += LTBLineRestraints_OnChangedActualItem;
			}
		}

		private void Unsubscribe()
		{
			// Must run while the old lists are still assigned, because it detaches from whatever
			// the properties hold at that moment.
			if (LTBPointRestraints != null)
			{
				LTBPointRestraints.OnChangedActualItem -= LTBPointRestraints_OnChangedActualItem;
			}
			if (LTBLineRestraints != null)
			{
				LTBLineRestraints.OnChangedActualItem -= LTBLineRestraints_OnChangedActualItem;
			}
		}

		public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
		{
			base.AddRibbonControls(controls, typeRibbon);
			// The Design ribbon gets a start group plus LTB, member data and view-settings groups;
			// every other ribbon type gets the F variants and no start group.
			if (typeRibbon == TypeRibbon.Design)
			{
				controls.Add(new StartPrestressGroup
				{
					DataContext = this
				});
				controls.Add(new LTBRestrainsRibbonGroup
				{
					DataContext = this
				});
				controls.Add(new MemberDataRibbonGroup
				{
					DataContext = this
				});
				// View-settings groups bind to the setup's view settings for the owner's frame
				// model rather than to this view model.
				controls.Add(new DesignDataViewSettingsGroup
				{
					DataContext = Setup.GetViewSettings(myOwner.Frame3DModel)
				});
			}
			else
			{
				controls.Add(new LTBRestraintRibbonGroupF
				{
					DataContext = this
				});
				controls.Add(new MemberDataRibbonGroupF
				{
					DataContext = this
				});
				controls.Add(new DesignDataViewSettingsGroupF
				{
					DataContext = Setup.GetViewSettings(myOwner.Frame3DModel)
				});
			}
		}

		public override Control GetDataControl()
		{
			// Each call builds a new control; the previous one's data contexts are cleared first
			// so it no longer holds bindings to this view model or the owner.
			if (dControl != null)
			{
				dControl.DataContext = null;
				dControl.ContentA.DataContext = null;
			}
			dControl = new Design.View.DesignDataControl();
			dControl.DataContext = this;
			if (dControl.ContentA != null)
			{
				dControl.ContentA.DataContext = myOwner;
			}
			return dControl;
		}

		private void UpdateCommandsStatus()
		{
			// Only the six commands with CanExecute predicates are re-queried; the new point and
			// line commands have none.
			CopyLTBGroupCommand.RaiseCanExecuteChanged();
			CopyLTBStructureCommand.RaiseCanExecuteChanged();
			NewMemberDataCommand.RaiseCanExecuteChanged();
			DeleteMemberDataCommand.RaiseCanExecuteChanged();
			CopyMemberDataGroupCommand.RaiseCanExecuteChanged();
			CopyMemberDataStructureCommand.RaiseCanExecuteChanged();
		}

		public override void SceneProvider(Action<Scene2D> callback)
		{
			// The service builds the scene from the owner's frame model and the setup's selected
			// working plane and passes it straight to the caller's callback.
			myService.CreateDesignScene(Owner.Frame3DModel.Model, Setup.SelectedWorkingPlane, delegate(Scene2D sc)
			{
				callback(sc);
			});
		}

		private void PresenterScene_OnHitMouse(IFrameworkDepend caller, IList<object> scenedata, System.Windows.Point pt)
		{
			// Scene items carry colon-separated string tags: "TPR:<member id>" selects a member,
			// "TSMD:MID:<id>" a point restraint and "TSMD:LineRestraintTag:<id>" a line restraint.
			// Items are tried in order, and the first tag whose id parses ends the method.
			if (scenedata == null)
			{
				return;
			}
			foreach (object scenedatum in scenedata)
			{
				if (!(scenedatum is ISceneItem))
				{
					continue;
				}
				ISceneItem sceneItem = scenedatum as ISceneItem;
				if (!(sceneItem.Info is string))
				{
					continue;
				}
				// Empty parts are dropped, so "TPR::5" splits into ["TPR", "5"] just as "TPR:5"
				// does; a tag with fewer than two parts is skipped.
				string[] tagParts = (sceneItem.Info as string).Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (tagParts.Count() <= 1)
				{
					continue;
				}
				if (tagParts[0].Equals("TPR"))
				{
					int result = 0;
					bool memberIdParsed = false;
					// A non-numeric id is not an error: the item is skipped and the next one
					// tried.
					try
					{
						result = int.Parse(tagParts[1]);
						memberIdParsed = true;
					}
					catch (Exception)
					{
						memberIdParsed = false;
					}
					if (!memberIdParsed)
					{
						continue;
					}
					myOwner.Project.ActiveModel.DesignData.SelectedMemberID = result;
					myOwner.Frame3DModel.Member1D = result;
					// The restraint id comes from the newly selected member's list for the current
					// restraint type, so the restraint type itself is kept.
					if (Setup.RestraintType == RestraintType.PointRestraint)
					{
						Setup.ActualRestraintID = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBPointRestraints.ActualItemID;
					}
					else
					{
						Setup.ActualRestraintID = myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBLineRestraints.ActualItemID;
					}
					myOwner.SetCommandsStatus();
					myOwner.AddRemoveIdeaMouseOperations();
					return;
				}
				// Restraint tags need three parts, such as "TSMD:MID:42" splitting into ["TSMD",
				// "MID", "42"].
				if (!tagParts[0].Equals("TSMD") || tagParts.Count() <= 2)
				{
					continue;
				}
				if (tagParts[1].Equals("MID"))
				{
					int pointRestraintID = 0;
					bool pointIdParsed = false;
					try
					{
						pointRestraintID = int.Parse(tagParts[2]);
						pointIdParsed = true;
					}
					catch (Exception)
					{
						pointIdParsed = false;
					}
					if (!pointIdParsed)
					{
						continue;
					}
					// Searches every member of the model for the one whose point list holds this
					// restraint id, selects that member and makes the restraint its actual item.
					Member1DVM member1DVM = myOwner.Project.ActiveModel.DesignData.Member1Ds.FirstOrDefault((Member1DVM mb) => mb.LTBPointRestraints.Items.FirstOrDefault((Design.VM.LTBRestraintPGVM ltb) => ltb.RestraintID == pointRestraintID) != null);
					if (member1DVM != null)
					{
						myOwner.Project.ActiveModel.DesignData.SelectedMember1D = member1DVM;
						myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBPointRestraints.ActualItemID = pointRestraintID;
						myOwner.Frame3DModel.Member1D = member1DVM.MemberID;
						Setup.ActualRestraintID = pointRestraintID;
						Setup.RestraintType = RestraintType.PointRestraint;
						myOwner.SetCommandsStatus();
						myOwner.AddRemoveIdeaMouseOperations();
					}
					// Returns even when no member owns the id, so later items are not examined.
					return;
				}
				if (!tagParts[1].Equals("LineRestraintTag"))
				{
					continue;
				}
				int lineRestraintID = 0;
				bool lineIdParsed = false;
				try
				{
					lineRestraintID = int.Parse(tagParts[2]);
					lineIdParsed = true;
				}
				catch (Exception)
				{
					lineIdParsed = false;
				}
				if (lineIdParsed)
				{
					// Same lookup as for point restraints, but over each member's line restraint
					// list.
					Member1DVM member1DVM2 = myOwner.Project.ActiveModel.DesignData.Member1Ds.FirstOrDefault((Member1DVM mb) => mb.LTBLineRestraints.Items.FirstOrDefault((Design.VM.LTBRestraintPGVM ltb) => ltb.RestraintID == lineRestraintID) != null);
					if (member1DVM2 != null)
					{
						myOwner.Project.ActiveModel.DesignData.SelectedMember1D = member1DVM2;
						myOwner.Project.ActiveModel.DesignData.SelectedMember1D.LTBLineRestraints.ActualItemID = lineRestraintID;
						myOwner.Frame3DModel.Member1D = member1DVM2.MemberID;
						Setup.ActualRestraintID = lineRestraintID;
						Setup.RestraintType = RestraintType.LineRestraint;
						myOwner.SetCommandsStatus();
						myOwner.AddRemoveIdeaMouseOperations();
					}
					return;
				}
			}
		}

		private void PresenterScene_OnSelection(Scene2D scene, IEnumerable<ISceneItem[]> off, IEnumerable<ISceneItem[]> on)
		{
			// Reads the same tags as the hit handler from each newly selected item group.
			// Restraint tags, however, set the actual item in the lists already bound here instead
			// of searching all members, and the first tag handled ends the method.
			if (on == null)
			{
				return;
			}
			foreach (ISceneItem[] item in on)
			{
				// Null or empty groups are skipped.
				if (item == null || item.Length == 0)
				{
					continue;
				}
				ISceneItem[] sceneItems = item;
				foreach (ISceneItem sceneItem in sceneItems)
				{
					if (!(sceneItem.Info is string))
					{
						continue;
					}
					string[] tagParts = (sceneItem.Info as string).Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries);
					if (tagParts.Count() <= 1)
					{
						continue;
					}
					if (tagParts[0].Equals("TPR"))
					{
						int selectedMemberID = 0;
						bool memberIdParsed = false;
						try
						{
							selectedMemberID = int.Parse(tagParts[1]);
							memberIdParsed = true;
						}
						catch (Exception)
						{
							memberIdParsed = false;
						}
						if (!memberIdParsed)
						{
							continue;
						}
						// A member tag updates the selected member id in both the design data and
						// the frame model's own model.
						myOwner.Project.ActiveModel.DesignData.SelectedMemberID = selectedMemberID;
						myOwner.Frame3DModel.Model.SelectedMemberID = selectedMemberID;
						myOwner.SetCommandsStatus();
						myOwner.AddRemoveIdeaMouseOperations();
						return;
					}
					if (!tagParts[0].Equals("TSMD") || tagParts.Count() <= 2)
					{
						continue;
					}
					if (tagParts[1].Equals("MID"))
					{
						int pointRestraintID = 0;
						bool pointIdParsed = false;
						try
						{
							pointRestraintID = int.Parse(tagParts[2]);
							pointIdParsed = true;
						}
						catch (Exception)
						{
							pointIdParsed = false;
						}
						if (!pointIdParsed)
						{
							continue;
						}
						// Sets the actual item of the currently bound point list to the parsed id
						// and mirrors it into Setup as a point restraint.
						LTBPointRestraints.ActualItemID = pointRestraintID;
						Setup.ActualRestraintID = pointRestraintID;
						Setup.RestraintType = RestraintType.PointRestraint;
						myOwner.SetCommandsStatus();
						myOwner.AddRemoveIdeaMouseOperations();
						return;
					}
					if (!tagParts[1].Equals("LineRestraintTag"))
					{
						continue;
					}
					int lineRestraintID = 0;
					bool lineIdParsed = false;
					try
					{
						lineRestraintID = int.Parse(tagParts[2]);
						lineIdParsed = true;
					}
					catch (Exception)
					{
						lineIdParsed = false;
					}
					if (lineIdParsed)
					{
						// Same for the currently bound line list, with Setup switched to line
						// restraints.
						LTBLineRestraints.ActualItemID = lineRestraintID;
						Setup.ActualRestraintID = lineRestraintID;
						Setup.RestraintType = RestraintType.LineRestraint;
						myOwner.SetCommandsStatus();
						myOwner.AddRemoveIdeaMouseOperations();
						return;
					}
				}
			}
		}

		private void OnCopyMemberDataGroupFinished(bool sucess)
		{
			// Completion callback for the member-data group copy; its refresh matches the LTB copy
			// callbacks and is skipped when the copy failed.
			if (sucess)
			{
				NeedRefresh = false;
				OnPropertyChanged("LTBPointRestraints");
				OnPropertyChanged("LTBLineRestraints");
				OnPropertyChanged("ActualLTBPointRestraint");
				OnPropertyChanged("ActualLTBLineRestraint");
				OnPropertyChanged("ActualSteelMemberData");
				myOwner.SetCommandsStatus();
			}
		}

		private void OnCopyMemberDataStructureFinished(bool sucess)
		{
			// Same refresh for the member-data copy across the whole frame model.
			if (sucess)
			{
				NeedRefresh = false;
				OnPropertyChanged("LTBPointRestraints");
				OnPropertyChanged("LTBLineRestraints");
				OnPropertyChanged("ActualLTBPointRestraint");
				OnPropertyChanged("ActualLTBLineRestraint");
				OnPropertyChanged("ActualSteelMemberData");
				myOwner.SetCommandsStatus();
			}
		}
	}
}
