/*
 * Carries out the single-check view model's commands that edit the selected section's reinforced
 * cross-section. These commands delete, explode, import or export reinforcement, tendons and
 * openings, switch dimension-line styles, shift the origin, edit covers and protocol settings, and
 * save the project. Most editing handlers share one path: they check that the section and the
 * targeted item exist, ask a Yes/No question, and change the data through the reinforced section.
 * They then call DeleteResultsEvent so results from the old data are dropped, and refresh the view
 * or command states. The fields actSelectedReinfGroup, actSelectedStirrup,
 * actSelectedLoopedBarLayer and actSelectedOpening decide what a "selected" operation acts on. The
 * command parameter string picks the variant, and every Can... predicate here returns true, so the
 * handlers guard against missing data themselves.
 */
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Unity;
using Window = System.Windows.Window;
using Control = System.Windows.Controls.Control;

namespace GALVENO.UI.Concrete.ServicePoint
{

  public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
  {
    /// <summary>
    /// Saves in one of two ways, depending on how the section editor runs. Stand-alone and plugin
    /// modes, or a true saveRCS, write project data through SaveDataAsync, record the path as a
    /// recent file and re-enable autosaving. TD mode hands the save to the RcsModeler. The status
    /// bar message is written only after the try block finishes without an exception.
    /// </summary>
    private void SaveProjectDataPerst(bool saveRCS = false)
    {
      try
      {
        if (IsStandAloneRCS || IsRCSFromPlugin || IsRCSFromBLRPlugin || saveRCS)
        {
          // A fresh stamp is set on the project only around the SaveDataAsync call and is reset to
          // Guid.Empty right after it, so the stamp is not left on the project.
          Guid projectStamp = Guid.NewGuid();
          Project.SavedProjectStamp = projectStamp;
          SaveDataAsync();
          Project.SavedProjectStamp = Guid.Empty;
          SetAsRecentFile(Project.ProjectPathName);
          EnableAutosaving();
        }
        else if (IsRCSFromTD)
        {
          // In TD mode no recent-file entry is made and autosaving is not touched; only the
          // modeler's own save runs.
          Project.RcsModeler.Save();
        }
      }
      catch (Exception excp)
      {
        // The return keeps the "file saved" status text from being shown after a failed save.
        MessageBox.Show(excp.Message, Properties.Resources.SaveFileDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }

      // The text block is looked up by name inside the MainStatusBar view of the StatusBarRegion;
      // when it is not found, the message is skipped silently.
      TextBlock sBarTxt = CommonUIHelper.FindChild<TextBlock>(RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control, "statusBarTxt");
      if (sBarTxt is not null)
      {
        // Only the file name part of ProjectFileName goes into the message, so a path ending in
        // "Beam.prj" shows just "Beam.prj".
        string txt = string.Format(Properties.Resources.FileSavedMsg, Path.GetFileName(Project.ProjectFileName));
        sBarTxt.Text = txt;
      }
    }

    #region CssOperations
    /// <summary>
    /// The parameter "RemoveAll" clears all longitudinal groups, stirrups and looped bars at once.
    /// "RemoveSelected" removes one item, checked in this order: the selected group if it is a bar
    /// layer, else the selected looped bar layer, else the selected stirrup. Any other parameter
    /// changes nothing. result starts as No, so every path without a confirmed Yes skips the
    /// results reset at the end.
    /// </summary>
    private void DeleteAllReinf(object obj)
    {
      if (SelectedSingleCheckSection.ReinfSection != null)
      {
        var reinfSect = SelectedSingleCheckSection.ReinfSection;
        MessageBoxResult result = MessageBoxResult.No;
        // vse ve skupine
        if ((obj as string) == "RemoveAll")
        {
          // The question is asked only when there is something to delete; with empty lists nothing
          // happens and no dialog appears.
          if ((reinfSect.LongReinf.Groups.Count > 0) ||
              (reinfSect.ShearReinf.Stirrups.Count > 0) ||
              (reinfSect.ShearReinf.LoopedBars.Count > 0)
             )
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteAllReinf, Properties.Resources.DeleteAllReinfTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
              reinfSect.DeleteAllReinforcement(true, true, true);
          }
        }
        // vybrane z aktualni skupiny
        else if (obj as string == "RemoveSelected")
        {
          // Because of this check order, a selected bar-layer group takes priority, and a selected
          // looped bar or stirrup is then ignored.
          if ((actSelectedReinfGroup != null) && actSelectedReinfGroup.IsReinfBarLayer())
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteSelLongReinfLayer, Properties.Resources.DeleteSelLongReinfLayerTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
              var noSection = new NonConformityInSection();
              // The section deletes by position, so the selected group object is turned into its
              // index in LongReinf.Groups; the fresh NonConformityInSection object is not read
              // afterwards here.
              reinfSect.DeleteReinfLayer(reinfSect.LongReinf.Groups.IndexOf(actSelectedReinfGroup), Project.ConcreteSetup, noSection);
            }
          }
          else if ((reinfSect.ShearReinf.LoopedBars.Count > 0) && (actSelectedLoopedBarLayer != null))
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteSelLoopedBar, Properties.Resources.DeleteSelLoopedBarTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
              reinfSect.DeleteLoopedBarLayer(actSelectedLoopedBarLayer);
            }
          }
          else if ((reinfSect.ShearReinf.Stirrups.Count > 0) && (actSelectedStirrup != null))
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteSelStirrup, Properties.Resources.DeleteSelStirrupTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
              var noSection = new NonConformityInSection();
              // The stirrup is likewise passed by its index in ShearReinf.Stirrups, together with
              // the concrete setup and a new non-conformity object.
              reinfSect.DeleteStirrup(reinfSect.ShearReinf.Stirrups.IndexOf(actSelectedStirrup), true, Project.ConcreteSetup, noSection);
            }
          }
        }
        // ulozeni a prepocitani rezu
        if (result == MessageBoxResult.Yes)
        {
          // Only after a confirmed deletion are the old results dropped and the visibility
          // bindings refreshed.
          reinfSect.DeleteResultsEvent();
          NotifyVisibilityChanged();
        }
      }
    }

    private bool CanDeleteAllReinf(object arg)
    {
      return true;
    }

    /// <summary>
    /// Follows the same pattern as DeleteAllReinf, but for tendon layers and tendon duct layers.
    /// "RemoveSelected" first tries the selected group as a tendon layer, then as a duct layer, and
    /// deletes it by its index in the matching list.
    /// </summary>
    private void RemoveTendon(object obj)
    {
      if (SelectedSingleCheckSection.ReinfSection != null)
      {
        IReinforcedSection reinfSect = SelectedSingleCheckSection.ReinfSection;
        MessageBoxResult result = MessageBoxResult.No;
        // vse ve skupine
        if ((obj as string) == "RemoveAll")
        {
          if (reinfSect.TendonLayers.Count > 0 || reinfSect.TendonDuctLayers.Count > 0)
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteAllTendonAndDuct, Properties.Resources.DeleteAllTendonAndDuctTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            // Unlike the three-flag call in DeleteAllReinf, this call passes false for the first
            // four flags and true for the last two.
            if (result == MessageBoxResult.Yes)
              reinfSect.DeleteAllReinforcement(false, false, false, false, true, true);
          }
        }
        // vybrane z aktualni skupiny
        else if ((obj as string) == "RemoveSelected")
        {
          if (reinfSect.TendonLayers.Count > 0 && actSelectedReinfGroup != null && actSelectedReinfGroup.IsTendonLayer())
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteSelTendon, Properties.Resources.DeleteSelTendonTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
              reinfSect.DeleteTendonLayer(reinfSect.TendonLayers.IndexOf(actSelectedReinfGroup));
            }
          }
          else if (reinfSect.TendonDuctLayers.Count > 0 && actSelectedReinfGroup != null && actSelectedReinfGroup.IsTendonDuctLayer())
          {
            result = MessageBox.Show(
              Properties.Resources.DeleteSelTendonDuct, Properties.Resources.DeleteSelTendonDuctTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
              reinfSect.DeleteTendonDuctLayer(reinfSect.TendonDuctLayers.IndexOf(actSelectedReinfGroup));
            }
          }
        }
        // ulozeni a prepocitani rezu
        if (result == MessageBoxResult.Yes)
        {
          reinfSect.DeleteResultsEvent();
          NotifyVisibilityChanged();
          // Besides the view refresh, the checks navigation command is asked to re-query
          // CanExecute here, which the reinforcement deletion does not do.
          NavigateChecksCommand.RaiseCanExecuteChanged();
        }
      }
    }
    private bool CanRemoveTendon(object arg)
    {
      return true;
    }

    /// <summary>
    /// Only uniform or non-uniform bar groups can be exploded; any other group type, an empty group
    /// list or no selection does nothing and shows no dialog.
    /// </summary>
    private void ExplodeReinfLayer(object obj)
    {
      if ((SelectedSingleCheckSection.ReinfSection != null) &&
          (SelectedSingleCheckSection.ReinfSection.LongReinf != null) &&
          (SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0) &&
          (actSelectedReinfGroup != null))
      {
        if ((actSelectedReinfGroup is ReinfBarsGroupUniform) || (actSelectedReinfGroup is ReinfBarsGroupNonUniformBase))
        {
          MessageBoxResult result = MessageBoxResult.No;
          result = MessageBox.Show(
            Properties.Resources.ExplodeReinfLayer, Properties.Resources.ExplodeReinfLayerTitle,
            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
          if (result == MessageBoxResult.Yes)
          {
            // The group is passed by its index in LongReinf.Groups, and results are dropped before
            // the view is redrawn with the same command parameter.
            SelectedSingleCheckSection.ReinfSection.ExplodeLongBarsLayer(SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.IndexOf(actSelectedReinfGroup), true);
            SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
            UpdateView(obj);
          }
        }
      }
    }
    private bool CanExplodeReinfLayer(object arg)
    {
      return true;
    }

    /// <summary>
    /// Splits the selected stirrup, found by its index in ShearReinf.Stirrups, after confirmation.
    /// Besides the view, it also refreshes the cross-section properties under the "CssStirrup" key.
    /// </summary>
    private void ExplodeStirrupVertexes(object obj)
    {
      if ((SelectedSingleCheckSection.ReinfSection != null) &&
          (SelectedSingleCheckSection.ReinfSection.ShearReinf != null) &&
          (SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0) &&
          (actSelectedStirrup != null))
      {
        MessageBoxResult result = MessageBoxResult.No;
        result = MessageBox.Show(
          Properties.Resources.ExplodeStirrupVert, Properties.Resources.ExplodeStirrupVertTitle,
          MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
        if (result == MessageBoxResult.Yes)
        {
          SelectedSingleCheckSection.ReinfSection.ExplodeStirrupVertexes(SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.IndexOf(actSelectedStirrup));
          SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
          UpdateView(obj);
          UpdateCrossSectionProperties("CssStirrup");
        }
      }
    }
    private bool CanExplodeStirrupVertexes(object arg)
    {
      return true;
    }

    /// <summary>
    /// The parameter picks the target: "ExplodeTendon" needs a selected ITendonLayerUniform, and
    /// "ExplodeTendonDuct" needs a selected TendonDuctLayerUniform. Any other string, or a
    /// selection of another type, does nothing.
    /// </summary>
    private void ExplodeTendon(object obj)
    {
      if ((obj as string) == "ExplodeTendon")
      {
        if ((SelectedSingleCheckSection.ReinfSection != null) &&
            (SelectedSingleCheckSection.ReinfSection.TendonLayers != null) &&
            (SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0) &&
            (actSelectedReinfGroup != null) &&
            (actSelectedReinfGroup is ITendonLayerUniform))
        {
          MessageBoxResult result = MessageBoxResult.No;
          result = MessageBox.Show(
            Properties.Resources.ExplodeTendon, Properties.Resources.ExplodeTendonTitle,
            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
          if (result == MessageBoxResult.Yes)
          {
            // The tendon layer is located by its index in TendonLayers, not in the longitudinal
            // group list.
            SelectedSingleCheckSection.ReinfSection.ExplodeTendonLayer(SelectedSingleCheckSection.ReinfSection.TendonLayers.IndexOf(actSelectedReinfGroup), true);
            SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
            UpdateView(obj);
          }
        }
      }
      else
      if ((obj as string) == "ExplodeTendonDuct")
      {
        if ((SelectedSingleCheckSection.ReinfSection != null) &&
            (SelectedSingleCheckSection.ReinfSection.TendonDuctLayers != null) &&
            (SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0) &&
            (actSelectedReinfGroup != null) &&
            (actSelectedReinfGroup is TendonDuctLayerUniform))
        {
          MessageBoxResult result = MessageBoxResult.No;
          result = MessageBox.Show(
            Properties.Resources.ExplodeTendonDuct, Properties.Resources.ExplodeTendonDuctTitle,
            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
          if (result == MessageBoxResult.Yes)
          {
            // As in the tendon branch, splitting a duct layer resets the results.
            SelectedSingleCheckSection.ReinfSection.ExplodeTendonDuctLayer(SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.IndexOf(actSelectedReinfGroup), true);
            SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
            UpdateView(obj);
          }
        }
      }
    }
    private bool CanExplodeTendon(object arg)
    {
      return true;
    }
    #region WriteReinfSectionToFile

    /// <summary>
    /// Writes the text that the reinforced section produces for the given parameter into a file the
    /// user picks. The method returns silently when there is no section, or when a section that is
    /// not a two-way slab has no CrossSection.
    /// </summary>
    private void ExportReinfSect(object obj)
    {
      if (SelectedSingleCheckSection.ReinfSection == null)
      {
        return;
      }

      if (!SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection() && SelectedSingleCheckSection.ReinfSection.CrossSection == null)
      {
        return;
      }
      Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog()
      {
        Filter = Properties.Resources.WriteReinfSectionToFileFilter,
        Title = Properties.Resources.WriteReinfSectionToFileTitle
      };
      // ShowDialog returns a nullable bool, and only an explicit true goes on. A cancelled or
      // closed dialog writes nothing.
      bool? result = dlg.ShowDialog();
      if (result == true)
      {
        var str = SelectedSingleCheckSection.ReinfSection.ExportReinfSect(obj);
        // File.WriteAllText overwrites an existing file of the same name.
        File.WriteAllText(dlg.FileName, str);
      }
    }
    private bool CanExportReinfSect(object arg)
    {
      return true;
    }
    #endregion

    #region ReadReinfSectionFromFile
    /// <summary>
    /// Runs the post-import steps only when ImportCompleteCss reports success. A cancelled
    /// question, no chosen file or a missing section returns false and leaves the section and
    /// commands as they were.
    /// </summary>
    private void ImportReinfSect(object obj)
    {
      if (ImportCompleteCss(obj))
      {
        SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();

        // The member type from the checked member's concrete member data drives shape recognition
        // of the newly imported geometry.
        var concMemberdata = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
        SelectedSingleCheckSection.ReinfSection.AutoRecognizeShapeType(concMemberdata.MemberType);

        // tempReinfSection is cleared before the command states are refreshed, so the navigation
        // and calculation commands re-query against the imported data.
        tempReinfSection = null;
        NavigateCssCommand.RaiseCanExecuteChanged();
        MakeVisibilityActTab();
        UpdateView(null);
        NavigateChecksCommand.RaiseCanExecuteChanged();

        CalculationCommand.RaiseCanExecuteChanged();
        NavigateCommand.RaiseCanExecuteChanged();
      }
    }

    private bool CanImportReinfSect(object arg)
    {
      return true;
    }
    /// <summary>
    /// Returns the chosen path only when the user confirmed and the file exists at that moment;
    /// otherwise it returns null, which the caller treats as a cancel.
    /// </summary>
    private static string OpenFile(string filter, string title)
    {
      Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog()
      {
        Filter = filter,
        Title = title,
        Multiselect = false
      };
      bool? result = dlg.ShowDialog();

      return (result == true) && System.IO.File.Exists(dlg.FileName) ? dlg.FileName : null;
    }

    /// <summary>
    /// Decides which parts of a file import replace existing data, then runs the importer.
    /// "Complete" and "Css" ask one Yes/No question when any shape, reinforcement or tendon exists;
    /// No aborts, and both import flags become true. "Reinf" and "Tendon" abort without a shape,
    /// and use Yes/No/Cancel: Yes sets the flag, No goes on with it false, and Cancel aborts. With
    /// nothing existing or another parameter, the flags stay false and the parameter itself is
    /// passed to the importer.
    /// </summary>
    private bool ImportCompleteCss(object obj)
    {
      // Check type of operation
      if (SelectedSingleCheckSection == null || SelectedSingleCheckSection.ReinfSection == null)
      {
        return false;
      }

      // The shape exists for a two-way slab when its thickness is above zero with a 1e-10
      // tolerance, otherwise when a cross-section with at least one component is present.
      bool existShape = SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection() ? GALVENO.Extension.IsGreater(SelectedSingleCheckSection.ReinfSection.TwoWaySlabThickness(), 0.0, 1e-10) :
        SelectedSingleCheckSection.ReinfSection.CrossSection != null && SelectedSingleCheckSection.ReinfSection.CrossSection.Components.Items.Count > 0;
      // These two flags decide whether the "Reinf" and "Tendon" branches ask at all; with no
      // existing reinforcement, "Reinf" goes straight to the file dialog.
      bool existReinf = SelectedSingleCheckSection.ReinfSection.ExistReinforcement();
      bool existTendon = SelectedSingleCheckSection.ReinfSection.ExistTendon();

      bool importReinf = false,
           importTendon = false;

      // current operation is from menu option 'Complete'
      if (obj.ToString() == "Complete" || obj.ToString() == "Css")
      {
        // if work is already defined
        if (existShape || existReinf || existTendon)
        {
          string messText = (obj.ToString() == "Complete") ? Properties.Resources.ImportCompleteCssMess : Properties.Resources.ImportCssShapeMess;
          MessageBoxResult res = MessageBoxResult.Yes;
          // Unlike the deletion prompts, these import questions default to Yes.
          res = MessageBox.Show(
              messText, Properties.Resources.ImportCompleteCssTitle,
              MessageBoxButton.YesNo, MessageBoxImage.Question, res);
          if (res == MessageBoxResult.No)
            return false;
        }
        // "Css" sets both flags just like "Complete"; only the message text differs between them.
        importReinf = importTendon = true;
      }
      // operation reinforcement or tendon
      else if (obj.ToString() == "Reinf" && existReinf)
      {
        if (!existShape)
          return false;
        MessageBoxResult res = MessageBoxResult.Yes;
        res = MessageBox.Show(
            Properties.Resources.ImportReinforcementMess, Properties.Resources.ImportCompleteCssTitle,
            MessageBoxButton.YesNoCancel, MessageBoxImage.Question, res);
        if (res == MessageBoxResult.Cancel)
          return false;
        // With No the import still goes ahead, but with importReinf false; for example, answering
        // No here still opens the file dialog.
        importReinf = res == MessageBoxResult.Yes;
      }
      else if (obj.ToString() == "Tendon" && existTendon)
      {
        if (!existShape)
          return false;
        MessageBoxResult res = MessageBoxResult.Yes;
        res = MessageBox.Show(
            Properties.Resources.ImportTendonMess, Properties.Resources.ImportCompleteCssTitle,
            MessageBoxButton.YesNoCancel, MessageBoxImage.Question, res);
        if (res == MessageBoxResult.Cancel)
          return false;
        importTendon = res == MessageBoxResult.Yes;
      }
      string strFName = OpenFile(Properties.Resources.ReadReinfSectFileFilter,
        Properties.Resources.ReadReinfSectFileTitle);

      if (strFName == null)
        return false;

      // Besides the chosen flags, the importer receives the parameter string, whether tendon
      // import is available and the default bent-up distance.
      NavFileImporter.ImportCompleteCss(Project, SelectedSingleCheckSection.ReinfSection, strFName, importReinf, importTendon, true, obj, viewModelOperations.IsImportTendonAvailable(), GetDefaultBentUpDistance());

      return true;
    }
    #endregion ReadReinfSectionFromFile

    #region CreateOpening
    /// <summary>
    /// Create Opening - opening is in cross-section component libray
    /// </summary>
    /// <param name="obj">parameters - shape type</param>
    private void CreateOpening(object obj)
    {
      // The parameter picks the opening shape: "General", "Rectangle" or "ShapeO". Any other value
      // returns before a dialog appears. The starting cover is the remembered openingsCover when
      // one is set; otherwise it comes from the section's edge cover, queried with -1, -1.
      GALVENO.UI.Geometry.OpeningGeneralShapeVM openingVM = null;
      // Cover                
      double cover = openingsCover.HasValue ? (openingsCover.Value) : SelectedSingleCheckSection.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(-1, -1);
      if (obj.ToString() == "General")
        openingVM = new GALVENO.UI.Geometry.OpeningGeneralShapeVM(SelectedSingleCheckSection.ReinfSection.CrossSection, cover, null);
      // These are separate ifs rather than else-ifs; since the three strings differ, at most one
      // of them assigns the view model.
      if (obj.ToString() == "Rectangle")
        openingVM = new GALVENO.UI.Geometry.OpeningRectangleVM(SelectedSingleCheckSection.ReinfSection.CrossSection, cover, null);
      if (obj.ToString() == "ShapeO")
        openingVM = new GALVENO.UI.Geometry.OpeningShapeOVM(SelectedSingleCheckSection.ReinfSection.CrossSection, cover, null);

      if (openingVM == null)
        return;

      // The main window is resolved by the name "MainView" from the container and becomes the
      // owner of the edit dialog.
      Window mainView = container.Resolve<Window>("MainView");
      var editDialog = new PropEditDialog(Project.ContainerStorage, container, openingVM,
      false, limitValueProvider, mainView);

      var ret = editDialog.ShowDialog();
      if (ret.HasValue && ret.Value)
      {
        // Half of the cover confirmed in the dialog is remembered for the next opening; for
        // example, a confirmed 0.06 makes the next dialog start at 0.03.
        openingsCover = openingVM.Cover / 2;
        SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
        MakeVisibilityActTab();
        UpdateCrossSectionProperties("CssShape");
        UpdateView(null);
      }
    }
    private bool CanCreateOpening(object arg)
    {
      return true;
    }
    #endregion CreateOpening

    #region DeleteOpening
    /// <summary>
    /// Delete Opening - delete opening from cross-section component library
    /// </summary>
    /// <param name="obj">not used</param>
    private void DeleteOpening(object obj)
    {
      // Needs a section with a cross-section and a selected opening. The view is refreshed and the
      // selection cleared only when the section reports the opening as deleted; a false result
      // keeps the selection.
      if ((SelectedSingleCheckSection.ReinfSection != null) && (SelectedSingleCheckSection.ReinfSection.CrossSection != null) && (actSelectedOpening != null))
      {
        MessageBoxResult result = MessageBoxResult.No;
        result = MessageBox.Show(
          Properties.Resources.DeleteSelOpening, Properties.Resources.DeleteSelOpeningTip,
          MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
        if (result == MessageBoxResult.Yes)
        {
          if (SelectedSingleCheckSection.ReinfSection.DeleteOpening(actSelectedOpening))
          {
            SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
            UpdateView(null);
            actSelectedOpening = null;
          }
        }
      }
    }
    private bool CanDeleteOpening(object arg)
    {
      return true;
    }
    #endregion DeleteOpening

    #region OnOffBarsDimStyle
    /// <summary>
    /// On/Off the drawing of dimension lines for ReinforcedSection
    /// </summary>
    /// <param name="obj">parameter - DimStyle type</param>
    private void OnOffBarsDimStyle(object obj)
    {
      // variants to switch off all dim. lines types; if any is selected to switch on standard type
      if (obj.ToString() == "NotDraw")
      {
        // Each branch only ever sets a flag to true; any effect on the other flags is left to the
        // setting object. Setting a flag that is already true is skipped.
        if (!SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.NotDraw)
        {
          SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.NotDraw = true;
        }
      }
      else
      if (obj.ToString() == "AnyDimLines")
      {
        // "AnyDimLines" works as a toggle. If Standard or Stationing is on, it sets NotDraw;
        // otherwise it sets Standard. For example, with Stationing on, a click sets NotDraw.
        if ((SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Standard) || (SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Stationing))
        {
          SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.NotDraw = true;
        }
        else
        {
          SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Standard = true;
        }
      }
      else
      if (obj.ToString() == "Standard")
      {
        if (!SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Standard)
        {
          SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Standard = true;
        }
      }
      else
      if (obj.ToString() == "Stationing")
      {
        if (!SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Stationing)
        {
          SelectedSingleCheckSection.ReinfSection.BarDimLineSetting.Stationing = true;
        }
      }
      // variants to switch off dimensions for Css Shape
      else
      if (obj.ToString() == "NotDrawCss")
      {
        if (!SelectedSingleCheckSection.ReinfSection.CssDimLineSetting.NotDraw)
        {
          SelectedSingleCheckSection.ReinfSection.CssDimLineSetting.NotDraw = true;
        }
      }
      else
      if (obj.ToString() == "StandardCss")
      {
        if (!SelectedSingleCheckSection.ReinfSection.CssDimLineSetting.Standard)
        {
          SelectedSingleCheckSection.ReinfSection.CssDimLineSetting.Standard = true;
        }
      }

      // The redraw runs for every parameter, including unknown ones that changed nothing.
      UpdateViewReinfSectionByActSelObject();
    }
    private bool CanOnOffBarsDimStyle(object arg)
    {
      return true;
    }
    #endregion OnOffBarsDimStyle

    #region ShiftOriginCss
    /// <summary>
    /// Shift origin of cross-sections ot Css
    /// </summary>
    /// <param name="obj">parameter - Css or ReinfSect</param>

    private void ShiftOrigin(object obj)
    {
      // "Css" and "ReinfSect" choose the question text and the last argument of ShiftOrigin, which
      // is true only for "Css". Other values do nothing.
      if ((obj.ToString() == "Css") || (obj.ToString() == "ReinfSect"))
      {
        if (SelectedSingleCheckSection.ReinfSection != null)
        {
          MessageBoxResult result = MessageBoxResult.No;

          result = MessageBox.Show(
            (obj.ToString() == "Css") ? Properties.Resources.ShiftOriginCss : Properties.Resources.ShiftOriginReinfSect, Properties.Resources.ShiftOrigin, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

          if (result == MessageBoxResult.Yes)
          {
            NonConformityInSection nonSection = new NonConformityInSection();
            // The view is redrawn only when ShiftOrigin reports that the shift was done.
            if (SelectedSingleCheckSection.ReinfSection.ShiftOrigin(Project.ConcreteSetup, nonSection, (obj.ToString() == "Css")))
              UpdateView(null);
          }
        }
      }
    }

    private bool CanShiftOrigin(object arg)
    {
      return true;
    }
    #endregion ShiftOriginCss

    #region Protocol
    /// <summary>
    /// Protocol of checks setting
    /// </summary>
    /// <param name="obj">not used</param>
    private void ProtocolSetting(object obj)
    {
      // After the settings dialog is confirmed, the view moves to the document that matches the
      // report type. Short goes to BriefDocumentAll, ShortDet to SummaryDocumentAll and Detailed
      // to DetailedDocumentAll. GetValueOrDefault treats a null dialog result as a cancel.
      Window mainView = container.Resolve<Window>("MainView");
      ProtocolSettingsControl protocolSettings = new ProtocolSettingsControl(container, Project.ProjectDataConcrete.DocumentSetting, Project.Sections, Project, viewModelOperations);
      var dialog = new PropEditDialog(Project.ContainerStorage, container, protocolSettings, null, mainView);
      var ret = dialog.ShowDialog();
      if (ret.GetValueOrDefault())
      {
        if (Project.ResultPresentationSetting.ActualReportType == ActualReportType.Short)
          NavigateCommand.Execute(ConcServicePresentStateEnum.BriefDocumentAll);
        else if (Project.ResultPresentationSetting.ActualReportType == ActualReportType.ShortDet)
          NavigateCommand.Execute(ConcServicePresentStateEnum.SummaryDocumentAll);
        else if (Project.ResultPresentationSetting.ActualReportType == ActualReportType.Detailed)
          NavigateCommand.Execute(ConcServicePresentStateEnum.DetailedDocumentAll);
        else if (Project.ResultPresentationSetting.ActualReportType == ActualReportType.LongReport)
        {
          // For LongReport, the view navigates to the current state again only while a summary or
          // detailed document is shown, which redraws it with the new settings; otherwise the view
          // stays where it is.
          if ((ControlerState == ConcServicePresentStateEnum.SummaryDocument) || (ControlerState == ConcServicePresentStateEnum.DetailedDocument))
            NavigateCommand.Execute(ControlerState);
        }
      }
    }
    private bool CanProtocolSetting(object obj)
    {
      return true;
    }
    #endregion Protocol

    #region OnOffTendonDimStyle
    /// <summary>
    /// On/Off the drawing of dimension lines for ReinforcedSection - tendons
    /// </summary>
    /// <param name="obj">parameter - DimStyle type</param>
    private void OnOffTendonsDimStyle(object obj)
    {
      // variants to switch off all dim. lines types; if any is selected to switch on standard type
      if (obj.ToString() == "NotDraw")
      {
        // This follows the same rules as the bar dimension styles, applied to
        // TendonDimLineSetting, and it has no cross-section shape variants.
        if (!SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.NotDraw)
        {
          SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.NotDraw = true;
        }
      }
      else
      if (obj.ToString() == "AnyDimLines")
      {
        // With Standard or Stationing on for tendons, this sets NotDraw; otherwise it switches
        // Standard on.
        if ((SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Standard) || (SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Stationing))
        {
          SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.NotDraw = true;
        }
        else
        {
          SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Standard = true;
        }
      }
      else
      if (obj.ToString() == "Standard")
      {
        if (!SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Standard)
        {
          SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Standard = true;
        }
      }
      else
      if (obj.ToString() == "Stationing")
      {
        if (!SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Stationing)
        {
          SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting.Stationing = true;
        }
      }

      UpdateViewReinfSectionByActSelObject();
    }
    private bool CanOnOffTendonsDimStyle(object arg)
    {
      return true;
    }
    #endregion OnOffTendonsDimStyle

    #region ChecksChangeLableCssPoints
    /// <summary>
    /// Changing of the type of label(number or point symbols) for cross-sections in Css
    /// </summary>
    /// <param name="obj">not used</param>
    private void ChangeLableCssPoints(object obj)
    {
      // The label change only needs a redraw while the shape, reinforcement or tendon view is
      // active; in any other state nothing is redrawn.
      if ((ControlerState == ConcServicePresentStateEnum.CssShape) ||
          (ControlerState == ConcServicePresentStateEnum.CssReinforcement) ||
          (ControlerState == ConcServicePresentStateEnum.CssTendon))
        UpdateViewReinfSectionByActSelObject();
    }

    private bool CanChangeLableCssPoints(object arg)
    {
      return true;
    }
    #endregion ChangeLableCssPoints
    #endregion CssOperations

    #region Covers
    private void EditCover(object obj)
    {
      // The dialog edits a cover view model built from the real reinforced section and the
      // section's LCS rotation. Unlike the other dialogs, its owner is
      // Application.Current.MainWindow.
      ReinfCoverVM sectionOperationsVM = new ReinfCoverVM(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), Project.ConcreteSetup, SelectedSingleCheckSectionLcsRotation());
        PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, sectionOperationsVM, false,
            LimitValueProvider, Application.Current.MainWindow);

        var ret = dialog.ShowDialog();
        // UpdateCover runs only after OK and is applied to a freshly fetched real section; the
        // view is redrawn only when it returns true.
        if ((ret.HasValue) && (ret.Value) && (sectionOperationsVM.UpdateCover(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), Project.ConcreteSetup)))
        {
          UpdateView(null);
        }
    }

    private bool CanEditCover(object arg)
    {
      return true;
    }
    #endregion
  }
}
