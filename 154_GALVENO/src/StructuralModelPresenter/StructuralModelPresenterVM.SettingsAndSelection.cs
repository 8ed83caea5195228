/*
 * Holds the concrete-availability flags, the presenter setups and the selection state that drives
 * the check-results display. A pick in the member/group list goes through
 * ActualItemInMembersOrGroupsInProjectList, whose setter dispatches on ValueSelectionCheckType to
 * ActiveMember, ActualGroupInList or the design-member list. Setting ActiveMember runs
 * UpdateDesignMembers before it raises its change notification. RedrawActiveMember copies the
 * active member into CheckResultsSettings.Selection. When visibility is limited to the selection,
 * it also isolates and fades those members in the active scene, then raises the settings-changed
 * notification. The group list shown depends on typeGroupForSelection.
 */
using CI.BasicTypes.Context;
using CI.Common.CheckMember;
using CI.Common.Identification;
using GALVENO.Connection.Checkers;
using CI.Geometry3D;
using CI.Geometry3D.Primitives;
using GALVENO.HandlerBase;
using GALVENO.LoopStructures;
using CI.MathTools;
using GALVENO.PredefinedContructionProducts.Plugins;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.Presenter;
using CI.ProjectData.ItemTable;
using GALVENO.SceneDrw;
using GALVENO.ServicePresentationManager;
using GALVENO.ServiceTypes;
using GALVENO.SpatialStructures;
using GALVENO.StructModel.Libraries.Cs;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel;
using GALVENO.StructuralElements;
using GALVENO.StructuralModelPresenterGUI;
using GALVENO.StructuralModelPresenterGUI.Commands;
using GALVENO.StructuralModelPresenterGUI.Handlers;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.DesignMember;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Interconnect;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Plates.Graph;
using GALVENO.StructuralModelPresenterGUI.TaskPane;
using GALVENO.StructuredModelTools;
using GALVENO.UI.Common.Selection;
using GALVENO.UI.Controls.Tabs.Base;
using Controls.Docking.ViewModels;
using Controls.Statusbar;
using SyneLin.BimToConnections.Service;
using Macros;
using NLog;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GALVENO.PresenterSetup.Setup;
using GALVENO.PresenterSetup.Settings;
using GALVENO.ServicesPresentationTypes;
using GALVENO.StructModel.Connectibles;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Interconnect.Configs;
using GALVENO.UI.Common.Events;
using CI.DataModel;
using GALVENO.ServicesPresentation;
using SyneLin.WsExpert;
using CI.Common;
using GALVENO.CommonController;
using CI.GraphicModel.Primitives;
using GALVENO.PresenterSetup;
using GALVENO.Results;
using GALVENO.ServicesCommon;
using GALVENO.ServicesPresentation.WsTypes;
using GALVENO.StructModel.Convert;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.IdeaProject;
using SyneLin.OpenModel.PrideZa;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Result;
using SyneLin.WsExpert.Model;
using SyneLin.StructuralModelPresenter2D;
using PrideZa.Controls;
using GALVENO.StructModel.Results;
using GALVENO.StructuralModelPresenterGUI.Resources.Culture;
using ResultsPresenter.ExpertTask;
using PrideZa.ConnectionConversion;

namespace GALVENO.StructuralModelPresenter
{
  public partial class StructuralModelPresenterVM : NotifyPropertyChangedImpl, IHandlerController, IDisposable, I3DSceneCommandContext
  {
    #region Properties

    /// <summary>
    /// True only when the structure has a material container holding at least one IMatConcrete; if
    /// TryGetContainer fails, the &amp;&amp; stops before the container is enumerated.
    /// </summary>
    public bool IsConcreteAvailable => StructModel.Structure().TryGetContainer(out IContainer<IMaterial> materials) && materials.Any(m => m is IMatConcrete);

    /// <summary>
    /// Constant false, so anything bound to it always sees prestressing checks as unavailable.
    /// </summary>
    public bool IsCheckPrestressingAvailable => false;

    /// <summary>
    /// Returns on the first 2D check whose referenced 2D member is concrete, so the scan stops
    /// early in large models.
    /// </summary>
    public bool IsConcretePlateOrWallAvailable {
      get {
        if (StructModel == null)
          return false;

        // The bool result is ignored; a missing container is detected through the null out value
        // instead.
        StructModel.Structure().TryGetContainer(out IContainer<ICheckMember> containerChecks);
        if (containerChecks == null)
          return false;

        foreach (ICheckMember check in containerChecks) {
          if (check is ICheckMember2D check2D && check2D.Member.RefObj != null) {
            // The material of the first sub-member decides the material of the whole 2D member.
            if ((check2D.Member.RefObj as IMember2D).Members[0].Material is IMatConcrete) {
              return true;
            }
          }
        }

        return false;
      }
    }

