/*
 * Maintains the cross-section and reinforced-section data of the single-check view model: it
 * copies check sections, extremes, reinforcement and whole reinforced sections, purges unused
 * reinforced sections and names new ones. Edits go through containers from
 * Project.ContainerStorage, and each change ends by refreshing the touched containers and then
 * re-navigating or rebuilding the reinforced-section list, so the views show the new project
 * state. User selections are read from list views in the MainRegion and DataRegion. Handlers on
 * the calculation setup and on the member data of the selected section invalidate EC2 results and
 * re-query command availability. The cross-section commands are created in
 * InitializeCrossSectionCommands, and their handlers switch the controller state, gated by
 * calculation status, licence data and the kind of reinforced section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Unity;
using System.Collections;
using System.Windows;
using Prism.Commands;
using Prism.Regions;
using GALVENO.Results;
using CI.Common.CheckMember;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Material;
using GALVENO.ConcServicePresentation;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.MainData;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.ReinforcedSectionEC2;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.AddData;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ServiceTypes.Tendon;
using GALVENO.ServicesPresentation;
using GALVENO.Services.NonConformity;
using GALVENO.Presentation2DLib;
using CI.Common;
using CI.DataModel;
using CI.ControlLibraryWpf;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.Concrete.BasicTypes;
using GALVENO.Sentry;
using GALVENO.StructModel.MainStructure;
using CI.Common.CSharp;
using SyneLin.OpenModel.CrossSection;
using GALVENO.ServicePoint.Services;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.WsLibCssService;
using Window = System.Windows.Window;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// Single check of cross sections concrete viewModel
  /// </summary>
  public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
  {
    #region properties

    /// <summary>
    /// Delete all unused reinforced sections
    /// </summary>
    private void DeleteUnusedReinfSection()
    {
      // A reinforced section counts as unused when no check section references it by identity
      // through ReinfSection.
      IContainer<ISingleCheckSection> sections = Project.ContainerStorage.GetContainer<ISingleCheckSection>();
      IContainer<IReinforcedSection> rSections = Project.ContainerStorage.GetContainer<IReinforcedSection>();

      // The current result is also passed as the dialog's default answer, so the pre-selected
      // button is No.
      MessageBoxResult mbRes = MessageBoxResult.No;
      bool askMsgBox = true;
      bool somethingPurged = false;

      // Walking backwards keeps the indices of items not yet visited valid when an item is
      // removed. For example, with 3 sections, removing index 2 does not shift indices 0 and 1.
      for (int index = rSections.Count - 1; index >= 0; index--)
      {
        var reinfSect = rSections.AsEnumerable().ElementAt(index);

        if (reinfSect != null && sections.FirstOrDefault(o => o.ReinfSection == reinfSect) == null)
        {
          // The question is asked only once, at the first unused section found, and that answer
          // applies to all later ones. After a No, the loop still runs but removes nothing.
          if (askMsgBox)
          {
            mbRes = MessageBox.Show(Resources.DeleteUnusedReinfSectQuestion, Resources.DeleteUnusedReinfSectTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, mbRes);
            askMsgBox = false;
          }

          if (mbRes == MessageBoxResult.Yes)
          {
            rSections.Remove(reinfSect);
            somethingPurged = true;
          }
        }
      }

      // The refresh and re-navigation run only when at least one section was removed, so declining
      // leaves the views untouched.
      if (somethingPurged)
      {
        rSections.Refresh(true);
        sections.Refresh(false);
        this.RefreshReinforcedSectionsList();
        this.Navigate(ControlerState);
      }
    }

    /// <summary>
    /// Duplicates every check section selected in the section list view. Each copy is a new object
    /// of the same concrete type that shares the source's check member and reinforced section, with
    /// its loads (for staged sections), its presentation attribute, its research indices and its
    /// extremes carried over. A selected section of any other type yields no copy and is skipped.
    /// </summary>
    private void CopySection()
    {
      UserControl userControl = RegionManager.Regions["MainRegion"].GetView("SectionPresenter") as UserControl;
      IList<ISectionViewModel> selectedSections = new List<ISectionViewModel>();

      // When the view content is not a SectionListView, the selection stays empty and the method
      // does nothing.
      if (userControl.Content is SectionListView)
      {
        foreach (ISectionViewModel item in (userControl.Content as SectionListView).SelectedItems)
          selectedSections.Add(item);
      }

      if (selectedSections.Count > 0)
      {
        ISingleCheckSection selectedSection = null;
        IContainer<ISingleCheckSection> container = Project.ContainerStorage.GetContainer<ISingleCheckSection>();
        foreach (ISectionViewModel sectionViewModel in selectedSections)
        {
          // The default name comes from the container count at each iteration. For example, with 4
          // sections the first copy gets "S 5".
          string defaultDescription = "S " + (container.Count + 1);

          SectionBase newSection = null;

          if (sectionViewModel.Section is StandardSection)
          {
            newSection = new StandardSection()
            {
              CheckMember = sectionViewModel.CheckMember,
              ReinfSection = sectionViewModel.ReinfSection,
              Description = defaultDescription
            };
          }
          else if (sectionViewModel.Section is StandardSlab)
          {
            newSection = new StandardSlab()
            {
              CheckMember = sectionViewModel.CheckMember,
              ReinfSection = sectionViewModel.ReinfSection,
              Description = defaultDescription
            };
          }
          else if (sectionViewModel.Section is StagedSection)
          {
            newSection = new StagedSection()
            {
              CheckMember = sectionViewModel.CheckMember,
              ReinfSection = sectionViewModel.ReinfSection,
              Description = defaultDescription,
            };

            (sectionViewModel.Section as StagedSection).CopyLoadsToObject((newSection as StagedSection).ActionStages);
          }

          // copy PresentationAttribute if exists
          var attr = (sectionViewModel.Section as IMemberAttributes).GetAttribute<IPresentationAttribute>() as PresentationAttribute;
          // A new PresentationAttribute is built from the source attribute, so the copy gets its
          // own instance instead of sharing the source's.
          if (attr != null && newSection != null)
            (newSection as IMemberAttributes).AddAttribute(new PresentationAttribute(attr));

          if (newSection != null)
          {
            //------ copy research parameters ---------
            newSection.DesignMemberSpanIndex = sectionViewModel.Section.DesignMemberSpanIndex;
            newSection.DesignMemberTimeAxisIndex = sectionViewModel.Section.DesignMemberTimeAxisIndex;
            // Copies take the most recently used document settings, not those of the source
            // section.
            newSection.ReportSetting.SectionDocumentSettings = LastSectionDocumentSettings;
            //------ end copy research parameters  -----

            newSection.CopyExtremesToSection((sectionViewModel.Section as ISectionBase).SectionExtremes, true, sectionViewModel.Section.Description);

            // Passing true with the source description marks the extremes as coming from that
            // section; CopyExtreme passes false and an empty string.
            Project.SingleCheckFactory.AddSingleCheckSection(newSection);

            // Only the first copy is remembered, so after the loop it becomes the active section.
            if (selectedSection == null)
              selectedSection = newSection;
          }
        }
        // The container is refreshed once, after all copies are added, and only then does the view
        // switch to the sections state and select the first copy.
        container.Refresh(false);
        this.Navigate(ConcServicePresentStateEnum.Sections);
        this.SetNewSectionAsActual(selectedSection);
      }
    }

    /// <summary>
    /// Appends the extremes selected in the extreme list view to the currently selected check
    /// section, then refreshes its results and makes the first copied extreme active.
    /// </summary>
    private void CopyExtreme()
    {
      UserControl userControl = RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl;
      IList<ISectionExtremeViewModel> selectedSectionsExtremes = new List<ISectionExtremeViewModel>();

      if (userControl.Content is SectionExtremeListView)
      {
        foreach (ISectionExtremeViewModel item in (userControl.Content as SectionExtremeListView).SelectedItems)
          selectedSectionsExtremes.Add(item);
      }

      if (selectedSectionsExtremes.Count > 0)
      {
        Project.ContainerStorage.GetContainer<ISingleCheckSection>();
        // This is a lazy query. It is evaluated again by CopyExtremesToSection and by
        // FirstOrDefault below, so both see the same selection as long as the view models do not
        // change in between.
        var selectedExtremes = selectedSectionsExtremes.Select(item => (item as ISectionViewModel).Section as ISectionExtremeBase);

        ISectionBase sectionBase = SelectedCheckSection as ISectionBase;

        // When the selected check section is not an ISectionBase, nothing is copied, but the
        // results are still refreshed and an extreme is still activated.
        if (sectionBase != null)
        {
          sectionBase.CopyExtremesToSection(selectedExtremes, false, string.Empty);
        }

        SectionsViewModel.RefreshResults(SelectedCheckSection);
        this.SetNewExtremeAsActual(selectedExtremes.FirstOrDefault());
      }
    }

    /// <summary>
    /// Raises a Description change on every extreme in the list, so bindings re-read the names
    /// without rebuilding the list.
    /// </summary>
    private void UpdateExtremeDescription()
    {
      UserControl userControl = RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl;

      if (userControl.Content is SectionExtremeListView)
      {
        foreach (ISectionExtremeViewModel item in (userControl.Content as SectionExtremeListView).Items)
        {
          item.NotifyPropertyChanged("Description");
        }
      }
    }

    /// <summary>
    /// Opens a dialog that picks a source reinforced section and a set of targets, then copies the
    /// source's reinforcement into each selected target and clears that target's results.
    /// </summary>
    private void CopyReinforcement()
    {
      IContainer<IReinforcedSection> sections = Project.ContainerStorage.GetContainer<IReinforcedSection>();

      ReinforcementCopyVM viewModel = new ReinforcementCopyVM(Project.ContainerStorage, container, SelectedSingleCheckSection.ReinfSection, Project.ConcreteSetup);

      Window dialog = new PropEditDialog(Project.ContainerStorage, container, viewModel, false, limitValueProvider, Application.Current.MainWindow);
      dialog.ShowDialog();

      // DialogResult is nullable, so only an explicit false cancels here.
      if (dialog.DialogResult == false)
        return;

      // Nothing is copied when no source is chosen or the source has no cross-section, but the
      // container refresh and re-navigation below still run.
      if (viewModel.SelectedReinforcedSect != null && viewModel.SelectedReinforcedSect.CrossSection != null)
      {
        foreach (var rsItem in viewModel.ReinfSectionCopySource.Where(rs => rs.Selected == true))
        {
          //the historical model stores only general reinforcement but new model integrated CSS, so the copying needs deleting previous reinforcement in section
          NonConformityInSection tmp = new NonConformityInSection();
          // Each target gets a fresh NonConformityInSection, and DeleteExistReinf from the dialog
          // decides whether the target's existing reinforcement is removed first.
          rsItem.ReinfSection.CopyReinforcement(Project.ConcreteSetup,tmp, viewModel.SelectedReinforcedSect, viewModel.DeleteExistReinf);
          rsItem.ReinfSection.DeleteResultsEvent();
        }
      }
      sections.Refresh(false);
      this.Navigate(ControlerState);
    }

    /// <summary>
    /// Adds a new reinforced section through a dialog that offers a free name, either as an empty
    /// section or as a clone of the chosen one.
    /// </summary>
    private void CopyReinfSection()
    {
      IContainer<IReinforcedSection> sections = Project.ContainerStorage.GetContainer<IReinforcedSection>();
      String defaultDescription = this.GetNewReinforcedSectionName();
      ReinfSectionCopyVM viewModel = new ReinfSectionCopyVM(Project.ContainerStorage, container, defaultDescription, SelectedSingleCheckSection.ReinfSection);

      Window dialog = new PropEditDialog(Project.ContainerStorage, container, viewModel, false, limitValueProvider, Application.Current.MainWindow);
      dialog.ShowDialog();

      if (dialog.DialogResult == false)
        return;

      // A chosen section that has no cross-section and is not 2D yields a fresh, empty
      // ReinfSection carrying only the entered name.
      if (viewModel.SelectedReinforcedSect.CrossSection == null && !(viewModel.SelectedReinforcedSect is IReinforcedSection2D))
      {
        ReinfSection newReinfSec = new ReinfSection();
        newReinfSec.Name = viewModel.Description;
        Project.SingleCheckFactory.AddReinforcedSection(newReinfSec);
      }
      else
      {
        // create clone reinforcement in project
        IReinforcedSection newReinfSec = viewModel.SelectedReinforcedSect.CreateCloneReinfSection(Project.ConcreteSetup, null);

        //add to css factory, new CSS must be added before reinforced section
        if (newReinfSec != null && newReinfSec.CrossSection != null)
        {
          //cross section was not in project CSS factory rules, cross section didnt become temporary so cross section wont be deleted automatically in finalization
          Project.CssFact.AddCrossSection(newReinfSec.CrossSection);
        }

        // reinforcedsection is also added in this order due to NotifyOwningItemPropertyChanged in reinforcedsection, it needs CSS in factory
        // factory is made because finalization / persistentcommitted / and more, clone reinforced sect is new other will be referenced by concrete sect
        // crosssection is already referenced by new cloned reinforced section
        (newReinfSec as IModelItem).Name = viewModel.Description;
        // The clone is added after its cross-section has been registered, as the comments above
        // require.
        Project.SingleCheckFactory.AddReinforcedSection(newReinfSec);
      }
      sections.Refresh(false);
      this.RefreshReinforcedSectionsList();
    }

    /// <summary>
    /// Produces a name of the form "R n" that no reinforced section uses yet, starting from count
    /// plus one. For example, with 3 sections named "R 1", "R 2" and "R 4", "R 4" is taken, so
    /// newReinf goes to 5 and "R 5" is returned.
    /// </summary>
    private String GetNewReinforcedSectionName()
    {
      String reinfName = "R " + (Project.ContainerStorage.GetContainer<IReinforcedSection>().Count + 1);

      if ((Project.ContainerStorage.GetContainer<IReinforcedSection>().Any(a => a.Name == reinfName)))
      {
        // The loop raises the number before building the name, so the already-taken count+1 name
        // is not checked again.
        int newReinf = Project.ContainerStorage.GetContainer<IReinforcedSection>().Count + 1;

        while (Project.ContainerStorage.GetContainer<IReinforcedSection>().Any(a => a.Name == reinfName))
        {
          newReinf = newReinf + 1;
          reinfName = "R " + newReinf;
        }
      }
      return reinfName;
    }

    /// <summary>
    /// Conect event to change ascending CrossSectionalType. Needs Check member which has some type of Load and CalcSetupEC2 viewModel
    /// </summary>
    private void ConnectEventOnSetup()
    {
      // Both guards make the call a no-op when no section or no check member is selected.
      if (SelectedSingleCheckSection == null)
        return;

      if (SelectedSingleCheckSection.CheckMember == null)
        return;

      this.viewModelOperations.ConnectEventOnSetup(this.actionCalcSetup);
    }

    /// <summary>
    /// The same guards as ConnectEventOnSetup apply, so when a section without a check member is
    /// selected, the handler is not detached here.
    /// </summary>
    private void DisconnectEventOnSetup()
    {
      if (SelectedSingleCheckSection == null)
        return;

      if (SelectedSingleCheckSection.CheckMember == null)
        return;

      this.viewModelOperations.DisconnectEventOnSetup(this.actionCalcSetup);
    }

    /// <summary>
    /// Event off in SceneNode does not notify view
    /// </summary>
    void SingleCheckController_PropertyCalulationSetupChanged(object sender, PropertyChangedEventArgs e)
    {
      // An empty property name skips the result invalidation and refresh and only re-queries the
      // two commands.
      if (e.PropertyName.Length > 0)
      {
        // With no sections view model, the method returns before the command re-query at its end
        // as well.
        if (this.SectionsViewModel == null)
          return;

        if (Project.ProjectResults.ResultValidationService != null)
        {
          // The check member's EC2 results are invalidated first. When it is a design group, the
          // results of each design member in the group are invalidated too.
          Project.ProjectResults.ResultValidationService.InvalidateResCheckMember(SelectedSingleCheckSection.CheckMember, ResultType.EC2, true);

          IDesignGroup designGroup = SelectedSingleCheckSection.CheckMember as IDesignGroup;

          if (designGroup != null)
          {
            foreach (IDesignMember designMember in designGroup.GroupMembers.OfType<IDesignMember>())
              Project.ProjectResults.ResultValidationService.InvalidateResDesignMember(designMember, ResultType.EC2, true);
          }
        }

        // Every section sharing the selected check member's Id is refreshed, not only the selected
        // one, since all of them use the invalidated results.
        IEnumerable<ISingleCheckSection> singleCheckSections = (Project.Sections as IEnumerable<ISingleCheckSection>).Where(c => c.CheckMember.Id == SelectedSingleCheckSection.CheckMember.Id);

        this.SectionsViewModel.RefreshResults(singleCheckSections);
      }

      this.NavigateChecksCommand.RaiseCanExecuteChanged();
      this.CalculationCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Conect event to change ascending loads. Needs CheckMember with some type of MemberData
    /// </summary>
    private void ConnectEventOnMemberData()
    {
      // Subscribes to PropertyChanged of the concrete member data attached to the selected check
      // member. It returns silently when no section, no check member or no such attribute is
      // present.
      if (SelectedSingleCheckSection == null)
        return;

      if (SelectedSingleCheckSection.CheckMember == null)
        return;

      GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData;
      // The attribute is fetched through the interface but subscribed through the
      // ConcreteMemberData class, so member data of another implementing type would make the cast
      // below yield null.
      if (!(SelectedSingleCheckSection.CheckMember as IMemberAttributes).GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(out memberData))
        return;

      (memberData as GALVENO.Services.MemberData.Concrete.ConcreteMemberData).PropertyChanged += SingleCheckController_PropertyMemberDataChanged;
    }

    /// <summary>
    /// Disconnect event to change ascending loads. Needs CheckMember with some type of MemberData
    /// </summary>
    private void DisconnectEventOnMemberData()
    {
      // Detaches from the member data of the section selected now, so it must run while the same
      // section is selected as when ConnectEventOnMemberData ran, or the old handler stays
      // attached.
      if (SelectedSingleCheckSection == null)
        return;

      if (SelectedSingleCheckSection.CheckMember == null)
        return;

      GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData;
      if (!(SelectedSingleCheckSection.CheckMember as IMemberAttributes).GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(out memberData))
        return;

      (memberData as GALVENO.Services.MemberData.Concrete.ConcreteMemberData).PropertyChanged -= SingleCheckController_PropertyMemberDataChanged;
    }

    /// <summary>
    /// Member data changes only affect whether navigation is possible, so only NavigateCommand is
    /// re-queried.
    /// </summary>
    private void SingleCheckController_PropertyMemberDataChanged(object sender, PropertyChangedEventArgs e)
    {
      this.NavigateCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Project data changes re-query both the navigation and the checks navigation commands.
    /// </summary>
    private void SingleCheckController_PropertyProjectDataChanged(object sender, PropertyChangedEventArgs e)
    {
      this.NavigateCommand.RaiseCanExecuteChanged();
      this.NavigateChecksCommand.RaiseCanExecuteChanged();
    }

    #endregion

    #region ReinforcementCreators Commands

    /// <summary>
    /// Navigate cross sections states
    /// (show navigate command for JSG widgets)
    /// </summary>
    public DelegateCommand<ConcServicePresentStateEnum?> NavigateCssCommand { get; set; }

    /// <summary>
    /// Handled by CreateShape; a null parameter means a trapezium.
    /// </summary>
    public DelegateCommand<ShapeType?> CreateShapeCommand { get; set; }

    /// <summary>
    /// Executed by CreateReinf with the reinforcement creator to apply.
    /// </summary>
    public DelegateCommand<ReinfCreatorSectBase> CreateReinfCommand { get; set; }

    public DelegateCommand<ReinfCreatorSectBase> CreateStirrupCommand { get; set; }

    /// <summary>
    /// State command
    /// </summary>
    public DelegateCommand<object> CreateEffShearCssCommand { get; set; }

    /// <summary>
    /// State command
    /// </summary>
    public DelegateCommand<object> CreateEffStirrupTorsionCommand { get; set; }

    /// <summary>
    /// Executed by PreviewReinf with the reinforcement creator to preview.
    /// </summary>
    public DelegateCommand<ReinfCreatorSectBase> PreviewReinfCommand { get; set; }

    public DelegateCommand<object> CreateTendonCommand { get; set; }

    public DelegateCommand<object> CreateTendonDuctCommand { get; set; }

    public DelegateCommand<object> CreateCutCommand { get; set; }

    public DelegateCommand<object> ConcreteStrengthReductionCommand { get; set; }
    /// <summary>
    /// Get the instance of the ReinforcementCreators
    /// </summary>
    public ReinforcementCreators ReinforcementCreators
    {
      get
      {
        // Returns the backing field as is, without creating it on demand.
        return reinforcementCreators;
      }
    }

    /// <summary>
    /// Initialize cross section commands - needs DE
    /// </summary>
    private void InitializeCrossSectionCommands()
    {
      // All command properties stay null until this runs, so it must precede any binding to them.
      NavigateCssCommand = new DelegateCommand<ConcServicePresentStateEnum?>(NavigateCss, CanNavigateCss);
      CreateShapeCommand = new DelegateCommand<ShapeType?>(CreateShape, CanCreateShape);
      CreateReinfCommand = new DelegateCommand<ReinfCreatorSectBase>(CreateReinf, CanCreateReinf);
      CreateStirrupCommand = new DelegateCommand<ReinfCreatorSectBase>(CreateStirrup, CanCreateStirrup);
      CreateEffShearCssCommand = new DelegateCommand<object>(CreateEffShearCss, CanCreateEffShearCss);
      CreateEffStirrupTorsionCommand = new DelegateCommand<object>(CreateEffStirrupTorsion, CanCreateEffStirrupTorsion);
      PreviewReinfCommand = new DelegateCommand<ReinfCreatorSectBase>(PreviewReinf, CanPreviewReinf);
      CreateTendonCommand = new DelegateCommand<object>(CreateTendon, CanCreateTendon);
      CreateTendonDuctCommand = new DelegateCommand<object>(CreateTendonDuct, CanCreateTendonDuct);
      CreateCutCommand = new DelegateCommand<object>(CreateCut, CanCreateCut);
      // No CanExecute delegate is given, so Prism treats this command as always executable.
      ConcreteStrengthReductionCommand = new DelegateCommand<object>(ConcreteStrengthReduction);
    }

    /// <summary>
    /// Switches the controller to a cross-section state, shows the data and property panes when
    /// windows auto-hide, and sets a default dimension-line style for the reinforcement or tendon
    /// state.
    /// </summary>
    private void NavigateCss(ConcServicePresentStateEnum? param)
    {
      // A null parameter falls back to the cross-section shape state.
      ConcServicePresentStateEnum state = param ?? ConcServicePresentStateEnum.CssShape;
      if (Settings.Default.AutohideWindows)
      {
        (RegionManager.Regions["DataRegion"] as AvalonDockRegion).Show();
        (RegionManager.Regions["PropertyRegion"] as AvalonDockRegion).Show();
      }

      switch (state)
      {
        case ConcServicePresentStateEnum.CssShape:
          if (SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
          {
          }
          break;

        case ConcServicePresentStateEnum.CssReinforcement:
          // A dimension-line style is chosen only while none is set: stationing for general
          // shapes, standard for the others, so a style chosen by the user is kept.
          if (SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.NotSet)
          {
            if (SelectedSingleCheckSection.ReinfSection.GeneralReinfShapeType)
              SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Stationing = true; //General reinforcement
            else
              SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Standard = true;   //Other type of shapes
          }
          break;

        case ConcServicePresentStateEnum.CssTendon:
          if (SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.NotSet)
          {
            if (SelectedSingleCheckSection.ReinfSection.GeneralReinfShapeType)
              SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Stationing = true; //General reinforcement
            else
              SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Standard = true;   //Other type of shapes
          }
          break;
      }

      // The state is stored before the view and property updates, which receive the state as its
      // enum name.
      ControlerState = state;

      if (Project != null)
      {
        this.UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, state.ToString(), null);
        this.UpdateCrossSectionProperties(state.ToString());
      }
    }

    /// <summary>
    /// Navigation is blocked while a calculation runs or when no state is given. States other than
    /// reinforcement and tendon are always allowed otherwise.
    /// </summary>
    private bool CanNavigateCss(ConcServicePresentStateEnum? param)
    {
      if (CurrentCalculationStatus == CalculationStatus.Calculating || param == null)
        return false;

      switch (param)
      {
        case ConcServicePresentStateEnum.CssReinforcement:
          {

            bool condReinfSec = SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection != null;
            // For a 2D reinforced section, a reinforcement section alone is enough. Other kinds
            // also need a cross-section.
            condReinfSec = condReinfSec && !(this.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) ? this.SelectedSingleCheckSection.ReinfSection.CrossSection != null : condReinfSec;

            return condReinfSec;
          }
        case ConcServicePresentStateEnum.CssTendon:
          {
            object val;
            // A nonzero TendonIdPc entry in the DE data disables the tendon state, whatever the
            // section.
            DE.Instance.Data.TryGetValue((int)PreDefinedData.TendonIdPc, out val);
            if (val != null && (uint)val > 0)
              return false;

            // Tendons additionally need ProtectionStage to pass, a selected section with a
            // cross-section, and a check section that is not a StandardSlab.
            if (!ProtectionStage())
              return false;
            return SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection.CrossSection != null && !(SelectedCheckSection is StandardSlab);
          }
      }
      return true;
    }

    /// <summary>
    /// Returns true if there exists Cross Section Stengthening licence.
    /// </summary>
    public bool IsCSSLicenceReady
    {
      get
      {
        // The Spain_67 code disables the licence regardless of DE data.
        if (Project != null && Project.ProjectData.Code == GALVENO.CountryCode.Spain_67)
          return false;

        // get licnese info if cross section strengthening is present.
        object o;
        // A missing or null entry leaves the count at 0, so the licence is reported absent.
        uint csscnt = 0;
        if (DE.Instance.Data.TryGetValue((int)PreDefinedData.CssLicence, out o) && o != null)
          csscnt = (uint)o;

        return csscnt != 0;
      }
    }

    /// <summary>
    /// Creates the section shape. A licensed general shape comes from an external cross-section
    /// dialog; every other case, including general without a licence, goes through
    /// CreateGeneralCSSByPolygon.
    /// </summary>
    private void CreateShape(ShapeType? param)
    {
      ShapeType type = ShapeType.Trapezium;

      if (param != null)
        type = (ShapeType)param;

      if (IsCSSLicenceReady && type == ShapeType.General)
      {
        // When Message returns false, the method exits before deleting anything or refreshing any
        // command.
        if (!Message())
          return;

        //in previous version XCfileConnection was dependent on section
        //this version knows only to set model
        if (Project.StructuralModelFake == null)
        {
          MessageBox.Show("Application internal error");
          return;
        }
        // All reinforcement is removed before the dialog opens, so it stays removed even when the
        // dialog returns no cross-section.
        SelectedSingleCheckSection.ReinfSection.DeleteAllReinforcement(true,true,true,true,true,true);
        // The dialog is found by name as a public static method in the loaded assembly and is
        // given the material type, the structural model and the main window as owner.
        var csec = LoadCSSAssembly().GetMethod("NewCSSDialog", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public |
                                    System.Reflection.BindingFlags.FlattenHierarchy).Invoke(null, new object[] { MaterialType.PrestressingReinforcing, Project.StructuralModelFake, Application.Current.MainWindow }) as ICrossSection;
        // Only a returned cross-section replaces the current one; it is marked general, flagged
        // for recalculation of its characteristics, and the old results are dropped.
        if (csec != null)
        {
          SelectedSingleCheckSection.ReinfSection.ShapeType = ShapeType.General;
          SelectedSingleCheckSection.ReinfSection.CrossSection = csec;
          SelectedSingleCheckSection.ReinfSection.CrossSection.RecalcCharacteristic = true;
          SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
        }
        ExecuteCss();
      }
      else if ((CreateGeneralCSSByPolygon(param) == false))
        return;

      // These three commands depend on the shape, so they are re-queried after any successful
      // change; a false result from CreateGeneralCSSByPolygon skips this.
      this.NavigateChecksCommand.RaiseCanExecuteChanged();
      this.CalculationCommand.RaiseCanExecuteChanged();
      this.NavigateCommand.RaiseCanExecuteChanged();
    }
    #endregion
  }
}
