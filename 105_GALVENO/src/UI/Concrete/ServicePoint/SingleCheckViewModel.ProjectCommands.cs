/*
 * Runs the project commands of the single-check view model (open, open recent, save, new-project
 * defaults) and sets which navigator buttons are shown. OpenProject and OpenRecentProject first
 * offer to save the current project, then close it and hand a path to OpenProjectFromFile. That
 * method reads the model by file extension, rebinds and selects sections, fills in missing report
 * settings, resets calculators and results, and refreshes the UI before results load
 * asynchronously and autosaving resumes. Saving also picks the .norrivio or XML path by extension.
 * InitViewModelOperations must set viewModelOperations before UpdateNavigatorVisibility or
 * OpenProjectFromFile use it.
 */
using CI.Common;
using CI.Math;
using CI.Math.RCS;
using System.Collections.Generic;
using System.Linq;
using PrideZa.License;
using GALVENO.Services.Concrete.Terms;
using PrideZa.Diagnostics;
using static GALVENO.Services.Concrete.ServicePoint.IStagedSectionExtensions;
using static GALVENO.Services.Concrete.ServicePoint.ISectionExtensions;
using GALVENO.Concrete.SingleCheckProject.Preferences;
using System;
using Prism.Commands;
using System.ComponentModel;
using GALVENO.Concrete.SingleCheckProject;
using System.IO;
using static GALVENO.UI.Concrete.ServicePoint.ViewModel.SingleCheckViewModelOperations;
using System.Reflection;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using CI.DataModel;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.View;
using Unity;
using CI.Interface;
using CI.SceneDrw2D.Controls;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.NonConformity;
using CI.ProjectData;
using GALVENO.Concrete;
using GALVENO.Concrete.SingleCheckProject.Output;
using GALVENO.Services.Concrete.ServicePointModel;
using GALVENO.UI.Services.StructModel;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.Concrete.Tool;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Ec2;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.SIA;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.GFRP;