    #endregion

    #region Setups

    /// <summary>
    /// Both setup setters notify on every assignment, even when the value is unchanged.
    /// </summary>
    public StructuralModelPresenterSetup StructModelPresenterSetup {
      get { return structModelPresenterSetup; }
      set {
        structModelPresenterSetup = value;
        OnPropertyChanged(nameof(StructModelPresenterSetup));
      }
    }

    public ResultsPresenterSetup ResultPresenterSetup {
      get { return resultPresenterSetup; }
      set {
        resultPresenterSetup = value;
        OnPropertyChanged(nameof(ResultPresenterSetup));
      }
    }

    #endregion

    #region ICommandContext implementation

    /// <summary>
    /// Gets or sets selection controller.
    /// </summary>
    public ISelectionController SelController { get; set; }

    /// <summary>
    /// UpdateDesignMembers runs before the notification, so handlers of ActiveMember changes see
    /// the refreshed design-member list.
    /// </summary>
    public IModelItem ActiveMember {
      get { return activeMember; }
      set {
        activeMember = value;

        UpdateDesignMembers();

        OnPropertyChanged(nameof(ActiveMember));
      }
    }

    /// <summary>
    /// In pan/zoom mode with the structure hidden, this returns at once and skips even the final
    /// settings-changed notification.
    /// </summary>
    internal void RedrawActiveMember() {
      if (IsPanningZoomingChecked) {
        if (!IsStructureVisible)
          return;
      }

      if (StructModelVM != null) {
        // The selection is rebuilt unless the view is plain and the last navigator command was
        // DesignMembers.
        if (ViewStyle.ViewMode != ViewMode.Plain || lastCommand != NavigatorCommands.DesignMembers) {
          // Cleared first so only the current active member is selected. An active member of any
          // other type leaves the selection empty while SelectedMemberForward keeps its old value.
          CheckResultsSettings.Selection.SelectedMember.Clear();

          // A 2D member contributes all its sub-members, not itself; for example, one made of
          // three parts adds three entries, and the first becomes the forward member.
          if (ActiveMember is IMember2D member2D) {
            CheckResultsSettings.Selection.SelectedMember.AddRange(member2D.Members);
            CheckResultsSettings.Selection.SelectedMemberForward = member2D.Members[0];
          } else if (ActiveMember is IMember1D member1D) {
            CheckResultsSettings.Selection.SelectedMember.Add(ActiveMember);
            CheckResultsSettings.Selection.SelectedMemberForward = member1D;
          } else if (ActiveMember is IDesignMember) {
            CheckResultsSettings.Selection.SelectedMember.Add(ActiveMember);
            if (((IDesignMember)ActiveMember).Members.Any()) {
              CheckResultsSettings.Selection.SelectedMemberForward = ((IDesignMember)ActiveMember).Members[0];
            } else {
              CheckResultsSettings.Selection.SelectedMemberForward = null;
            }
          }

          // The reset before isolating is needed so members isolated by an earlier selection
          // become visible again. Only entries that are IDesignMember are isolated and faded, and
          // Refresh redraws once after both steps.
          if (CheckResultsSettings.VisibilityStructure == VisibilityStructureEnum.Selection) {
            ResetVisibility(presentationManager.ActiveScene);
            EnableVisibilityIsolated(presentationManager.ActiveScene, CheckResultsSettings.Selection.SelectedMember.OfType<IDesignMember>());
            SetTransparency(presentationManager.ActiveScene, CheckResultsSettings.Selection.SelectedMember.OfType<IDesignMember>());
            presentationManager.ActiveScene.Refresh();
          }
        }
      }

      // Raised even when no structure view-model exists.
      OnCheckResultsSettingsChanged();
    }

    /// <summary>
    /// Members or groups to be visualized in the control MembersOrGroupsInProject
    /// </summary>
    public IEnumerable<object> MembersOrGroupsInProjectList {
      // Any other selection type yields null, so the list shows nothing.
      get {
        if (ValueSelectionCheckType == ValueSelectionCheckType.GroupAndMemberItemSelection)
          return memberList;
        else if (ValueSelectionCheckType == ValueSelectionCheckType.GroupItemSelection)
          return GroupsInProjectList;
        else if (ValueSelectionCheckType == ValueSelectionCheckType.DesignMemberSelection)
          return DesignMembers;
        return null;
      }
    }


