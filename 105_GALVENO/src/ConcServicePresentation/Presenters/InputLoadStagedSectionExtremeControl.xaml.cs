/*
 * Shows the load input for a staged extreme section as a 2D section drawing plus two editable
 * grids, one for loads and one for limitation checks. The constructor builds the scene, with a
 * prestress model when the selected check section is a StagedSectionExtreme and its data is
 * complete, and stores a warning when the section origin is not its centre of gravity.
 * DataContextChanged fills both grids with row headers and hidden and read-only cells, using the
 * EnableForceTable and EnableLimitationCheck flags of the view model passed to the constructor.
 * Loaded draws the stored scene, shows the warning and hooks the grid events. Each grid edit
 * rebuilds the read-only state, then calls the view model's Edit and refreshes the single check
 * view model.
 */
using GALVENO.Analysis;
using CI.ConcCalculations.Total.Control;
using GALVENO.ConcServicePresentation.Presenters.InputLoad;
using GALVENO.ConcServicePresentation.Services;
using GALVENO.ConcServicePresentation.Utility;
using CI.ControlLibraryWpf;
using CI.Finance.Lib;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.Attributes.Prestress;
using GALVENO.Services.Concrete.Constants;
using GALVENO.Services.Concrete.ReinfSTMReport;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Section.Concrete;
using GALVENO.Services.Section.Concrete.CrossSectionEditor;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.PropertiesEditor;
using GALVENO.UI.Concrete.CrossSectionEditor;
using GALVENO.UI.Concrete.CrossSectionEditor.PrestressNone;
using GALVENO.UI.CrossSection.Controls;
using SyneLin.OpenModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using UI.ConcServicePresentation.Presenters.InputLoad;

namespace GALVENO.ConcServicePresentation.Presenters
{
  /// <summary>
  /// Lógica de interacción para InputLoadStagedSectionExtremeControl.xaml
  /// </summary>
  public partial class InputLoadStagedSectionExtremeControl : UI.Common.ObjectPresentationControl
  {
    /// <summary>
    /// InputLoadStagedSectionExtremeControlVM
    /// </summary>
    private InputLoadStagedSectionExtremeControlVM viewModel;

    /// <summary>
    /// Warning text
    /// </summary>
    private string warning;

    /// <summary>
    /// SingleCheckViewModel
    /// </summary>
    private UI.Concrete.ServicePoint.SingleCheckViewModel singleCheckViewModel;

    /// <summary>
    /// Scene2D
    /// </summary>
    private Scene2D scene = new Scene2D();