namespace GALVENO.UI.Concrete.ServicePoint
{
  public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
  {
    /// <summary>
    /// Does nothing when there is no project or no section list. One loop over the sections builds
    /// two OR-flags, for column members and for enabled initial determination. Each check button is
    /// then shown if at least one section passes its test. With an empty list, section-based
    /// buttons collapse, DesignMember and SectionCheckDiagram stay visible, and tendons, fire
    /// resistance and fatigue depend only on viewModelOperations.
    /// </summary>
    internal void UpdateNavigatorVisibility()
    {
      if (Project != null && Project.Sections != null)
      {
        bool isColumn = false;
        bool fInitials = false;
        foreach (ISingleCheckSection section in Project.Sections)
        {
          GALVENO.Services.MemberData.Concrete.IConcreteMemberData getAttribute;
          // GetAttribute reports success through its return value, and the attribute is
          // null-checked too, so sections without concrete member data count as non-columns.
          if (section.CheckMember.GetAttribute(out getAttribute) && getAttribute != null)
          {
            isColumn = isColumn || (getAttribute.MemberType == GALVENO.StructModel.Structure.MemberType.Column);
          }
          // Only StagedSection instances carry action stages, so other section types never set the
          // initials flag.
          var sectionStaged = section as GALVENO.Concrete.SingleCheckProject.StagedSection;
          if (sectionStaged != null && sectionStaged.ActionStages != null)
          {
            fInitials = fInitials || (sectionStaged.ActionStages.InitialDetermination == GALVENO.Concrete.SingleCheckProject.InitialDetermination.Enabled);
          }
        }
        //btn Column
        BtnColumnDataVisibility = (isColumn) ? Visibility.Visible : Visibility.Collapsed;

        //btn Tendons
        BtnTendonsVisibility = viewModelOperations.AreTendonsNecessaryToPresent() ? Visibility.Visible : Visibility.Collapsed;

        //btn Beam data
        var sections = Project.Sections as IEnumerable<ISingleCheckSection>;
        // Beam data uses the same deflection-availability test as the deflection check button
        // further down, so the two always appear together.
        BtnBeamDataVisibility = sections.Any(s => viewModelOperations.IsCheckDeflectionAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn DesignMember
        BtnDesignMemberVisibility = Visibility.Visible;

        // Btn Fire resistance
        BtnFireResistanceVisibility = viewModelOperations.IsCheckFireResistanceAvailable() ? Visibility.Visible : Visibility.Collapsed;

        // Btn TimeAxis
        BtnTimeAxisVisibility = ProtectionStage() && (sections.Any(s => s is GALVENO.Services.Concrete.ServicePoint.IStagedSection) || viewModelOperations.IsCheckFatigueAvailable()) ? Visibility.Visible : Visibility.Collapsed;

        // Action stages need the stage protection to pass and at least one section implementing
        // IStagedSection.
        BtnActionStagesVisibility = ((ProtectionStage() && sections.Any(s => s is GALVENO.Services.Concrete.ServicePoint.IStagedSection))) ? Visibility.Visible : Visibility.Collapsed;

        // The non-short-circuit & calls ProtectionStage() even when fInitials is false. Both must
        // be true for the button to show.
        BtnInitialsVisibility = (ProtectionStage() & fInitials) ? Visibility.Visible : Visibility.Collapsed;

        // Btn BeamForces
        BtnBeamForcesVisibility = sections.Any(s => viewModelOperations.IsRedistAndReductAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Shear check
        BtnShearCheckVisibility = sections.Any(s => viewModelOperations.IsCheckShearAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Torsion check
        BtnTorsionCheckVisibility = sections.Any(s => viewModelOperations.IsCheckTorsionAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Interaction check
        BtnInteractionCheckVisibility = sections.Any(s => viewModelOperations.IsCheckInteractionAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Stress limitation check
        BtnStressLimitationCheckVisibility = sections.Any(s => viewModelOperations.IsCheckStressLimitationAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Deflection check
        BtnDeflectionCheckVisibility = sections.Any(s => viewModelOperations.IsCheckDeflectionAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Brittle Failure check
        BtnBrittleFailureCheckVisibility = sections.Any(s => viewModelOperations.IsCheckBrittleFailureAvailable(s, false)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Stiffness check
        BtnStiffnessCheckVisibility = sections.Any(s => viewModelOperations.IsCheckStiffnessAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn MNKappaDiagramRegion
        BtnMNKappaDiagramVisibility = sections.Any(s => viewModelOperations.IsCheckMNKappadiagramAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Fatigue check
        BtnFatigueCheckVisibility = viewModelOperations.IsCheckFatigueAvailable() ? Visibility.Visible : Visibility.Collapsed;

        // Btn SLS check
        BtnSLSCheckCheckVisibility = sections.Any(s => viewModelOperations.IsCheckSLSAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Crack Width
        BtnCrackWidthVisibility = sections.Any(s => viewModelOperations.IsCheckCrackWidthAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Detailing check
        BtnDetailingCheckVisibility = sections.Any(s => viewModelOperations.IsCheckDetailingAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Liner stress
        BtnLinearStressVisibility = sections.Any(s => viewModelOperations.IsCheckLinearStressAvailable(s)) ? Visibility.Visible : Visibility.Collapsed;

        // Btn Section Detailing Presentation
        BtnSectionCheckDiagramVisibility = Visibility.Visible;
      }
    }

    /// <summary>
    /// Picks the code-specific operations object. A code other than EC2_EN, SIA262_2013 or GFRP
    /// leaves viewModelOperations as it was.
    /// </summary>
    private void InitViewModelOperations(CountryCode code)
    {
      switch (code)
      {
        case CountryCode.EC2_EN:
          viewModelOperations = new SingleCheckViewModelOperationsEc2(this);
          break;
        case CountryCode.SIA262_2013:
          viewModelOperations = new SingleCheckViewModelOperationsSIA(this);
          break;
        case CountryCode.GFRP:
          viewModelOperations = new SingleCheckViewModelOperationsGFRP(this);
          break;
      }
    }

    /// <summary>
    /// Returns early unless the value stored under key 1007 exists and unboxes as a uint above
    /// zero, and the section list is non-empty. It then collects the issues for each section and
    /// shows them in a modal window.
    /// </summary>
    private void CheckSectionsForSmallBussines(IEnumerable<ISingleCheckSection> sections)
    {
      DE.Instance.Data.TryGetValue(1007, out object premiumFeatureVal);
      if (!(premiumFeatureVal != null && sections != null && sections.Any() && (uint)premiumFeatureVal > 0))
        return;
      var nci = new NonConformityImportItems();
      var importNonConformity = new List<INonConformityIssue>();
      foreach (var section in sections)
      {
        // Sections without a reinforced section are skipped. A two-way slab section is flagged
        // only when its member's slab type is not TwoWaySlab. Any other section is flagged when it
        // has a cross-section whose shape type is not allowed.
        if (section != null && section.ReinfSection != null)
        {
          if (section.ReinfSection.TwoWaySlabSection())
          {
            if (section.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().TwoWaySlabType != GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlab)
              AddNonconformity(typeof(NotCheckedSlabTypeInSmallBussines).GUID, section.Description, nci, importNonConformity);
          }
          else if (section.ReinfSection.CrossSection != null && !ShapeTypeHelper.IsAvailableFroSmallBusiness(section.ReinfSection.ShapeType))
            AddNonconformity(typeof(NotCheckedCssInSmallBussines).GUID, section.Description, nci, importNonConformity);
        }
      }
      // The dialog opens only if at least one issue was found. Its size is the presenter's minimum
      // plus margins: a 400×300 minimum gives a 410-wide, 320-high window, and resizing is turned
      // off.
      if (importNonConformity.Count > 0)
      {
        var placeHolderWindow = new Window();
        var importNonconformityPresenter = new GALVENO.Concrete.SingleCheckProject.ImportSEXml.ImportNonconformityPresenter();
        var vm = new GALVENO.Concrete.SingleCheckProject.ImportSEXml.ImportNonconformityVM(0, importNonConformity) { NumberSectVisibility = false };
        importNonconformityPresenter.DataContext = vm;
        placeHolderWindow.ResizeMode = ResizeMode.NoResize;
        placeHolderWindow.Height = importNonconformityPresenter.MinHeight + 20;
        placeHolderWindow.Width = importNonconformityPresenter.MinWidth + 10;
        placeHolderWindow.Title = Properties.Resources.SmallBusinnesNonConf;
        placeHolderWindow.Content = importNonconformityPresenter;
        placeHolderWindow.ShowDialog();
      }
    }

    /// <summary>
    /// Keeps one issue per nonconformity GUID in importNonConformity. The first hit adds the issue
    /// with the item name, and later hits append their names to the issue already listed. For
    /// example, three sections with disallowed shapes give one issue holding three names. Null
    /// collections, or a GUID the import items don't know, add nothing.
    /// </summary>
    private void AddNonconformity(Guid nonconfGuid, string item, NonConformityImportItems nonConfItems, IList<INonConformityIssue> importNonConformity)
    {
      if (nonConfItems == null || importNonConformity == null)
        return;
      INonConformityIssue currentProject = nonConfItems.GetNonConformityIssue(nonconfGuid);
      if (currentProject != null)
      {
        var nonConformityWithParticipant = importNonConformity.FirstOrDefault(x => x.GetType().GUID == nonconfGuid);
        if (nonConformityWithParticipant == null)
        {
          (currentProject as INonConformityImportIssue).AddItemName(item);
          importNonConformity.Add(currentProject);
        }
        else
        {
          (nonConformityWithParticipant as INonConformityImportIssue).AddItemName(item);
        }
      }
    }

    /// <summary>
    /// Null defaults skip the dialog entirely.
    /// </summary>
    private void DefaultDataNewProject(GALVENO.Services.Concrete.IConcreteProjectDefaults projectDefaults, object project, IContainerStorage contStorage)
    {
      if (projectDefaults != null)
      {
        // The MPRL manager from the defaults is registered only if none is registered yet, so a
        // later call keeps the first instance.
        var mainView = container.Resolve<Window>("MainView");
        if (!container.IsRegistered<SyneLin.MPRL.IMprlManager>())
          container.RegisterInstance<SyneLin.MPRL.IMprlManager>(projectDefaults.MprlManager);

        var mprlItemToProject = new UI.StructModel.Libraries.LibraryUI.MprlItemToProjectControl(container, projectDefaults.ProjectData.Code);
        var memberType = new GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.MemberTypeViewModel(projectDefaults.ProjectDataConcrete, projectDefaults.ProjectData, contStorage, new GALVENO.Concrete.SingleCheckProject.RcsModeler() { Functionality = new List<GALVENO.Concrete.SingleCheckProject.RcsFuncion> { GALVENO.Concrete.SingleCheckProject.RcsFuncion.Section } }, mprlItemToProject);
        // The editor is modal, owned by the main view and has no cancel button. memberType is
        // released only after the dialog closes.
        var dialogNewProject = new GALVENO.UI.Common.PropEditDialog(contStorage, container, memberType, false, LimitValueProvider, mainView);
        dialogNewProject.CancelBtnVisibility = false;
        dialogNewProject.ShowDialog();
        memberType.Release();
      }
    }

    /// <summary>
    /// New projects can be created only in stand-alone mode.
    /// </summary>
    private bool CanNewProject(object arg)
    {
      return this.IsStandAloneRCS;
    }

    /// <summary>
    /// The obj argument is not used. With a project open, the prompt defaults to No. Yes saves and
    /// stops if saving fails, Cancel stops, and No goes on without saving.
    /// </summary>
    private void OpenProject(object obj)
    {
      var modelControler = container.Resolve<Window>("MainView") as IModelControl;
      if (Project != null)
      {
        MessageBoxResult messageBoxResult = MessageBoxResult.No;
        if (string.IsNullOrEmpty(project.ProjectFileName))
          messageBoxResult = MessageBox.Show(Properties.Resources.SaveNoNameProjectQuestion, Properties.Resources.OpenFileDialogTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.No);
        else
          messageBoxResult = MessageBox.Show(string.Format(Properties.Resources.SaveProjectQuestion, " " + project.ProjectFileName),
          Properties.Resources.OpenFileDialogTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.No);
        if (messageBoxResult == MessageBoxResult.Yes)
        {
          if (!SaveProject())
          {
            return;
          }
        }
        else if (messageBoxResult == MessageBoxResult.Cancel)
        {
          return;
        }
      }
      var openFileDialog = new OpenFileDialog
      {
        Filter = Properties.Resources.OpenSaveFileDialogFilter,
        Title = Properties.Resources.OpenFileDialogTitle,
        Multiselect = false
      };
      // Cancelling the file dialog returns before the current project is closed, so it stays
      // loaded.
      bool? execResult = openFileDialog.ShowDialog();
      if (!execResult.GetValueOrDefault())
      {
        return;
      }
      // Closing, deleting the autosave backup, clearing the selection and detaching the main
      // view's container storage all happen before the new file is read.
      if (Project != null)
        Project.Close();
      DeleteAutoSafeBackupFile();
      DeleteAllSelection();
      modelControler.ContainerStorage = null;
      OpenProjectFromFile(openFileDialog.FileName);
    }

    /// <summary>
    /// obj is turned into the file path with ToString. The prompt here defaults to Cancel instead
    /// of No. Unlike OpenProject, this path neither deletes the autosave backup nor clears
    /// ContainerStorage.
    /// </summary>
    private void OpenRecentProject(object obj)
    {
      if (Project != null)
      {
        MessageBoxResult messageBoxResult = MessageBoxResult.Cancel;
        if (string.IsNullOrEmpty(project.ProjectFileName))
          messageBoxResult = MessageBox.Show(Properties.Resources.SaveNoNameProjectQuestion, Properties.Resources.OpenFileDialogTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
        else
          messageBoxResult = MessageBox.Show(string.Format(Properties.Resources.SaveProjectQuestion, " " + project.ProjectFileName),
          Properties.Resources.OpenFileDialogTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
        if (messageBoxResult == MessageBoxResult.Yes)
        {
          if (!SaveProject())
          {
            return;
          }
        }
        else if (messageBoxResult == MessageBoxResult.Cancel)
        {
          return;
        }
        // The current project is closed before OpenProjectFromFile checks that the recent path
        // still exists.
        Project.Close();
      }
      DeleteAllSelection();
      OpenProjectFromFile(obj.ToString());
    }

    /// <summary>
    /// Opening a recent project is always allowed.
    /// </summary>
    private bool CanOpenRecentProject(object arg)
    {
      return true;
    }

    public bool OpenProjectFromFile(string fileName)
    {
      // A missing path shows an error, then offers a file dialog prefilled with that path. Open
      // recursively whatever the user picks, and report whether that open succeeded.
      if (!File.Exists(fileName))
      {
        MessageBox.Show(string.Format(Properties.Resources.FileNotFound, fileName),
          Properties.Resources.OpenFileDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog
        {
          Filter = Properties.Resources.OpenSaveFileDialogFilter,
          Title = Properties.Resources.OpenFileDialogTitle,
          Multiselect = false,
          FileName = fileName
        };
        var execResult = openFileDialog.ShowDialog();
        if (!execResult.GetValueOrDefault())
        {
          return false;
        }
        return OpenProjectFromFile(openFileDialog.FileName);
      }

      (RegionManager.Regions["PropertyRegion"].Views.First() as Control).DataContext = null;

      // Set only for .rcs/.xml files and passed to LoadResultsAsync at the end.
      bool isOldFileRCS = false;
      try
      {

        var extensionFile = Path.GetExtension(fileName).ToLower();
        // The extension is lower-cased, so ".NORRIVIO" also matches. .norrivio is read as a model
        // file, while .rcs and .xml go through the XML reader and count as old RCS files. Any
        // other extension leaves Project unchanged.
        if (extensionFile == ".norrivio")
        {
          var factory = container.Resolve<IModelFactory>();
          Project = factory.ReadModelFromFile(fileName) as GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
        }
        else if (extensionFile == ".rcs" || extensionFile == ".xml")
        {
          var factory = container.Resolve<IModelFactory>();
          Project = factory.ReadModelFromXMLFile(fileName) as GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
          isOldFileRCS = true;
        }
      }
      catch (Exception err)
      {
        // After a read error, the whole OpenProject flow restarts, including the save prompt. This
        // call still returns false whatever the retry does.
        MessageBox.Show(string.Format("{0}", err.Message),
        Properties.Resources.OpenFileDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        OpenProject(fileName);
        return false;
      }

      // When both 1D and 2D protection fail, an error names the supported code: SIA 262 for SIA
      // projects, EN 1992-1-1 for any other code. Loading still continues.
      if (!Protection1D() && !Protection2D())
      {
        var supportedCode = (Project.ProjectData.Code == CountryCode.SIA262_2013) ? GALVENO.UI.Services.Properties.Resources.SIA262 : GALVENO.UI.Services.Properties.Resources.CodeEN1992_1_1;
        MessageBox.Show(string.Format(Properties.Resources.OpenFileProtectionError, fileName, supportedCode),
        Properties.Resources.OpenFileDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      }

      // The enumerator only peeks at the first section. Bindings are refreshed even for an empty
      // list, but a section is selected only if one exists.
      if (Project.Sections != null)
      {
        var e = Project.Sections.GetEnumerator();
        bool hasSection = e.MoveNext();
        SetSectionBinding();
        if (hasSection)
          SectionsViewModel.SelectSection((e.Current as ISingleCheckSection).Id);
      }
      // Sections that lack document settings get new ones from the project's factory, described by
      // the section's description. Existing settings are left as they are.
      foreach (ISingleCheckSection section in Project.Sections)
      {
        if (section.ReportSetting.SectionDocumentSettings == null)
        {
          section.ReportSetting.SectionDocumentSettings = Project.SingleCheckFactory.CreateSectionDocumentSettings() as GALVENO.Concrete.SingleCheckProject.Protocol.SectionDocumentSetting;
          section.ReportSetting.SectionDocumentSettings.SectDocSettingDescription = section.Description;
        }
      }

      // The main view's container storage now points at the loaded project's storage.
      var modelControler = container.Resolve<Window>("MainView");
      (modelControler as IModelControl).ContainerStorage = Project.ContainerStorage;


      // Calculators are rebuilt and all section results are cleared. Results come back later
      // through LoadResultsAsync.
      viewModelOperations.InitializeCalculators();
      Project.DeleteResultAllSections();

      // The selected section's member and reinforced section are remembered. The dependent
      // commands are told to re-query CanExecute so their enabled state follows the new selection.
      if (SelectedSingleCheckSection != null)
      {
        LastCheckMember = SelectedSingleCheckSection.CheckMember;
        LastReinforcedSection = SelectedSingleCheckSection.ReinfSection;
        NavigateCssCommand.RaiseCanExecuteChanged();
        NavigateChecksCommand.RaiseCanExecuteChanged();
        CalculationCommand.RaiseCanExecuteChanged();
        InternalForcesCommand.RaiseCanExecuteChanged();
        NavigateCommand.RaiseCanExecuteChanged();
      }
      // The presentation returns to the Sections state. Only the Sections navigator button is
      // published as enabled.
      controlerState = GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Sections;

      NavigatorSetting msg = new NavigatorSetting(ButtonEnabledEnum.Sections, ButtonEnabledEnum.None, ButtonEnabledEnum.None);
      eventAggregator.GetEvent<GALVENO.UI.Common.ResetControlEvent>().Publish(msg);
      // The status bar text block is looked up by name. The null check skips the message if it
      // can't be found.
      var statusBarTxt = CommonUIHelper.FindChild<TextBlock>(RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control, "statusBarTxt"
        ) as TextBlock;
      if (statusBarTxt != null)
      {
        string txt = string.Format(Properties.Resources.FileLoadedMsg, Path.GetFileName(fileName));
        statusBarTxt.Text = txt;
      }

      // The path goes into the recent list and onto the project before results load. The window
      // title and bindings are refreshed, and autosaving is turned back on.
      SetAsRecentFile(fileName);
      Project.ProjectPathName = fileName;
      LoadResultsAsync(isOldFileRCS);
      if (modelControler != null)
      {
        modelControler.Title = WindowTitle;
      }

      OnPropertyChanged("Project");
      OnPropertyChanged("SelectedSingleCheckSection");

      EnableAutosaving();

      return true;
    }

    /// <summary>
    /// Opening from a file dialog is allowed only in stand-alone mode.
    /// </summary>
    private bool CanOpenProject(object arg)
    {
      return this.IsStandAloneRCS;
    }

    /// <summary>
    /// The IS info is updated before anything is written. An unnamed project is routed to Save As.
    /// Otherwise the lower-cased extension of the current file name picks the save format.
    /// </summary>
    private void SaveProject(object obj)
    {
      ISTools.UpdateISInfo(Project);
      if (string.IsNullOrEmpty(project.ProjectFileName))
      {
        SaveProjectAs(obj);
        return;
      }

      var extensionFile = Path.GetExtension(project.ProjectFileName).ToLower();
      SaveProjectData(extensionFile);

    }

    /// <summary>
    /// Saving is allowed in stand-alone, plugin, BLR-plugin and TD modes.
    /// </summary>
    private bool CanSaveProject(object arg)
    {
      return this.IsStandAloneRCS || this.IsRCSFromPlugin || this.IsRCSFromBLRPlugin || this.IsRCSFromTD;
    }

    /// <summary>
    /// Raising the Project change afterwards lets bindings pick up a new file name or path.
    /// </summary>
    private void SaveProjectAs(object obj)
    {
      SaveProjectAs();
      OnPropertyChanged("Project");
    }

    /// <summary>
    /// Save As is always allowed.
    /// </summary>
    private bool CanSaveProjectAs(object arg)
    {
      return true;
    }

    private void SaveProjectData(string extension, bool saveRCS = false)
    {
      // Extensions other than .norrivio, .rcs and .xml save nothing.
      if (extension == ".norrivio")
        SaveProjectDataPerst(saveRCS);
      else if (extension == ".rcs" || extension == ".xml")
      {
        SaveProjectDataXml(saveRCS);
      }
    }

    /// <summary>
    /// The saveRCS flag is checked before the TD branch, so a TD session asking for saveRCS takes
    /// the XML path.
    /// </summary>
    private void SaveProjectDataXml(bool saveRCS = false)
    {
      try
      {
        if (this.IsStandAloneRCS || this.IsRCSFromPlugin || this.IsRCSFromBLRPlugin || saveRCS)
        {
          // A fresh GUID stamps the project for this save and is reset to Guid.Empty right after
          // the save call. Then the path goes to the recent list and autosaving is enabled again.
          Project.SavedProjectStamp = Guid.NewGuid();
          SaveDataXMLAsync();
          Project.SavedProjectStamp = Guid.Empty;
          SetAsRecentFile(Project.ProjectPathName);
          EnableAutosaving();
        }
        else if (this.IsRCSFromTD)
        {
          // In TD mode the RCS modeler saves the data itself, and the recent list and autosaving
          // are left alone.
          Project.RcsModeler.Save();
        }
      }
      catch (Exception err)
      {
        // On an exception the error is shown and the method returns, so the status bar does not
        // report a save.
        MessageBox.Show(err.Message, Properties.Resources.SaveFileDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }

      // On success the status bar shows the saved file's name, if that text block exists.
      var statusBarTxt = CommonUIHelper.FindChild<TextBlock>(RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control, "statusBarTxt"
        ) as TextBlock;
      if (statusBarTxt != null)
      {
        string txt = string.Format(Properties.Resources.FileSavedMsg, Path.GetFileName(Project.ProjectFileName));
        statusBarTxt.Text = txt;
      }
    }
  }
}
