/*
 * Runs the reinforced cross-section (RCS) checks for a prestressed design member and manages that
 * member's check positions. RcsAction dispatches on a command string. It either opens the
 * interactive check window for the actual member, runs the calculation in the background for one
 * member or for all members, starts dragging the cross-section marker, or regenerates default
 * classes. CanRcsAction decides which of these commands are enabled. Results and import issues are
 * written back through SaveResults and SaveRcsProject. Background runs report progress through a
 * shared status object whose CalculationChanged handler clears the calculation data on the UI
 * thread. The remaining methods delete, generate and select check positions and redraw the 2D
 * scene and data views.
 */
using GALVENO.Services.Concrete;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.NonConformity;
using System.Runtime.CompilerServices;
using CI.Common.CalculationControl;
using GALVENO.ServiceTypes;
using SyneLin.StructModel.Libraries.ConstructionStage;
using CI.Common.CheckMember;
using CI.ControlLibraryWpf;
using GALVENO.StructModel.Structure;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Concrete.SectionModel.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Calculations.SIA;
using GALVENO.Services.Concrete.SectionModel.SIA;
using GALVENO.Concrete.Calculations;
using GALVENO.Services.Concrete.SectionModel;
using RcsModule;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using GALVENO.UI.Common;
using System.Threading;
using System.Windows.Threading;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Loading;
using SyneLin.Controls;
using PrideZa.WebBrowser;
using SyneLin.Controls.ViewModels;
using System.ServiceModel;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using GALVENO.Services.Concrete.ServicePoint.Results;
using Prism.Events;
using StructuralModelTools;
using Prism.Regions;
using GALVENO.UI.StructModel.Libraries.Material;
using CI.SceneDrw2D;
using GALVENO.ReinforcedSection.ReinforcedSettingsDialog;
using GALVENO.UI.SceneDrw2D;
using GALVENO.UI.Common.SettingsManager;
using GALVENO.Diagnostics;
using GALVENO.UI.Concrete.SectionModel;
using GALVENO.UI.Services.Nonconformities;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
    #region RCS    

    /// <summary>
    /// Deletes the check positions selected in the check-position list after asking the user. A
    /// position is dropped from the view model only when the project-side removal reports success.
    /// </summary>
    private void DeleteCheckPosition()
    {
      if (DesignMembers.ActualDesignMember.CheckPositions == null)
        return;
      // Selected items are collected only when the data view hosts a
      // SlicePositionsLayoutPresenter; otherwise the list stays empty and nothing is deleted.
      UserControl user = this.GetDataView("CheckPositions") as UserControl;
      List<CheckPositionViewModel> checkPositions = new List<CheckPositionViewModel>();
      if (user.Content is SlicePositionsLayoutPresenter)
        foreach (CheckPositionViewModel checkPosition in (user.Content as SlicePositionsLayoutPresenter).SlicePositions.SelectedItems)
          checkPositions.Add(checkPosition as CheckPositionViewModel);

      if (checkPositions.Any())
      {
        MessageBoxResult res = MessageBoxResult.No;

        bool flag = false;
        if (checkPositions.Any())
        {
          // A stronger warning is used when any selected position already carries a section with
          // reinforcement, because deleting it discards that reinforcement too.
          var enumReprSec = checkPositions.Where(c => c.PositionResult.SingleCheckSection != null && c.PositionResult.SingleCheckSection.ReinfSection != null && c.PositionResult.SingleCheckSection.ReinfSection.ExistReinforcement());
          if (enumReprSec != null && enumReprSec.Any())
          {
            flag = true;
          }
        }
        // The dialog's default button is No, taken from the initial value of res.
        if (flag)
          res = MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteSliceReinforcedMessage, GALVENO.UI.Services.Prestress.Properties.Resources.DeleteSliceTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, res);
        else
          res = MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteSliceMessage, GALVENO.UI.Services.Prestress.Properties.Resources.DeleteSliceTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, res);

        if (res == MessageBoxResult.Yes)
        {
          foreach (CheckPositionViewModel checkPosition in checkPositions)
          {
            if (CheckPositionOperation.RemovePosition(Project, ActualDesignMember, checkPosition.CheckPosition))
            {
              DesignMembers.ActualDesignMember.CheckPositions.RemoveCheckPosition(checkPosition.CheckPosition);
            }
          }
          // After deletion the first remaining position becomes the selection, or nothing when the
          // list is empty. For example, deleting 2 of 5 positions leaves 3, and the first of those
          // is selected.
          ICheckPositionOnDesignMember1D actCheckPos = null;
          if (DesignMembers.ActualDesignMember.CheckPositions.Any())
          {
            actCheckPos = DesignMembers.ActualDesignMember.CheckPositions[0].CheckPosition;
          }
          DesignMembers.ActualDesignMember.NotifyPropertyChanged("CheckPositions");
          DesignMembers.ActualDesignMember.CheckPositions.SelectCheckPosition(actCheckPos, false);
          // The scene is redrawn and the RCS project reset so that later checks do not use the
          // deleted positions.
          DoCheckPosition(null);
          ResetRcsProject();
        }
      }
      // The commands are re-evaluated even when the user cancels, because their enabled state
      // depends on whether positions exist.
      SliceCommand.RaiseCanExecuteChanged();
      RcsCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Removes every check position of the actual member after confirmation. The project-side
    /// removal returns the positions it actually removed, and only those are removed from the view
    /// model.
    /// </summary>
    private void DeleteAllCheckPositions()
    {
      if (DesignMembers.ActualDesignMember.CheckPositions == null)
        return;
      MessageBoxResult res = MessageBoxResult.No;
      res = MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteAllSliceMessage, GALVENO.UI.Services.Prestress.Properties.Resources.DeleteAllSliceTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, res);
      if (res == MessageBoxResult.Yes)
      {
        IList<ICheckPositionOnDesignMember1D> checkPositions = CheckPositionOperation.RemoveAllPosition(this.Project, ActualDesignMember);
        // When the project removed nothing, the view is left as it was and is not refreshed.
        if (checkPositions.Any())
        {
          foreach (var posD in checkPositions)
          {
            DesignMembers.ActualDesignMember.CheckPositions.RemoveCheckPosition(posD);
          }

          DesignMembers.ActualDesignMember.NotifyPropertyChanged("CheckPositions");
          DesignMembers.ActualDesignMember.CheckPositions.SelectCheckPosition(null, false);
          DoCheckPosition(null);
          ResetRcsProject();
        }
      }
      SliceCommand.RaiseCanExecuteChanged();
      RcsCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Runs the RCS command named by obj: "RunActual", "RunActualHidden", "RunAll", "Drag" or
    /// "GenerateDefaultClasses". The caller must pass a non-null obj, since ToString is called on
    /// it directly.
    /// </summary>
    private void RcsAction(object obj)
    {
      string param = obj.ToString();
      if (param == "RunActual")
      {
        // When the model contains pretensioned tendons, the RCS project is reset before it is
        // initialized again.
        if (this.Project.StructuralModel.ContainerStorage.IsContainer<IPretensionedTendon>())
        {
          IEnumerable<IPretensionedTendon> tendons = this.Project.StructuralModel.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values;
          if (tendons.Any())
          {
            ResetRcsProject();
          }
        }

        InitializeRcsProject();

        // A missing project is treated like a project without sections.
        if (RcsProject == null || RcsProject.Sections.Count == 0)
        {
          // The detail dialog shows the import issues when a project exists, so the user can see
          // why no sections were exported.
          var rcsWindow = new MessageBoxDetail(GALVENO.UI.Services.Prestress.Properties.Resources.NoSections, GALVENO.UI.Services.Prestress.Properties.Resources.SectionsCheck,RcsProject == null?null: RcsProject.ImportIssues);
          rcsWindow.Owner = Application.Current.MainWindow;
          rcsWindow.ShowDialog();
          // Even with no sections, results are saved without a model cache or factory, so that the
          // import state is still recorded on the member.
          if (RcsProject != null)
          {
            IList<IDesignMember> actDesMemb = new List<IDesignMember>(1);
            actDesMemb.Add(ActualDesignMember);
            RcsCalculationCreate rcsCalc = new RcsCalculationCreate();
            rcsCalc.RcsProject = RcsProject;
            rcsCalc.DesignMembers = actDesMemb;
            rcsCalc.ModelCache = null;
            rcsCalc.ModelFactory = null;
            SaveResults(rcsCalc);
            rcsCalc.Clear();
          }
          return;
        }
        if (RcsProject == null)
          return;
        RcsModule.RcsCacheData rcsCacheData = new RcsCacheData();
        try
        {
          // The RCS module's own Unity container receives the header/footer factory and the
          // material editability rules before the window opens. An unsupported design code throws
          // inside ReRegisterContainer and is reported by the catch below.
          RcsModule.IRcsController rcsinstance = RcsModule.RcsUIController.GetInstance();
          this.ReRegisterContainer(this.container, ((CustomRegionsBootstrapper)rcsinstance.Bootstrapper).Container);
          rcsinstance.ShowRcs(RcsProject, MainWindow, rcsCacheData);
        }
        catch (Exception ex)
        {
          // Any failure opening the check window is reported and ends the action, so no results are
          // saved and the view is not refreshed.
          MessageBox.Show(ex.Message, GALVENO.UI.Services.Prestress.Properties.Resources.SectionsCheck, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }
        IList<IDesignMember> designMembers = new List<IDesignMember>(1);
        designMembers.Add(ActualDesignMember);
        if (RcsProject != null)
        {
          RcsCalculationCreate rcsCalc = new RcsCalculationCreate();
          rcsCalc.RcsProject = RcsProject;
          rcsCalc.DesignMembers = designMembers;
          // The cache data filled by the check window supplies the model cache and factory used to
          // save the results.
          rcsCalc.ModelCache = rcsCacheData.ModelCache as ReinforcedSectModelCache;
          rcsCalc.ModelFactory = rcsCacheData.ModelFactory;
          SaveResults(rcsCalc);
          rcsCalc.Clear();
        }
        // The check-position scene is redrawn only when that tab is active in results-editor mode.
        if (actualTab == NavigatorCommands.CheckPosition && GetViewSetting().ViewMode == GALVENO.PresenterSetup.Settings.ViewMode.ResultsSettingsEditor)
          DoCheckPosition(null);
        RefreshResultLosses(true);
        this.OnPropertyChanged("AnnexCode");
        this.OnPropertyChanged("AnnexCodeFlag");
        this.OnPropertyChanged("NormCode");
        this.OnPropertyChanged("NormCodeFlag");
        return;
      }
      // Hidden variant for the actual member: it builds the project the same way but computes in
      // the background instead of opening the check window.
      if (param == "RunActualHidden")
      {
        if (this.Project.StructuralModel.ContainerStorage.IsContainer<IPretensionedTendon>())
        {
          IEnumerable<IPretensionedTendon> tendons = this.Project.StructuralModel.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values;
          if (tendons.Any())
          {
            ResetRcsProject();
          }
        }
        InitializeRcsProject();

        if (RcsProject == null || RcsProject.Sections.Count == 0)
        {
          MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.NoSectionExported, GALVENO.UI.Services.Prestress.Properties.Resources.SectionsCheck, MessageBoxButton.OK, MessageBoxImage.Asterisk);
          return;
        }
        IList<IDesignMember> designMembers = new List<IDesignMember>(1);
        designMembers.Add(ActualDesignMember);
        RunHiddenRCS(designMembers, RcsProject);
        return;
      }
      // Checks every design member in the project with a freshly built RCS project. The project is
      // created with the current ULS and SLS check classes and the check-position map.
      if (param == "RunAll")
      {
        ResetRcsProject();
        IList<IDesignMember> designMembers = Project.ContainerStorage.GetContainer<IDesignMember>().GetElements().Values.ToList();
        RcsController rcsInProject = new RcsController(new TendonDesignerProjectProxy(Project), designMembers, Project.ProjectAttribute.GenerationStrategy, ActualCheckClassULS, ActualCheckClassULSAcc, ActualCheckClassULSFat, ActualCheckClassSLSFrequent, ActualCheckClassSLSQuasiPermanent, ActualCheckClassSLSCharacteristics, this);
        SingleCheckProject rcsProject = rcsInProject.CreateRcsProject(checkPositionMap);
        // Import issues are stored on the members before the section count is tested, so they are
        // recorded even when no section was exported.
        if (rcsProject != null)
          SaveRcsProject(rcsProject, designMembers);
        if (rcsProject == null || rcsProject.Sections.Count == 0)
        {
          MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.NoSectionExported, GALVENO.UI.Services.Prestress.Properties.Resources.SectionsCheck, MessageBoxButton.OK, MessageBoxImage.Asterisk);
          return;
        }

        if (DesignMembers != null && DesignMembers.ActualDesignMember != null)
        {
          // The position rows re-read their info and validity, which can change once the import
          // issues are stored.
          foreach (CheckPositionViewModel pos in DesignMembers.ActualDesignMember.CheckPositions)
          {
            pos.NotifyPropertyChanged("ShortInfo");
            pos.NotifyPropertyChanged("Info");
            pos.NotifyPropertyChanged("IsValid");
          }
        }
        RunHiddenRCS(designMembers, rcsProject);
        return;
      }
      // Starts an interactive drag of the cross-section marker along the X axis, beginning at the
      // current position. The bounding rectangle limits X to the range from 0 to MaxCssPosition.
      if (param == "Drag")
      {
        if (DesignMembers.ActualDesignMember.ActualCss != null)
        {
          var appView = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;

          GALVENO.ControlLibraryWpf.DragEngineCoordinateMatrix udDragEng = new GALVENO.ControlLibraryWpf.DragEngineCoordinateMatrix(
                    new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black), 1),
                    new System.Windows.Point(DesignMembers.ActualDesignMember.ActualCss.CssPosition, 0), new System.Windows.Size(0.1, 0.1),
                    new CI.GiCL2D.Rect2D(new Point(0, 10), new Point(DesignMembers.ActualDesignMember.ActualCss.MaxCssPosition, -10)),
                    GALVENO.ControlLibraryWpf.DragEngineCoordinateAxis.CoordinateAxis.X);

          udDragEng.DrawWithout = false;
          udDragEng.ClosedAction = GALVENO.ControlLibraryWpf.DragClosedAction.Enable;

          // This flag records that a drag is in progress.
          this.draging = true;
          appView.PresenterScene.DragingStart(udDragEng, new Point(DesignMembers.ActualDesignMember.ActualCss.CssPosition, 0), GALVENO.ControlLibraryWpf.DragClosedAction.None);
        }
      }
      else if (param.Equals("GenerateDefaultClasses"))
      {
        // Default classes are reinitialized and the actual member's results are discarded, then
        // the document check and the main view are refreshed.
        Project.InitializeDefaultClasses(true);
        DeleteResultsOnDesignMember(DesignMembers.ActualDesignMember);
        OnPropertyChanged(nameof(DocumentCheck));
        actionMainView.Invoke(null);

      }
    }

    /// <summary>
    /// Stores the RCS import issues on each design member's result. An existing ResCheckMember is
    /// reused; otherwise a new one is created. The first matching import issue entry, or null when
    /// none matches, replaces the previous nonconformities.
    /// </summary>
    private void SaveRcsProject(SingleCheckProject rcsProject, IList<IDesignMember> designMembers)
    {
      foreach (var item in designMembers)
      {
        var checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, item) as ICheckMember1D;
        var rcsDesMember = rcsProject.ImportIssues.FirstOrDefault(n =>
        {
          if (checkMember != null)
          {
            return checkMember.ID == item.ID;
          }
          else
            return false;
        }
        );
        DesignMemberResult viewModel = Project.DesignMembersResult[item];
        if (!(viewModel.Result is ResCheckMember checkResults))
        {
          checkResults = new ResCheckMember();
        }
        checkResults.NonConformities = rcsDesMember;
        viewModel.Result = checkResults;
      }

      // The actual member's import status is refreshed once, after every member has been updated.
      DesignMembers.ActualDesignMember.NotifyPropertyChanged("ImportStatus");
    }

    /// <summary>
    /// Prepares the RCS module's Unity container, copying the header/footer factory from the
    /// designer's container when it is registered there.
    /// </summary>
    private void ReRegisterContainer(IUnityContainer unityContainerTd, IUnityContainer unityContainerRcs)
    {
      if (unityContainerTd.IsRegistered<IHeaderFooterFactory>())
      {
        IHeaderFooterFactory headerFooterFactory = unityContainerTd.Resolve<IHeaderFooterFactory>();
        unityContainerRcs.RegisterInstance<IHeaderFooterFactory>(headerFooterFactory);
      }
      // Concrete material presenters stay editable for the listed bound properties.
      ControlEditability instanceEc2 = new ControlEditability()
      {
        Editable = IsEditable.True_Editable,
        BindedProperties = new[] { "CementClass", "DiagramType", "PlainConcreteDiagram", "StoneDiameter", "AggregateType" }
      };
      // Prestressing steel presenters are made read-only.
      ControlEditability instanceEc2Reinf = new ControlEditability()
      {
        Editable = IsEditable.False
      };
      ControlEditabilityDictionary dictDefaultEditability = new ControlEditabilityDictionary();
      // Which presenter types get these rules depends on the design code. Only Eurocode and Swiss
      // codes are handled, and any other code throws.
      switch (this.Project.StructuralModel.DesignCode)
      {
        case CountryCode.EC:
          dictDefaultEditability.Add(typeof(MatConcreteEc2BasePresenter), instanceEc2);
          dictDefaultEditability.Add(typeof(MatPrestressSteelEc2BasePresenter), instanceEc2Reinf);
          break;
        case CountryCode.SWITZERLAND:
          dictDefaultEditability.Add(typeof(MatConcreteSIABasePresenter), instanceEc2);
          dictDefaultEditability.Add(typeof(MatPrestressSteelSIABasePresenter), instanceEc2Reinf);
          break;
        default:
          throw new NotImplementedException("No expected design code");
      }
      // The general material presenter is also read-only; the dictionary is registered under its
      // own runtime type.
      dictDefaultEditability.Add(typeof(MaterialBasePresenter), new ControlEditability() { Editable = IsEditable.False });
      unityContainerRcs.RegisterInstance(dictDefaultEditability.GetType(), dictDefaultEditability);
    }

    /// <summary>
    /// Decides whether an RCS command string can run. "Drag" and "GenerateDefaultClasses" are
    /// always allowed. Every other command first requires all FEM calculations to be finished, and
    /// unknown strings are then allowed.
    /// </summary>
    private bool CanRcsAction(object arg)
    {
      if (arg == null) return false;
      string param = arg.ToString();
      if (param.Equals("Drag") || param.Equals("GenerateDefaultClasses"))
        return true;

      if (!this.Project.FemCalcManager.IsAllCalculated)
        return false;

      if (param == "RunActual")
      {
        if (ActualDesignMember == null) return false;
        return DesignMembers.ActualDesignMember.IsValidForCheck;
      }
      else if (param == "RunActualHidden")
      {
        if (ActualDesignMember == null) return false;
        return DesignMembers.ActualDesignMember.IsValidForCheck;
      }
      else if (param == "RunAll")
      {
        // True only when no design member is invalid for the check, so an empty member list also
        // yields true.
        return !DesignMembers.Any(a => !a.IsValidForCheck);
      }
      else if (param.Equals("Run"))
      {
        if (ActualDesignMember != null)
        {
          GALVENO.StructModel.Structure.ICompoundCheckMember1D checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, ActualDesignMember) as GALVENO.StructModel.Structure.ICompoundCheckMember1D;
          // "Run" needs check positions in the view model. When a compound check member exists, it
          // must also have its own check positions.
          if (checkMember == null || checkMember.CheckPositions.Any())
          {
            if (DesignMembers.ActualDesignMember.CheckPositions != null && DesignMembers.ActualDesignMember.CheckPositions.Any())
            {
              return true;
            }
          }
        }
        return false;
      }

      return true;
    }

    #endregion
    /// <summary>
    /// Makes sure the actual member has a compound check member and at least one check position. A
    /// missing check member is created for this member, given its name and announced to the model
    /// changes before positions are generated.
    /// </summary>
    private void UpdateCheckPositions()
    {
      if (ActualDesignMember == null) return;
      GALVENO.StructModel.Structure.ICompoundCheckMember1D checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, ActualDesignMember) as GALVENO.StructModel.Structure.ICompoundCheckMember1D;
      if (checkMember == null)
      {
        ICheckMember1D nResultBase = this.Project.StructuralModel.CheckStructMemberFactory.CreateCompoundCheckMember1D(new SameDesignMember1DValidator(true, true));
        (nResultBase as ICompoundCheckMember1D).AddMember(ActualDesignMember, this.Project.StructuralModel.ContainerStorage);
        nResultBase.Name = ActualDesignMember.Name;

        IModelChanges changes = this.Project.StructuralModel.ModelChanges;
        changes.NotifyItemAdd(nResultBase);
        this.SliceCommand.RaiseCanExecuteChanged();
        this.RcsCommand.RaiseCanExecuteChanged();
        checkMember = nResultBase as ICompoundCheckMember1D;
      }

      if (!checkMember.CheckPositions.Any())
      {
        // Positions are generated on the member only when the check member has none, so existing
        // positions are kept.
        var checkPositionGeneration = new CheckPositionGenerationViewModel();
        checkPositionGeneration.OnMember = true;
        CheckPositionOperation.GenerateCheckPosition(this.Project, ActualDesignMember, checkPositionGeneration);
      }

    }

    /// <summary>
    /// Redraws the 2D view with the construction-stage time axis of the actual member, or with a
    /// no-beam message when no member is selected. The existing scene is reused and cleared when
    /// there is one.
    /// </summary>
    public void RedrawBeamConstrStages()
    {

      var appView = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;

      if (appView != null)
      {
        CI.SceneDrw2D.Scene2D scene = appView.PresenterScene.Scene == null ? new CI.SceneDrw2D.Scene2D() : appView.PresenterScene.Scene;
        scene.ClearItems();

        if (ActualDesignMember != null)
        {
          // The axis title is the localized label followed by the time unit sign in brackets,
          // taken from TimeConverter with the "signOnly" parameter.
          string strAxisTitle = GALVENO.UI.Services.Prestress.Properties.Resources.TimeAxisBeam + " [" + (string)(new TimeConverter()).Convert(1.0, typeof(string), "signOnly", null) + "]";
          bool isAdvancedDefined = !Project.Modeler.GetFunctionality().Contains(TDFunction.AdvancedMode);
          this.TimeAxisView(scene, Project.ContainerStorage.GetContainer<IConstructionStage>(), DesignMembers.ActualDesignMember.PrestressedAttribute.LocalStageTime, strAxisTitle, isAdvancedDefined);
        }
        else
        {
          this.AddNoBeamMessage(scene);
        }

        appView.UpdateScene(scene, true);
        appView.PresenterScene.ZoomAll(3);

        regionManager.Regions["MainRegion"].Activate(appView);
      }
    }


    #region Project data
    /// <summary>
    /// Shows the construction stages of the actual member in the 2D view and the data region.
    /// </summary>
    private void DoBeamConstrStages(object[] p)
    {
      RedrawBeamConstrStages();

      UserControl dataView = this.GetDataView("Default") as UserControl;
      if (dataView != null)
      {
        // The view model is created on the first call with the member that is actual at that
        // moment; later calls only call Update on it.
        if (designMemberConstrStagesViewModel == null)
        {
          designMemberConstrStagesViewModel = new DesignMemberConstrStagesViewModel(DesignMembers.ActualDesignMember);
        }
        else
        {
          designMemberConstrStagesViewModel.Update();
        }
        dataView.DataContext = designMemberConstrStagesViewModel;
        regionManager.Regions["DataRegion"].Activate(dataView);
      }
    }
    #endregion

    #region RCS
    /// <summary>
    /// Activates the 2D view and draws the check positions into a new scene each time. It then
    /// refreshes the construction-stage and document-check properties and the create command.
    /// </summary>
    private void DoCheckPosition(object[] p)
    {
      var appView = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
      regionManager.Regions["MainRegion"].Activate(appView);

      CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
      CheckPositionView(scene);
      appView.UpdateScene(scene, true);

      this.OnPropertyChanged(nameof(this.AvailableDesignMemberConstructionStage));
      this.OnPropertyChanged(nameof(this.ActualDesignMemberConstructionStage));
      this.OnPropertyChanged(nameof(DocumentCheck));
      CreateCommand.RaiseCanExecuteChanged();
    }
    /// <summary>
    /// Moves the check-position selection handler from the old member to the new one and selects
    /// the new member's first position, or nothing when it has none.
    /// </summary>
    private void SetCheckPositionsBinding(DesignMemberViewModel oldValue, DesignMemberViewModel newValue, bool activateEvent)
    {
      if (oldValue != null && oldValue.CheckPositions != null)
      {
        oldValue.CheckPositions.SelectionChanged -= CheckPositionOnSelectedChanged;
      }
      // With activateEvent, the handler is attached before the initial selection; otherwise it is
      // attached only after that selection has been made.
      if (activateEvent)
      {
        if (newValue != null)
          newValue.CheckPositions.SelectionChanged += CheckPositionOnSelectedChanged;
      }
      if (newValue != null)
      {
        if (newValue.CheckPositions.Any())
        {
          foreach (CheckPositionViewModel checkPos in newValue.CheckPositions)
          {
            // select the first item
            newValue.CheckPositions.ActualCheckPosition = checkPos;
            break;
          }
        }
        else
        {
          newValue.CheckPositions.SelectCheckPosition(null, activateEvent);
        }

        if (!activateEvent)
          newValue.CheckPositions.SelectionChanged += CheckPositionOnSelectedChanged;
      }
    }

    /// <summary>
    /// Moves the cross-section marker to the newly selected check position and refreshes the main
    /// view. A cleared selection is ignored.
    /// </summary>
    private void CheckPositionOnSelectedChanged(object sender, CheckPositionViewModel oldValue, CheckPositionViewModel newValue)
    {
      if (newValue == null)
        return;
      DesignMembers.ActualDesignMember.ActualCss.CssPosition = newValue.TotalPosition;
      DoActionMainView(new object[] { false });
    }

    private void ShowCheckPositions()
    {
      UserControl checkPosUser = this.GetDataView("CheckPositions") as UserControl;
      if (checkPosUser != null)
        regionManager.Regions["DataRegion"].Activate(checkPosUser);
    }

    /// <summary>
    /// Starts the background RCS calculation for the given members and project. It uses a new model
    /// cache and the model factory and calculation controller that match the design code.
    /// </summary>
    private void RunHiddenRCS(IList<IDesignMember> designMembers, SingleCheckProject rcsProject)
    {
      RcsCalculationCreate rcsCalc = new RcsCalculationCreate();
      rcsCalc.ModelCache = new ReinforcedSectModelCache();
      rcsCalc.DesignMembers = designMembers;
      rcsCalc.RcsProject = rcsProject;

      IModelCreatorFactory modelCreatorFactory = null;
      IConcSectionCalcService calcSrv = null;
      switch (this.Project.StructuralModel.DesignCode)
      {
        case CountryCode.EC:
          modelCreatorFactory = new ModelCreatorFactoryECEN(rcsProject.ConcreteSetup);
          calcSrv = new CalculationControllerEc2();
          break;
        case CountryCode.SWITZERLAND:
          modelCreatorFactory = new ModelCreatorFactorySIA(rcsProject.ConcreteSetup);
          calcSrv = new CalculationControllerSIA();
          break;
        default:
          throw new NotImplementedException("No expected design code for ModelCreatorFactory creation");
      }


      ReinforcedSectModelFactory modelFactory = new ReinforcedSectModelFactory(modelCreatorFactory, rcsCalc.ModelCache);
      rcsCalc.ModelFactory = modelFactory;
      CalculatorManager calculatorManager = new CalculatorManager(rcsProject.ConcreteSetup, rcsProject.ProjectDataConcrete, rcsProject.ProjectData, modelFactory);
      SectionSelection selection = new SectionSelection(rcsProject.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values, null);

      // The lazily created status object is shared between runs. It is reset here, and its total
      // is set to the number of extremes in the selection.
      CalulationStatusImpl status = lazycalcStatus.Value;
      status.Reset();
      status.Total = selection.ExtremesCount;
      // The calculation is stored in Tag so that CalculationChanged can clear it when it is
      // notified.
      status.Tag = rcsCalc;

      // The handler is removed before it is added, so the shared status object keeps a single
      // subscription across hidden runs.
      status.CalculationChanged -= CalculationChanged;
      status.CalculationChanged += CalculationChanged;

      // The status bar's progress item observes this status, and its text shows the RCS
      // calculation message.
      Control statusBar = regionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
      CalcProgressStatusItem progresItem = GALVENO.UI.Common.CommonUIHelper.FindChild<CalcProgressStatusItem>(statusBar, "CalcStatusBarItem");
      progresItem.ObservedCalculation = status;
      TextBlock statusMessage = GALVENO.UI.Common.CommonUIHelper.FindChild<TextBlock>(statusBar, "statusBarTxt");
      statusMessage.Text = GALVENO.UI.Services.Prestress.Properties.Resources.RcsCalculation;

      MainWindow.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Normal;

      CurrentCalculationStatus = CalculationStatus.Calculating;
      calcSrv.Run(status, calculatorManager, selection, rcsProject.ProjectResults);
    }



    /// <summary>
    /// Handles progress notifications from the shared status. The work is queued on the main
    /// window's dispatcher, so the property change and the cleanup run on the UI thread whatever
    /// thread raises the event.
    /// </summary>
    private void CalculationChanged(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem)
    {
      MainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
      {
        // The status is set to Calculated on every notification, but the sound plays only when the
        // reported status is Calculated.
        CurrentCalculationStatus = CalculationStatus.Calculated;

        if (statusWhenOccured == CalculationStatus.Calculated)
        {
          System.Media.SystemSounds.Asterisk.Play();
        }

        if (status.Tag is RcsCalculationCreate rcsCreateCalc)
        {
          rcsCreateCalc.Clear();
        }
      });

    }


    #endregion
  }
}
