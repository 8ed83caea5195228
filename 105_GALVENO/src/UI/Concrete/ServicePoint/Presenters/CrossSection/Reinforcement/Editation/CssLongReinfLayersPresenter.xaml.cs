/*
 * Builds the column layout of the longitudinal reinforcement editor and wires its grids to a
 * CssLongReinfLayersVMCollection view model. When that view model becomes the DataContext,
 * LoadControls looks at the bar groups of the reinforced section, collapses the panel of each
 * group kind that has no groups, and fills the matching DataGrid with columns taken from
 * CssReinfLayerColumns. Groups that no specialised table claims go to the uniform-layer table,
 * whose group count is found by subtracting a running tally of specialised groups. Selecting a row
 * passes the layer to the view model and the detail panel. Editing is refused for cells the row
 * reports as unavailable. The identical-diameter and identical-material checkboxes push shared
 * values into the layers and then update editability across every table.
 */
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.ViewModels.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components;
using GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components.CompConcrete;
using GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components.CompConcrete.Layers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
  /// <summary>
  /// Interaction logic for CssLongReinfLayersPresenter.xaml
  /// </summary>
  public partial class CssLongReinfLayersPresenter : UserControl
  {
    public CssLongReinfLayersPresenter()
    {
      InitializeComponent();
      // The DataContext is not yet known when the constructor runs, so the work is deferred to
      // this handler. The column builders skip a grid that already has more than one column, so a
      // later DataContext change does not add the columns a second time.
      this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // A null DataContext is ignored. A DataContext of another type becomes null through the as
      // cast, and LoadControls then returns at once.
      if (sender is CssLongReinfLayersPresenter && (sender as CssLongReinfLayersPresenter).DataContext != null)
      {
        var longReinfLayers = (sender as CssLongReinfLayersPresenter).DataContext as CssLongReinfLayersVMCollection;
        LoadControls(longReinfLayers);
      }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Each group kind is checked in turn, and its count is added to countOfNonUnifLayers only when
    /// its table is built. The uniform step then treats the rest as uniform layers. Example: 2
    /// single bars, 1 edge layer and 3 other groups give 4 non-single groups, minus 1 specialised,
    /// leaving 3, so the uniform table is built.
    /// </summary>
    private void LoadControls(CssLongReinfLayersVMCollection vm)
    {
      if (vm == null)
      {
        return;
      }

      // When the modeler offers stress functionality, the whole editor is disabled and becomes
      // view-only.
      if (vm.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.Stress))
      {
        this.IsEnabled = false;
      }

      // Single bars are never added to countOfNonUnifLayers, because the uniform-layer count
      // already excludes ReinfBarsGroupSingle.
      if (vm.ReinfSection.LongReinf.Groups.Where(l => l is ReinfBarsGroupSingle).Count() < 1)
      {
        ReinforcementBars.Visibility = Visibility.Collapsed;
      }
      else
      {
        CreateTableReinfBarsLayer(gridReinfBarsDiamMat, vm, false, false);
      }

      // Nonlinear analysis makes only the single-bar grid read-only; the other grids stay
      // editable.
      if (vm.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.NonlinearAnalysis))
      {
        gridReinfBarsDiamMat.IsReadOnly = true;
      }

      //LayerOnEdge
      var countOfNonUnifLayers = 0;
      // Edge layers with either of the two cover-inclusive position types share one panel and one
      // grid.
      if (vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover ||
        l.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover).Count() < 1)
      {
        ReinfLayerOnEdge.Visibility = Visibility.Collapsed;
      }
      else
      {
        // The count added here uses the same filter as the test above it. The amount subtracted at
        // the uniform step therefore equals the number of groups this table shows.
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover ||
        l.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover).Count();
        CreateTableLayerOnEdge(gridLayerOnEdgeDiamMat, vm, false, false);
      }

      // ReinfBarsInCorners
      if (vm.ReinfSection.LongReinf.Groups.Where(l => l is ReinfBarsGroupUniformAllCorners).Count() < 1)
      {
        ReinfBarsInCorners.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l is ReinfBarsGroupUniformAllCorners).Count();
        CreateTableReinfBarsInCorners(gridLayerInCornerDiamMat, vm, false, false);
      }

      // LayerOnEdgeNearBeg
      if (vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint).Count() < 1)
      {
        ReinfBarsNoCornersNearBeg.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint).Count();
        CreateTableLayerNoCornersNearBeg(gridLayerNoCornersNearBegDiamMat, vm, false, false);
      }

      // LayerOnEdgeInDistance
      if (vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance).Count() < 1)
      {
        ReinfBarsNoCornersDist.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance).Count();
        CreateTableLayerNoCornersDist(gridLayerNoCornersDistDiamMat, vm, false, false);
      }

      // LayerOnSlabEdge
      if (vm.ReinfSection.LongReinf.Groups.Where(l => LayerOnSlabEdgeInclCover(l)).Count() < 1 || vm.ReinfSection.TwoWaySlabSection())
      {
        ReinfLayerOnSlabEdge.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => LayerOnSlabEdgeInclCover(l)).Count();
        CreateTableLayerSlabOnEdge(gridLayerOnSlabEdgeDiamMat, vm, false, false);
      }

      // LayerInLine
      bool lineExists = false;
      // Line layers have no collapse branch. Instead lineExists keeps the ReinforcementLayers
      // panel visible further down, even when no uniform groups remain. In a two-way slab section
      // line layers are skipped and, like slab-edge layers, stay in the uniform count.
      if (vm.ReinfSection.LongReinf.Groups.Where(l => LayerInLine(l)).Count() > 0 && !vm.ReinfSection.TwoWaySlabSection())
      {
        lineExists = true;
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => LayerInLine(l)).Count();
        CreateTableLayerInLine(gridLayerInLineDiamMat, vm, false, false);
      }

      //CreateTableLayerOnTrapezoidSheet
      if (!vm.ReinfSection.LongReinf.Groups.Any(l => l.TypeInputPosition is BarTypePosLayerOnTrapezoidSlabEdge))
      {
        ReinfLayerOnTrapezoidSheet.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l.TypeInputPosition is BarTypePosLayerOnTrapezoidSlabEdge).Count();
        CreateTableLayerOnTrapezoidSheet(gridLayerOnTrapezoidSheetDiamMat, vm, false, false);
      }

      // CreateTableNonUniformLayerByDiameter
      if (!vm.ReinfSection.LongReinf.Groups.Any(l => l is IReinfBarsGroupNonUniformByDiameter))
      {
        ReinforcementLayersNonUniform.Visibility = Visibility.Collapsed;
      }
      else
      {
        countOfNonUnifLayers += vm.ReinfSection.LongReinf.Groups.Where(l => l is IReinfBarsGroupNonUniformByDiameter).Count();
        // This builder takes no identical-diameter flag, because its columns are per-layer
        // settings rather than one diameter column.
        CreateTableNonUniformLayerByDiameter(gridNonUniformMat, vm, false);
      }

      // LayerUniformLayer
      if (vm.ReinfSection.LongReinf.Groups.Where(l => !(l is ReinfBarsGroupSingle)).Count() - countOfNonUnifLayers < 1)
      {
        if (!lineExists)
        {
          ReinforcementLayers.Visibility = Visibility.Collapsed;
        }
      }
      else
      {
        if (!vm.ReinfSection.TwoWaySlabSection())
        {
          CreateTableUniformLayer(gridUniformDiamMat, vm, false, false);
        }
        else
        {
          // Two-way slabs use their own column set. The looped-bar parameters appear only when the
          // view model has a LoopedBarCollection.
          CreateTableUniformLayerTwoWaySlab(gridUniformDiamMat, vm, false, false);
          // parametrs for looped bars - set visibility
          loopedBars.Visibility = vm.LoopedBarCollection != null ? Visibility.Visible : Visibility.Collapsed;          
        }
      }

      // The detail panel starts hidden when nothing is selected or the selection is a single bar.
      LayerDetails.Visibility = vm.SelectedItem == null || vm.SelectedItem.Type == ReinfLayerType.SingleBar ? Visibility.Collapsed : Visibility.Visible;
      // The identical-diameter and identical-material options are shown only when there are at
      // least two groups to share a value.
      identicalProp.Visibility = vm.ReinfSection.LongReinf.Groups.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
      identicalPropHeader.Visibility = vm.ReinfSection.LongReinf.Groups.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

    }

    /// <summary>
    /// The guard Count &lt;= 1 lets a grid that holds at most one column be filled once; later
    /// calls leave it alone. Every call in LoadControls passes false for both identical flags, so
    /// Diameter and material columns are always added. Identical values are handled later by
    /// SetReadOnlyColumn rather than by removing columns.
    /// </summary>
    private void CreateTableReinfBarsLayer(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        // Only this table relabels an existing TextBlock header of its first column, using the Bar
        // resource text.
        if (grid.Columns.Count == 1 && grid.Columns[0].Header is TextBlock)
        {
          (grid.Columns[0].Header as TextBlock).Text = Properties.Resources.Bar;
        }
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        grid.Columns.Add(new CssReinfLayerColumns().asLayer);

        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }

        grid.Columns.Add(new CssReinfLayerColumns().TypeInputPos);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosX);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosY);
        grid.Columns.Add(new CssReinfLayerColumns().CentreXSingle);
        grid.Columns.Add(new CssReinfLayerColumns().CentreYSingle);
        // The bent-up columns are added only when BentUpBarsAvailable holds for the current
        // DataContext, which requires a column or wall member.
        if (BentUpBarsAvailable())
        {
          grid.Columns.Add(new CssReinfLayerColumns().BentUpBar);
          grid.Columns.Add(new CssReinfLayerColumns().BentUpDist);
          grid.Columns.Add(new CssReinfLayerColumns().InclXZ);
          grid.Columns.Add(new CssReinfLayerColumns().InclYZ);
        }
        grid.Columns.Add(new CssReinfLayerColumns().ReinforcementType);
        grid.Columns.Add(new CssReinfLayerColumns().MandrelDiameter);
      }
    }
    /// <summary>
    /// Reads the DataContext rather than a passed view model. It returns false without a
    /// CheckMember, or when the concrete member type is neither Column nor Wall. For a column or
    /// wall, a missing RcsModeler counts as available; otherwise the modeler must list BentUpBars
    /// functionality.
    /// </summary>
    private bool BentUpBarsAvailable()
    {
      var src = DataContext as CssLongReinfLayersVMCollection;
      if (src is not null && src.CheckMember is not null &&
        (src.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Column ||
        src.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Wall))
      {
        return src.RcsModeler == null || src.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.BentUpBars);
      }
      return false;
    }

    private bool FatiguePropertiesAvailable()
    {
      var src = DataContext as CssLongReinfLayersVMCollection;
      if (src is not null && src.CheckMember is not null)
      {
        return src.RcsModeler == null || src.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.BentUpBars);
      }
      return false;
    }


    private void CreateTableLayerOnEdge(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBars);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);

        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }

        if (!MoreComponentCss(vm))
        {
          grid.Columns.Add(new CssReinfLayerColumns().ComponentEdgeIndex);
        }

        grid.Columns.Add(new CssReinfLayerColumns().EdgeCover);
        grid.Columns.Add(new CssReinfLayerColumns().LeftCover);
        grid.Columns.Add(new CssReinfLayerColumns().RightCover);
      }
    }

    /// <summary>
    /// Returns false when ReinfSection or its CrossSection is null, and true only for more than one
    /// component.
    /// </summary>
    private bool MoreComponentCss(CssLongReinfLayersVMCollection vm)
    {
      return (vm.ReinfSection != null && vm.ReinfSection.CrossSection != null && vm.ReinfSection.CrossSection.Components.Items.Count > 1);
    }

    private void CreateTableReinfBarsInCorners(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }
        // The number of corner bars is shown but cannot be edited here. The column object is made
        // read-only before it is added to the grid.
        var numberOfBarsReadOnly = new CssReinfLayerColumns().NumberOfBars;
        numberOfBarsReadOnly.IsReadOnly = true;
        grid.Columns.Add(numberOfBarsReadOnly);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    /// <summary>
    /// Unlike the distance variant below, this table exposes a bar distance type and the distance
    /// between bars.
    /// </summary>
    private void CreateTableLayerNoCornersNearBeg(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);

        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }
        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBars);
        grid.Columns.Add(new CssReinfLayerColumns().BarDistanceType);
        grid.Columns.Add(new CssReinfLayerColumns().DistBetweenBars);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    /// <summary>
    /// This table exposes the last bar distance instead of spacing columns.
    /// </summary>
    private void CreateTableLayerNoCornersDist(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);

        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }
        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBars);
        grid.Columns.Add(new CssReinfLayerColumns().LastBarDistance);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    private void CreateTableLayerSlabOnEdge(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        // The slab bar count is read-only in this table; spacing, first-bar edge distance and
        // cover type are the editable inputs.
        var numberOfBarsReadOnly = new CssReinfLayerColumns().NumberOfBarsSlab;
        numberOfBarsReadOnly.IsReadOnly = true;
        grid.Columns.Add(numberOfBarsReadOnly);
        grid.Columns.Add(new CssReinfLayerColumns().BarsDistance);
        grid.Columns.Add(new CssReinfLayerColumns().typeFirstBarEdgeDist);
        grid.Columns.Add(new CssReinfLayerColumns().FirstBarEdgeDist);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        grid.Columns.Add(new CssReinfLayerColumns().SurfaceType);

        grid.Columns.Add(new CssReinfLayerColumns().CoverLayerCover);

        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    private void CreateTableLayerOnTrapezoidSheet(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        // The total bar count is read-only; the bars per wave and the wave cover are editable.
        var numberOfBarsReadOnly = new CssReinfLayerColumns().NumberOfBars;
        numberOfBarsReadOnly.IsReadOnly = true;
        grid.Columns.Add(numberOfBarsReadOnly);
        grid.Columns.Add(new CssReinfLayerColumns().NumBarsInWave);
        grid.Columns.Add(new CssReinfLayerColumns().WaveLayerCover);

        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    /// <summary>
    /// Line layers carry two positions, start and end, each with an input type, input coordinates
    /// and a computed centre.
    /// </summary>
    private void CreateTableLayerInLine(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBars);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }

        grid.Columns.Add(new CssReinfLayerColumns().TypeInputPos);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosX);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosY);

        grid.Columns.Add(new CssReinfLayerColumns().CentreX);
        grid.Columns.Add(new CssReinfLayerColumns().CentreY);
        grid.Columns.Add(new CssReinfLayerColumns().TypeInputPosEnd);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosXEnd);
        grid.Columns.Add(new CssReinfLayerColumns().InputPosYEnd);
        grid.Columns.Add(new CssReinfLayerColumns().CentreXEnd);
        grid.Columns.Add(new CssReinfLayerColumns().CentreYEnd);
      }
    }

    private void CreateTableUniformLayer(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerText);
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBars);
        // BarsDistance is added only when at least one group in the section is a uniform slab
        // group, even though the table may also hold other uniform groups.
        if (vm.ReinfSection.LongReinf.Groups.Where(l => l is IReinfBarsGroupUniformSlab).Count() > 0)
        {
          grid.Columns.Add(new CssReinfLayerColumns().BarsDistance);
        }
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }

        grid.Columns.Add(new CssReinfLayerColumns().CentreX);
        grid.Columns.Add(new CssReinfLayerColumns().CentreY);
        grid.Columns.Add(new CssReinfLayerColumns().CentreXEnd);
        grid.Columns.Add(new CssReinfLayerColumns().CentreYEnd);
      }
    }

    private void CreateTableUniformLayerTwoWaySlab(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalDiameter, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        // The two-way slab table has no TypeLayerText column. Its layer-type column is chosen
        // below from the slab type.
        if (!identicalDiameter)
        {
          grid.Columns.Add(new CssReinfLayerColumns().Diameter);
        }

        grid.Columns.Add(new CssReinfLayerColumns().NumberOfBarsSlab);
        grid.Columns.Add(new CssReinfLayerColumns().BarsDistance);
        grid.Columns.Add(new CssReinfLayerColumns().typeFirstBarEdgeDist);
        grid.Columns.Add(new CssReinfLayerColumns().FirstBarEdgeDist);
        grid.Columns.Add(new CssReinfLayerColumns().AngleLayer);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        grid.Columns.Add(new CssReinfLayerColumns().SurfaceType);
        grid.Columns.Add(new CssReinfLayerColumns().CoverType);
        grid.Columns.Add(new CssReinfLayerColumns().CoverLayer);
        // Slabs around walls or columns (three TwoWaySlabType values) get the wall-style
        // layer-type column; every other slab type gets the slab-style one.
        if (vm.GetSlabType() == TwoWaySlabType.TwoWaySlabAround || vm.GetSlabType() == TwoWaySlabType.TwoWaySlabWithColumn || vm.GetSlabType() == TwoWaySlabType.TwoWaySlabWithColumnClass2)
        {
          grid.Columns.Add(new CssReinfLayerColumns().TypeLayerWall);
        }
        else
        {
          grid.Columns.Add(new CssReinfLayerColumns().TypeLayerSlab);
        }

        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }
      }
    }

    /// <summary>
    /// Five layer-setting columns describe the non-uniform layer. They are followed by area, an
    /// optional material column and the spacing between layers.
    /// </summary>
    private void CreateTableNonUniformLayerByDiameter(DataGrid grid, CssLongReinfLayersVMCollection vm, bool identicalMaterial)
    {
      // Load table : creating columns
      if (grid.Columns.Count <= 1)
      {
        grid.Visibility = System.Windows.Visibility.Visible;
        grid.Columns.Add(new CssReinfLayerColumns().LayerSetting1);
        grid.Columns.Add(new CssReinfLayerColumns().LayerSetting2);
        grid.Columns.Add(new CssReinfLayerColumns().LayerSetting3);
        grid.Columns.Add(new CssReinfLayerColumns().LayerSetting4);
        grid.Columns.Add(new CssReinfLayerColumns().LayerSetting5);
        grid.Columns.Add(new CssReinfLayerColumns().asLayer);
        if (!identicalMaterial)
        {
          grid.Columns.Add(new CssReinfLayerColumns().materialCol);
        }

        grid.Columns.Add(new CssReinfLayerColumns().TypeLayerDistance);
        grid.Columns.Add(new CssReinfLayerColumns().DistanceBetweenLayers);
      }
    }

    /// <summary>
    /// True only for a uniform slab group positioned on a cross-section edge whose edge cover type
    /// is Cover_All; every other group gives false.
    /// </summary>
    private bool LayerOnSlabEdgeInclCover(IReinfBarsGroupBase layer)
    {
      if (layer is IReinfBarsGroupUniformSlab && layer.TypeInputPosition is BarTypePosLayerOnCssEdge &&
        (layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.Cover_All)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// A group counts as a line layer only if it has more than one bar, is not a uniform slab
    /// group, and is positioned either between two points or in a line. A one-bar group with such a
    /// position is not shown in the line table.
    /// </summary>
    private bool LayerInLine(IReinfBarsGroupBase layer)
    {
      if (layer.NumberOfBars > 1 && !(layer is IReinfBarsGroupUniformSlab))
      {
        if (layer.TypeInputPosition is BarTypePosLayerBetween2Points || layer.TypeInputPosition is BarTypePosLayerInLine)
        {
          return true;
        }
      }
      return false;
    }

    private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
    }

    /// <summary>
    /// The column's SortMemberPath is passed to the row as the cell key. Columns therefore need a
    /// SortMemberPath, which SetReadOnlyColumn also relies on to find Diameter and Material. An
    /// edit already cancelled elsewhere is left cancelled, and rows of other item types pass
    /// through untouched.
    /// </summary>
    private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
    {
      var vmCol = e.Row.Item as CssLongReinfLayerVMData;
      if (vmCol != null)
      {
        if (e.Cancel == false && !vmCol.IsCellAvailable(e.Column.SortMemberPath))
        {
          e.Cancel = true;
        }
        e.EditingEventArgs.Handled = true;
      }
    }

    /// <summary>
    /// The template selector's BentUpBarsAvailable is computed once, on the first selection change,
    /// while it is still null, and then reused.
    /// </summary>
    private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (DetailingTable != null)
      {
        if ((DetailingTable.ContentTemplateSelector as CssLongReinfLayerTemplateSelector).BentUpBarsAvailable == null)
        {
          (DetailingTable.ContentTemplateSelector as CssLongReinfLayerTemplateSelector).BentUpBarsAvailable = BentUpBarsAvailable();
        }
      }

      // Only a selection of exactly one layer row updates the view model; deselection or a
      // multiple selection leaves the detail panel as it was.
      if (e.AddedItems.Count == 1 && e.AddedItems[0] is CssLongReinfLayerVMData)
      {
        var long_reinf_layer = this.DataContext as CssLongReinfLayersVMCollection;
        // UpdateSelectedObject must run before SelectedItem is read below, because the detail
        // content and panel visibility come from it.
        long_reinf_layer.UpdateSelectedObject(e.AddedItems[0] as CssLongReinfLayerVMData);
        (e.AddedItems[0] as CssLongReinfLayerVMData).ChangeActualLayer();

        DetailingTable.Content = long_reinf_layer.SelectedItem;
        // On selection, both plain single bars and single bars in stirrup corners hide the detail
        // panel.
        LayerDetails.Visibility = long_reinf_layer.SelectedItem.Type == ReinfLayerType.SingleBar || long_reinf_layer.SelectedItem.Type == ReinfLayerType.SingleBarInStirrupCorner ? Visibility.Collapsed : Visibility.Visible;
      }
    }

    private bool IsTablesAvailable(DataGrid gridDiamMat, DataGrid gridMat, DataGrid gridDiam, DataGrid grid)
    {
      return gridDiamMat != null && gridMat != null && gridDiam != null && grid != null &&
        (gridDiamMat.Visibility == System.Windows.Visibility.Visible || gridMat.Visibility == System.Windows.Visibility.Visible || gridDiam.Visibility == System.Windows.Visibility.Visible || grid.Visibility == System.Windows.Visibility.Visible);
    }

    private bool IsTablesAvailable(DataGrid gridMat, DataGrid grid)
    {
      return gridMat != null && grid != null &&
        (gridMat.Visibility == System.Windows.Visibility.Visible || grid.Visibility == System.Windows.Visibility.Visible);
    }

    private void ChangeVisibility(DataGrid gridDiamMat, DataGrid gridMat, DataGrid gridDiam, DataGrid grid)
    {
      if (IsTablesAvailable(gridDiamMat, gridMat, gridDiam, grid))
      {
        var vm = this.DataContext as CssLongReinfLayersVMCollection;
        if (vm != null)
        {
          gridDiamMat.Visibility = !vm.IdenticalDiameter && !vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
          gridMat.Visibility = vm.IdenticalDiameter && !vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
          gridDiam.Visibility = !vm.IdenticalDiameter && vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
          grid.Visibility = vm.IdenticalDiameter && vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
        }
      }
    }

    private void ChangeVisibilityMatLayer(DataGrid gridMat, DataGrid grid)
    {
      if (IsTablesAvailable(gridMat, grid))
      {
        var vm = this.DataContext as CssLongReinfLayersVMCollection;
        if (vm != null)
        {
          gridMat.Visibility = !vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
          grid.Visibility = vm.IdenticalMaterial ? Visibility.Visible : Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// An identical diameter makes the whole Diameter column read-only. Identical material is
    /// handled per row instead, by clearing IsMaterialEnable on every item in the grid's
    /// ItemsSource. A grid without a Diameter or Material column is left unchanged.
    /// </summary>
    private void SetReadOnlyColumn(DataGrid grid)
    {
      var vm = this.DataContext as CssLongReinfLayersVMCollection;
      if (vm != null)
      {
        var theColumn = grid.Columns.FirstOrDefault(c => c.SortMemberPath == "Diameter");
        if (theColumn != null)
        {
          theColumn.IsReadOnly = vm.IdenticalDiameter;
        }
        theColumn = grid.Columns.FirstOrDefault(c => c.SortMemberPath == "Material");
        if (theColumn != null)
        {
          foreach (var item in grid.ItemsSource)
          {
            (item as CssLongReinfLayerVMData).IsMaterialEnable = !vm.IdenticalMaterial;
          }
        }
      }
    }

    /// <summary>
    /// The trapezoid-sheet grid is included in this list, so its columns are updated by the
    /// identical-property checkboxes.
    /// </summary>
    private void ChangeVisibility()
    {
      // Each grid is updated, including grids in collapsed panels; a grid with no matching columns
      // is left as it is.
      SetReadOnlyColumn(gridUniformDiamMat);
      SetReadOnlyColumn(gridReinfBarsDiamMat);
      SetReadOnlyColumn(gridLayerOnEdgeDiamMat);
      SetReadOnlyColumn(gridLayerOnSlabEdgeDiamMat);
      SetReadOnlyColumn(gridLayerInCornerDiamMat);
      SetReadOnlyColumn(gridLayerNoCornersNearBegDiamMat);
      SetReadOnlyColumn(gridLayerNoCornersDistDiamMat);
      SetReadOnlyColumn(gridLayerInLineDiamMat);
      SetReadOnlyColumn(gridLayerOnTrapezoidSheetDiamMat);
      SetReadOnlyColumn(gridNonUniformMat);
    }

    /// <summary>
    /// When a diameter is made identical, it is first written into all layers, then the Diameter
    /// columns are locked, and finally every table is refreshed to show the shared value.
    /// </summary>
    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
      var vm = this.DataContext as CssLongReinfLayersVMCollection;
      if (vm != null)
      {
        vm.SetDiameterInLayers();
        ChangeVisibility();
        vm.RefreshAllTables();
      }
    }

    /// <summary>
    /// Unchecking writes no values into the layers; it only unlocks the columns and refreshes the
    /// tables.
    /// </summary>
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      var vm = this.DataContext as CssLongReinfLayersVMCollection;
      if (vm != null)
      {
        ChangeVisibility();
        vm.RefreshAllTables();
      }
    }

    /// <summary>
    /// The material handlers write the shared material where needed and update per-row material
    /// editability; they do not call RefreshAllTables.
    /// </summary>
    private void CheckBoxMat_Checked(object sender, RoutedEventArgs e)
    {
      var vm = this.DataContext as CssLongReinfLayersVMCollection;
      if (vm != null)
      {
        vm.SetMaterialInLayers();
        ChangeVisibility();
      }
    }

    private void CheckBoxMat_Unchecked(object sender, RoutedEventArgs e)
    {
      var vm = this.DataContext as CssLongReinfLayersVMCollection;
      if (vm != null)
      {
        ChangeVisibility();
      }
    }
  }
}