    /// <summary>
    /// Initializes a new instance of the <see cref="InputLoadStagedSectionExtremeControl"/> class.
    /// </summary>
    /// <param name="viewModel">InputLoadStagedSectionExtremeControlVM</param>
    /// <param name="singleCheckViewModel">singleCheckViewModel</param>
    /// <param name="modelFactory">modelFactory</param>
    public InputLoadStagedSectionExtremeControl(InputLoadStagedSectionExtremeControlVM viewModel, UI.Concrete.ServicePoint.SingleCheckViewModel singleCheckViewModel, GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory modelFactory)
    {
      // InitializeComponent must run first because it creates SceneControl2D and the grids from
      // XAML, which later lines use.
      this.InitializeComponent();
      this.viewModel = viewModel;
      this.singleCheckViewModel = singleCheckViewModel;

      // Stays null unless the selected section is a StagedSectionExtreme and its member data, the
      // factory and the reinforcement section are all present, so Present then gets no prestress
      // model.
      IReinforcedSectModel reinforcedSectionPrestress = null;
      if ((singleCheckViewModel.SelectedSingleCheckSection as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme) != null)
      {
        // The time from the staged section is passed to MatDiagramConcreteParam together with the
        // section's DesignMemberTimeAxisIndex.
        double time = (singleCheckViewModel.SelectedSingleCheckSection as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme).Time;
        var reinfSection = singleCheckViewModel.SelectedSingleCheckSection.ReinfSection;
        var conMemberData = singleCheckViewModel.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
        if (conMemberData != null && modelFactory != null && reinfSection != null)
        {
          var materialsWithCapcity = new MatDiagramConcreteParam(conMemberData, singleCheckViewModel.SelectedSingleCheckSection.DesignMemberTimeAxisIndex, time, null, null, null);
          // The prestress model is built from the reinforcement section and the material
          // parameters above.
          reinforcedSectionPrestress = modelFactory.GetModel(ReinfSectModelType.Prestress, reinfSection, materialsWithCapcity);
        }
      }

      System.Windows.Point referencePoint;
      // When RecalcForcesToCss is off, the default point (0,0) is used as the reference point,
      // otherwise the view model's ReferencePoint.
      if (!singleCheckViewModel.Project.ResultPresentationSetting.RecalcForcesToCss)
      {
        referencePoint = new System.Windows.Point();
      }
      else
      {
        referencePoint = viewModel.ReferencePoint;
      }

      // Only fills the scene field; it is drawn later in UserControl_Loaded through RewriteScene.
      GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.ReinfSectionResultsPresenter3D.Present(viewModel.ReinfSection, viewModel.LcsRotation, scene, viewModel.SetupPresenter, reinforcedSectionPrestress, referencePoint);
      SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;

      // When the origin is not at the centre of gravity, the stored text makes Loaded show the
      // status area; a null warning keeps it collapsed.
      if (!viewModel.ReinfSection.IsOriginInCenterOfGravity())
      {
        this.warning = new GALVENO.Services.NonConformity.Concrete.Ec2.CentreOfGravityIsNotCoordinateOrigin().Description;
      }

      this.DataContextChanged += this.InputLoadBasicControl_DataContextChanged;
    }


    /// <summary>
    /// DataContextChanged
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">DependencyPropertyChangedEventArgs</param>
    private void InputLoadBasicControl_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      InputLoadStagedSectionExtremeControlVM vm = e.NewValue as InputLoadStagedSectionExtremeControlVM;
      if (vm != null)
      {
        // Column 0 is hidden in every row up to 23 except rows 0, 3, 6, … 21. For example, row 3
        // stays visible and row 4 is hidden, while rows after 23 keep column 0 visible.
        List<int> invisibleRowsColumns = new List<int> { 1, 2, 4, 5, 7, 8, 10, 11, 13, 14, 16, 17, 19, 20, 22, 23 };
        {
          List<CellRef> invisibleCells = new List<CellRef>();
          foreach (int rowCol in invisibleRowsColumns)
          {
            invisibleCells.Add(new CellRef(rowCol, 0));
          }

          this.loadGrid.InvisibleCells = invisibleCells;
        }

        // One header is added per load, so each header's index matches that load's row in
        // loadGrid.Content.
        List<object> rowHeaders = new List<object>();

        List<CellRef> readOnlyCells = null;
        List<int> readOnlyRows = null;

        foreach (InputLoadStagedVM load in vm.Loads)
        {
          TextBlock text = new TextBlock
          {
            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
            Margin = new System.Windows.Thickness(5, 0, 0, 0)
          };

          // Only combination loads get header text and a tooltip; other load types get an empty
          // TextBlock.
          if (load.LoadType == LoadType.Combination)
          {
            text.Text = InputLoadConverter.GetCombiType(load.CombiType);
            text.ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType);
          }

          rowHeaders.Add(text);
          // rowHeaders.Count - 1 is the current load's row index; use is false for unused loads
          // and for ComPreTime loads, so those rows are locked.
          this.SetReadOnlyCells(rowHeaders.Count - 1, load.Use && load.LoadType != LoadType.ComPreTime, ref readOnlyCells, ref readOnlyRows);
        }

        // With the force table enabled, column 1 is read-only in every row, whatever the per-load
        // locks are.
        if (this.viewModel.EnableForceTable)
        {
          this.loadGrid.ReadOnlyColumns = new List<int> { 1 };
        }