    /// <summary>
    /// Statical checks groups to be visualized in the control GroupsInProjectList
    /// </summary>    
    public IEnumerable<ICheckMember> GroupsInProjectList {
      get {
        if (StructModel == null) return null;
        // Unrecognised modes fall back to all check groups.
        switch (typeGroupForSelection) {
          case TypeGroupForSelection.All:
            return GetAllGroups();
          case TypeGroupForSelection.Concrete2D:
            return GetConcrete2DGroups();
          case TypeGroupForSelection.Prestressing:
            return GetConcrete1DStagedGroups();
          case TypeGroupForSelection.Plugins:
            return GetAvailableItemsForPlugin<ICheckMember>();
          default:
            return GetAllGroups();
        }
      }
    }


    /// <summary>
    /// Gets all statical checks groups 
    /// </summary>
    public IEnumerable<ICheckMember> GetAllGroups() {
      return StructModel.Structure().GetContainer<ICheckMember>();
    }

    /// <summary>
    /// Gets Checking groups for Concrete only
    /// </summary>
    public IEnumerable<ICheckMember> GetConcrete2DGroups() {
      // Keeps only 2D checks that have at least one member decorator.
      return StructModel.Structure().GetContainer<ICheckMember>().Items.Values.OfType<ICheckMember2D>().Where(dg => dg.MembersDecorators.Any());
    }

    public IEnumerable<ICheckMember> GetConcrete1DStagedGroups() {
      // Compound 1D check members back the Prestressing selection mode.
      return StructModel.Structure().GetContainer<ICheckMember>().Items.Values.OfType<ICompoundCheckMember1D>();
    }

    /// <summary>
    /// Matches the TypeFilter delegate signature and compares the string forms of the type and the
    /// criteria. For example, a criteria Type object equal to typeObj matches because both print
    /// the same name.
    /// </summary>
    public static bool SteelInterfaceFilter(Type typeObj, object criteriaObj) {
      if (typeObj.ToString() == criteriaObj.ToString()) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Selected item in the list of Items (Member or AdvancedGroup).
    /// </summary>
    public object ActualItemInMembersOrGroupsInProjectList {
      // Mirrors the dispatch of the setter, so each mode reads back the same kind of value it
      // stores.
      get {
        if (ValueSelectionCheckType == ValueSelectionCheckType.GroupAndMemberItemSelection) {
          return ActiveMember;
        } else if (ValueSelectionCheckType == ValueSelectionCheckType.GroupItemSelection) {
          return ActualGroupInList;
        } else if (ValueSelectionCheckType == ValueSelectionCheckType.DesignMemberSelection)
          return DesignMembers.SelectedItem;
        return null;
      }
      set {
        // The global override is reset to zero on every selection change, whatever the mode.
        resultsSettingsGlobal.Override = 0d;

        if (ValueSelectionCheckType == ValueSelectionCheckType.GroupAndMemberItemSelection) {

          ActiveMember = value as IModelItem;
        } else if (ValueSelectionCheckType == ValueSelectionCheckType.GroupItemSelection) {

          // Clearing the active member and redrawing happen when a group was selected before or
          // after this assignment.
          bool groupWasActive = ActualGroupInList != null;
          // Switching from a group to null still clears the active member and redraws; null to
          // null does nothing.
          ActualGroupInList = value as ICheckMember;
          if (groupWasActive || ActualGroupInList != null) {
            ClearActiveMember();
            NotifyActiveMemberChanged();
            if (StructModelVM != null) {
              // In pan/zoom mode the redraw happens only when a member plot or structure
              // visibility is active.
              if (IsPanningZoomingChecked) {
                if (ShowMemberPlot != MemberPlotEnum.None || VisibilityStructure != VisibilityStructureEnum.None) {
                  OnDesignMemberChanged(lastCommand, true);
                }
              } else {
                OnDesignMemberChanged(lastCommand, true);
              }
            }
          }
        } else if (ValueSelectionCheckType == ValueSelectionCheckType.DesignMemberSelection) {

          // A value that is neither a DesignMemberVM nor null leaves the current selection as it
          // is, and the code below re-applies it.
          if (value is DesignMemberVM)
            DesignMembers.SelectedItem = value as DesignMemberVM;
          else if (value == null)
            DesignMembers.SelectedItem = null;

          if (DesignMembers.SelectedItem == null) {
            this.ActiveMember = null;
          } else {
            // The ActiveMember setter refreshes design members before OnDesignMemberChanged
            // redraws.
            this.ActiveMember = DesignMembers.SelectedItem.Member;
            if (StructModelVM != null) {
              OnDesignMemberChanged(lastCommand, true);
            }
          }
        }

        // Both names are notified in every mode, because group mode changes ActualGroupInList as
        // well.
        OnPropertyChanged(nameof(ActualItemInMembersOrGroupsInProjectList));
        OnPropertyChanged(nameof(ActualGroupInList));
      }
    }
    #endregion
  }
}