        this.loadGrid.RowHeaders = rowHeaders;
        // Either list may be null here: SetReadOnlyCells fills only readOnlyCells when the force
        // table is on, only readOnlyRows when it is off, and neither when there are no loads.
        this.loadGrid.ReadOnlyCells = readOnlyCells;
        this.loadGrid.ReadOnlyRows = readOnlyRows;

        // Content is assigned after the headers and locks.
        this.loadGrid.Content = vm.Loads;
      }

      // With a null view model, neither grid is touched, so the limitation grid keeps whatever
      // content it had before.
      if (vm == null)
      {
        return;
      }

      List<CheckLimitationStageVM> checkLimitations = vm.CheckLimitations.Cast<CheckLimitationStageVM>().ToList();
      // The limitation grid is shown only when limitation checks are enabled and either the force
      // table is on with at least one limitation, or it is off with at least one limitation whose
      // CheckLimitation is true. For example, force table off with every CheckLimitation false
      // collapses it.
      if (this.viewModel.EnableLimitationCheck && ((this.viewModel.EnableForceTable && checkLimitations.Any()) || (!this.viewModel.EnableForceTable && checkLimitations.Any(c => c.CheckLimitation))))
      {
        List<object> rowHeaders = new List<object>();
        List<int> readOnlyRows = new List<int>();
        List<object> limitations = vm.CheckLimitations.ToList();
        foreach (CheckLimitationStageVM limitation in limitations)
        {
          TextBlock text = new TextBlock
          {
            Text = InputLoadConverter.GetCombiType(limitation.CombiType),
            ToolTip = InputLoadConverter.GetCombiTypeToolTip(limitation.CombiType)
          };

          rowHeaders.Add(text);
          // With the force table off, every limitation row is read-only; with it on, only rows
          // whose Use is false are.
          if (!this.viewModel.EnableForceTable || !limitation.Use)
          {
            readOnlyRows.Add(limitations.IndexOf(limitation));
          }
        }

        this.limitationGrid.RowHeaders = rowHeaders;
        this.limitationGrid.ReadOnlyRows = readOnlyRows;
        this.limitationGrid.Content = vm.CheckLimitations;

        this.limitationText.Visibility = System.Windows.Visibility.Visible;
        this.limitationBorder.Visibility = System.Windows.Visibility.Visible;
      }
      else
      {
        // Clearing Content means the collapsed grid holds no rows from an earlier data context.
        this.limitationGrid.Content = null;
        this.limitationText.Visibility = System.Windows.Visibility.Collapsed;
        this.limitationBorder.Visibility = System.Windows.Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Set read only cells
    /// </summary>
    /// <param name="lineIndex">Line Index</param>
    /// <param name="use">Is use</param>
    /// <param name="readOnlyCells">Read only cells</param>
    /// <param name="readOnlyRows">Read only rows</param>
    private void SetReadOnlyCells(int lineIndex, bool use, ref List<CellRef> readOnlyCells, ref List<int> readOnlyRows)
    {
      // The two modes fill different outputs: with the force table on, columns 2 to 7 of an unused
      // row are locked cell by cell, and otherwise the whole row is locked. Each list is created
      // on first need, so the other one stays null.
      if (this.viewModel.EnableForceTable)
      {
        if (readOnlyCells == null)
        {
          readOnlyCells = new List<CellRef>();
        }

        if (!use)
        {
          readOnlyCells.Add(new CellRef(lineIndex, 2));
          readOnlyCells.Add(new CellRef(lineIndex, 3));
          readOnlyCells.Add(new CellRef(lineIndex, 4));
          readOnlyCells.Add(new CellRef(lineIndex, 5));
          readOnlyCells.Add(new CellRef(lineIndex, 6));
          readOnlyCells.Add(new CellRef(lineIndex, 7));
        }
      }
      else
      {
        if (readOnlyRows == null)
        {
          readOnlyRows = new List<int>();
        }

        // In this branch every row is made read-only and the use argument is ignored.
        readOnlyRows.Add(lineIndex);
      }
    }

    /// <summary>
    /// Loaded event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Routed event e</param>
    private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Draws the scene built in the constructor and zooms so the whole section fits.
      this.SceneControl2D.PresenterScene.RewriteScene(this.scene);
      this.SceneControl2D.PresenterScene.ZoomAll();

      // The status border and text are shown or collapsed together, depending on whether the
      // constructor stored a warning.
      if (this.warning != null)
      {
        this.statusBorder.Visibility = System.Windows.Visibility.Visible;
        this.statusText.Visibility = System.Windows.Visibility.Visible;
        this.statusText.Text = this.warning;
      }
      else
      {
        this.statusBorder.Visibility = System.Windows.Visibility.Collapsed;
        this.statusText.Visibility = System.Windows.Visibility.Collapsed;
      }

      // Handlers are detached before being attached on every Loaded, so a control loaded twice
      // runs each edit handler once.
      this.loadGrid.ValueChanged -= this.GridEdit;
      this.loadGrid.MultiEditing -= this.GridBeginMultiEdit;
      this.loadGrid.MultiEdited -= this.GridEndMultiEdit;
      this.loadGrid.ValueChanged += this.GridEdit;
      this.loadGrid.MultiEditing += this.GridBeginMultiEdit;
      this.loadGrid.MultiEdited += this.GridEndMultiEdit;

      this.limitationGrid.ValueChanged -= this.GridEdit;
      this.limitationGrid.MultiEditing -= this.GridBeginMultiEdit;
      this.limitationGrid.MultiEdited -= this.GridEndMultiEdit;
      this.limitationGrid.ValueChanged += this.GridEdit;
      this.limitationGrid.MultiEditing += this.GridBeginMultiEdit;
      this.limitationGrid.MultiEdited += this.GridEndMultiEdit;
    }

    /// <summary>
    /// Grid edit
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event args</param>
    private void GridEdit(object sender, EventArgs e)
    {
      if (viewModel != null)
      {
        // The locks are rebuilt from scratch on every edit because the edit may have changed a
        // load's or limitation's Use flag.
        List<CellRef> readOnlyCells = null;
        List<int> readOnlyRows = null;

        // GridEdit rebuilds the locks from Use and the load type, like DataContextChanged, so
        // ComPreTime rows stay locked.
        for (int index = 0; index < viewModel.Loads.Length; index++)
        {
          InputLoadStagedVM load = viewModel.Loads[index] as InputLoadStagedVM;
          this.SetReadOnlyCells(index, load.Use && load.LoadType != LoadType.ComPreTime, ref readOnlyCells, ref readOnlyRows);
        }

        List<int> limitationReadOnlyRows = new List<int>();
        for (int index = 0; index < viewModel.CheckLimitations.Length; index++)
        {
          CheckLimitationStageVM check = viewModel.CheckLimitations[index] as CheckLimitationStageVM;
          if (!this.viewModel.EnableForceTable || !check.Use)
          {
            limitationReadOnlyRows.Add(index);
          }
        }

        // The new lock lists replace the old ones before Edit runs, so the grids reflect the
        // edited Use flags.
        this.loadGrid.ReadOnlyCells = readOnlyCells;
        this.loadGrid.ReadOnlyRows = readOnlyRows;
        this.limitationGrid.ReadOnlyRows = limitationReadOnlyRows;

        // The view model processes the edit only after the locks are refreshed; the section data
        // refresh below follows it.
        this.viewModel.Edit();
      }

      // The section data refresh runs even when viewModel is null.
      if (this.singleCheckViewModel != null)
      {
        this.singleCheckViewModel.UpdateSectionDataPropVM();
      }
    }

    /// <summary>
    /// Grid Begin multi edit
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event args</param>
    private void GridBeginMultiEdit(object sender, EventArgs e)
    {
      // Forwards the start of a grid multi-cell edit to the view model; GridEndMultiEdit forwards
      // its end through EndMultiEdit, and both grids use the same pair of handlers.
      this.viewModel.BeginMultiEdit();
    }

    /// <summary>
    /// Grid End multi edit
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event args</param>
    private void GridEndMultiEdit(object sender, EventArgs e)
    {
      this.viewModel.EndMultiEdit();
    }
  }
}
