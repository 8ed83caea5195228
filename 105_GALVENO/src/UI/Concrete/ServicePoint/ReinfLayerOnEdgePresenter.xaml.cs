/*
 * Edits a list of longitudinal reinforcement layers, each placed on one edge of a cross-section
 * component, and redraws a 2D preview of the reinforced section after almost every change. The
 * DataContext must be a ReinfCreatorLayerOnCssEdgeCollection. The Loaded and LoadingRow handlers
 * fill each layer's edge and cover-type lists and set its defaults. Grid edits and combo or
 * selection changes call RewriteScene, which turns every layer into a bar group through
 * CreateNewLayer, positions and draws the bars, and gathers non-conformity messages into the
 * status text. Import replaces all layers with lines read from a text or XML file and puts the old
 * layers back if any line fails.
 */
using CI.Common.UnitConverters;
using CI.ControlLibraryWpf;
using CI.Geometry;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml.Linq;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// Interaction logic for ReinfLayerOnEdgePresenter.xaml
  /// </summary>
  public partial class ReinfLayerOnEdgePresenter : GALVENO.UI.Common.ObjectPresentationControl
  {
    #region Private Members
    /// <summary>
    /// Composite scene handed to the scene control; RewriteScene clears and refills it each time.
    /// </summary>
    private Scene2D scene = new Scene2D();
    /// <summary>
    /// Last index chosen in an edge combo box; -1 when the combo has no selection.
    /// </summary>
    private int actCompEdge = 0;
    /// <summary>
    /// The drawing setups receive the collection's LcsRotation before each redraw, so the section
    /// and the bars are drawn in the same orientation.
    /// </summary>
    private CrossSectionPresenterSetup cssSetup;
    private ReinfSectDrawingSetup drawingSetup;
    private SetupPresenter setupPresent;
    private IDimLinesSetting barDimLineSetting;
    /// <summary>
    /// True once the edge-type columns have been inserted into the grid.
    /// </summary>
    private bool edgeColumnsInserted;
    #endregion //Private Members

    #region Constructor
    public ReinfLayerOnEdgePresenter()
    {
      this.InitializeComponent();

      this.sceneControl2D.PresenterScene.CoordShapeFlag = 0;
      this.sceneControl2D.PresenterScene.OnHitMouse += OnHitMouseInScene;

      cssSetup = new CrossSectionPresenterSetup();
      drawingSetup = new ReinfSectDrawingSetup();
      setupPresent = new SetupPresenter();
      // Concrete points in the reinforced section are labelled automatically in the preview.
      setupPresent.LableConcretePointsInReinfSection = (DepictConcretePoint)DepictConcretePoint.Auto;
      barDimLineSetting = new DimLinesSetting() { Standard = true };
    }
    #endregion //Constructor

    #region Event Handler
    /// <summary>
    /// Assumes the DataContext is already a ReinfCreatorLayerOnCssEdgeCollection, because drc is
    /// dereferenced without a null check.
    /// </summary>
    private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;

      // Edge labels are built once and copied into every layer that has none yet; smallestEdge is
      // the default edge index for such layers.
      IList<string> edges = GetComboItems();
      int smallestEdge = LongReinfLayerCreator.FindLowerCrossSectionEdge(drc.ReinfSection);

      //fill combo of component edges
      foreach (ReinfCreatorLayerOnCssEdge layer in drc.Layers)
      {
        if (layer.LongReinfMaterial == null)
        {
          layer.LongReinfMaterial = drc.LongReinfMaterial;
        }
        // Only layers with an empty edge list get defaults, so layers that already have entries
        // keep their chosen edge and cover type.
        if (layer.CompEdgeCollection.Count < 1)
        {
          foreach (string item in edges)
          {
            layer.CompEdgeCollection.Add(item);
          }
          if (layer.TypeCover.Count < 1)
          {
            layer.TypeCover.Add(Properties.Resources.ByCss);
            layer.TypeCover.Add(Properties.Resources.ByUser);
            // Index 1 selects ByUser and index 0 ByCss, matching the order in which the two
            // entries were just added.
            layer.TypeCoverInx = (layer is ReinfCreatorLayerOnPureCssEdge) ? 1 : 0;    //By CSS if line section or flange or user input for shell section       
          }
          layer.IndexCompEdge = smallestEdge;
        }
        //update reinforced section if needed (not for CrossSectionSelect but for standalone case copying CrossSection)
        if (layer.ReinfSection == null)
        {
          // Layers created without a reinforced section are bound to the collection's section,
          // rotation, controller and check member, so CreateNewLayer can later find their edge.
          layer.SetReinfSectionAndComponent(drc.ReinfSection, 0, drc.LcsRotation, drc.MprlControler, null, null, null, drc.CheckMember, drc.StandaloneRcs);
        }
      }

      //insert Grip for edge command         
      if (!edgeColumnsInserted && drc.ExistOnlyArcEdges())
      {
        // The edgeColumnsInserted flag keeps a later Loaded event from inserting these columns
        // again. With only arc edges, just the end-type column goes in at position 8. With only
        // line edges, the left and right cover columns go in at 8 and 9. With mixed edges, all
        // three go in at 8 to 10.
        grid.Columns.Insert(8, new TendonColumnsPresenter(null).TypeEnds);
      }
      else if (!edgeColumnsInserted && drc.ExistOnlyLineEdges())
      {
        grid.Columns.Insert(8, new TendonColumnsPresenter(null).LeftEdgeCover);
        grid.Columns.Insert(9, new TendonColumnsPresenter(null).RightEdgeCover);
      }
      else if (!edgeColumnsInserted)
      {
        grid.Columns.Insert(8, new TendonColumnsPresenter(null).LeftEdgeCover);
        grid.Columns.Insert(9, new TendonColumnsPresenter(null).RightEdgeCover);
        grid.Columns.Insert(10, new TendonColumnsPresenter(null).TypeEnds);
      }

      //remove 'By CSS' column if not purepolygon
      if (!edgeColumnsInserted && !drc.PurePolygon)
      {
        // Removal runs after the inserts, and index 6 lies before them, so it always hits the same
        // column; the inserted columns then shift left by one, for example 8 to 10 become 7 to 9.
        grid.Columns.RemoveAt(6);
      }

      edgeColumnsInserted = true;

      // When nothing is selected, the first layer is selected; with an empty layer list
      // SelectedItem stays null and the index is reset to -1.
      if (grid.SelectedIndex < 0 || (grid.SelectedItem == null && drc.Layers != null && drc.Layers.Count > 0))
      {
        grid.SelectedItem = drc.Layers.FirstOrDefault();
        grid.SelectedIndex = grid.SelectedItem == null ? -1 : 0;
      }
      edgeComponent.Header = drc.MoreComponentCss ? Properties.Resources.Component + " / " + Properties.Resources.Edge : Properties.Resources.Edge;

      RewriteScene();
    }

    /// <summary>
    /// Rebuilds the whole preview from scratch: the section, every layer as its own bar group,
    /// dimension lines for the selected layer in four side scenes, and the status text. It also
    /// writes each group's bar count back into its layer row.
    /// </summary>
    private void RewriteScene()
    {
      scene.ClearItems();

      Scene2D sceneSct = new Scene2D();

      Scene2D sceneTop = null;
      Scene2D sceneBot = null;
      Scene2D sceneRigth = null;
      Scene2D sceneLeft = null;
      string statusTextString = string.Empty;

      // Selection is read once, before the loop, so every layer is compared against the same
      // selected row.
      int selectionIndex = grid.SelectedIndex;
      object selectionObject = grid.SelectedItem;

      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      // Without a reinforced section, only the empty grid is drawn and the status text is cleared.
      if (drc.ReinfSection != null)
      {
        cssSetup.LcsRotation = drc.LcsRotation;
        drawingSetup.LcsRotation = drc.LcsRotation;
        ReinfSectionPresenter.PresentReinfSectionInDlg(drc.ReinfSection, cssSetup, sceneSct, -1, true); // work with standalone rcs without problems 

        if (drc.DrawComponentEdgeNumbers && drc.RegionsCss != null)
        {
          CrossSectionPresenter.LabelRegionsEdges(drc.RegionsCss.Values.ToList<IRegion2D>(), cssSetup.LcsRotation, sceneSct, false);
        }

        foreach (ReinfCreatorLayerOnCssEdge layer in drc.Layers)
        {
          ReinfBarsGroupBase newLayer = CreateNewLayer(layer);

          if (newLayer != null)
          {
            // When the collection reports a minimum bar distance for this diameter, it overrides
            // the group's position setup before the bars are placed.
            double? minDist = drc.GetMinLongReinfDist(drc.ReinfSection, layer.LongReinfDiameter, 1);
            if (minDist.HasValue)
            {
              newLayer.TypeInputPosition.MinBarDistSetup = minDist;
            }

            // Non-conformities are collected only when a concrete setup exists, which also
            // guarantees drc.ConcSetup is non-null in the message lookup below.
            INonConformityInSection ncInSection = (drc.ConcSetup != null) ? new NonConformityInSection() : null;
            // Bars are drawn only when positioning succeeds, but the messages collected during
            // positioning are reported either way.
            if (newLayer.UpdateBarsPositions(drc.ReinfSection, false, drc.ConcSetup, ncInSection))
            {
              Color barColor = Colors.Maroon;
              // The selected layer is drawn red and the others maroon. Dimension lines are drawn
              // only for the selected layer; otherwise the four side scenes stay null and their
              // grid cells remain empty.
              if (selectionIndex >= 0 && selectionIndex < drc.Layers.Count && selectionObject != null && layer.Equals(selectionObject))
              {
                barColor = Colors.Red;
                if (drc.DrawActLayerDimLines)
                {
                  ReinfSectionPresenter.DrawBarsLayerDimensionLines(drc.ReinfSection, newLayer, sceneSct, setupPresent.CssPresenterSetup.DimensionSetup, barDimLineSetting, drc.LcsRotation, ref sceneTop, ref sceneBot, ref sceneRigth, ref sceneLeft);
                }
              }
              string lengthText = string.Empty;
              sceneSct.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(drc.ReinfSection, newLayer, drawingSetup, barColor, false,  ref lengthText, false), 1.0, 0.0);
              // Copies the group's NumberOfBars back into the layer row after positioning.
              layer.NumberReinfBars = newLayer.NumberOfBars;
            }
            if (ncInSection != null && ncInSection.Items.Count > 0)
            {
              foreach (INonConformity ncItem in ncInSection.Items)
              {
                if (ncItem != null)
                {
                  INonConformityIssue issue = drc.ConcSetup.NonConformity.GetNonConformityIssue(ncItem.Purpose);
                  // A numbered prefix is added only when there is more than one layer, and the
                  // number is 1-based; the second of three layers gets the Line resource text
                  // followed by " 2 : ".
                  string ncPrefix = (drc.Layers.Count > 1) ? Properties.Resources.Line + " " + (drc.Layers.IndexOf(layer) + 1).ToString() + " : " : string.Empty;
                  // Messages from all layers are joined with newlines in layer order.
                  statusTextString = statusTextString.Length == 0 ? ncPrefix + issue.Description : statusTextString + "\n" + ncPrefix + issue.Description;
                }
              }
            }
          }
        }
      }

      // Lays the scenes out in a 3x3 grid with the section in the centre and the top, left, right
      // and bottom dimension scenes beside it; the corners stay empty.
      Scene2D[,] gridItems = new Scene2D[3, 3] { { null, sceneTop, null }, { sceneLeft, sceneSct, sceneRigth }, { null, sceneBot, null } };
      double scenesDist = BaseObjectPresenter.GetScenesDistance();
      scene.AddBlockInsertGrid(gridItems, 0.0, new Point(), scenesDist, Scene2D.BlockInsertStack.Orientation.Vertical);

      statusText.Text = statusTextString;
      statusText.Visibility = statusTextString.Length == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
      statusTextBorder.Visibility = statusTextString.Length == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
      // The status text follows the grid width less 10, but keeps its old width while the grid is
      // 10 or narrower, for example before layout.
      statusText.Width = (grid.ActualWidth > 10) ? grid.ActualWidth - 10 : statusText.Width;
      statusTextBorder.Width = grid.ActualWidth;

      sceneControl2D.PresenterScene.RewriteScene(scene, true);
      sceneControl2D.PresenterScene.ZoomAll((int)CI.ControlLibraryWpf.WpfPresenterScene2D.PresenterMode.CoordinateFix);
    }

    /// <summary>
    /// Builds a uniform bar group for one layer, or returns null when the layer has fewer than one
    /// bar, in which case RewriteScene skips it. The edge's shape and the cover type select the
    /// position strategy, and the layer then gets NumberReinfBars identical bars of its diameter
    /// and material.
    /// </summary>
    private ReinfBarsGroupBase CreateNewLayer(ReinfCreatorLayerOnCssEdge layer)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;

      ReinfBarsGroupBase newLayer = null;
      IReinforcedSectionObserver reinfObserver = drc.ReinfSection as IReinforcedSectionObserver;
      if (layer.NumberReinfBars < 1)
      {
        return null;
      }

      BarTypePos barTypePos = null;
      if (layer.IsEdgeArced(reinfObserver as IReinforcedSection))
      {
        // On arced edges, ByCss (index 0) is passed as a cover of -1.0; otherwise the user's
        // EdgeCover is used.
        double cover = layer.TypeCoverInx == 0 ? -1.0 : layer.EdgeCover;
        // Touch is changed to BarCenter on arced edges and stored back into the layer, so the grid
        // shows the value actually used.
        layer.EndBarsPos = layer.EndBarsPos == EndBarPosition.Touch ? EndBarPosition.BarCenter : layer.EndBarsPos;         //do not allow barstouch for CSection arced edge       
        barTypePos = new BarTypePosLayerOnCssArcEdge(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, cover, layer.EndBarsPos);  //hook to actual edge        
        newLayer = new ReinfBarsGroupUniform(barTypePos, layer.LongReinfDiameter, layer.LongReinfMaterial, reinfObserver, 0);
      }
      else
      {
        // Straight edges always use Touch, overwriting any other end position the row held.
        layer.EndBarsPos = EndBarPosition.Touch;
        if (layer.TypeCoverInx == 0)        //auto cover (css)
        {
          barTypePos = new BarTypePosLayerOnCssEdge(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, true, true);   //hook to actual edge with xCss on both sides                
        }
        else    //user define cover
        {
          // User-defined covers use the Pure variant when the section is not a pure polygon, and
          // the other variant when it is; both take the edge cover and the left and right cover
          // values.
          if (!drc.PurePolygon)
          {
            barTypePos = new BarTypePosLayerOnPureCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false, false);   //hook to actual edge                        
          }
          else
          {
            barTypePos = new BarTypePosLayerOnCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false, false);   //hook to actual edge                                    
          }
        }
        newLayer = new ReinfBarsGroupUniform(barTypePos, layer.LongReinfDiameter, layer.LongReinfMaterial, reinfObserver, 0);
      }

      // Every bar has the layer's diameter and material; the group's position strategy decides
      // where they go.
      for (int i = 0; i < layer.NumberReinfBars; i++)
      {
        ReinfBarInGroup bar = new ReinfBarInGroup(layer.LongReinfDiameter, layer.LongReinfMaterial, reinfObserver);
        newLayer.Bars.Add(bar);
      }

      return newLayer;
    }

    /// <summary>
    /// Maps a component's position in the cross-section to its Id, or returns -1 when there is no
    /// section or the index is out of range; with two components, index 2 gives -1.
    /// </summary>
    private int ComponentId(int indexCssComponent)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      if (drc.ReinfSection != null && indexCssComponent >= 0 && indexCssComponent < drc.ReinfSection.CrossSection.Components.Items.Count)
      {
        return drc.ReinfSection.CrossSection.Components.Items.ElementAt(indexCssComponent).Id;
      }
      else
      {
        return -1;
      }
    }

    private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      RewriteScene();
    }

    private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
      RewriteScene();
    }

    /// <summary>
    /// Fills a row's lists and defaults the same way as the Loaded handler, but takes the default
    /// edge from RegionsCss when it is present. A row without a material is treated as new and
    /// copies its settings from another layer. Each loaded row also triggers a full redraw.
    /// </summary>
    private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;

      IList<string> edges = GetComboItems();

      IList<IRegion2D> cssRegions = (drc.RegionsCss != null) ? drc.RegionsCss.Values.ToList<IRegion2D>() : null;
      int smallestEdge = (cssRegions != null) ? LongReinfLayerCreator.FindLowerCrossSectionEdge(cssRegions) : LongReinfLayerCreator.FindLowerCrossSectionEdge(drc.ReinfSection);

      object row = e.Row.Item;
      if (row != null && row is ReinfCreatorLayerOnCssEdge)
      {
        ReinfCreatorLayerOnCssEdge layer = row as ReinfCreatorLayerOnCssEdge;

        //add component edges
        if (layer.CompEdgeCollection == null || layer.CompEdgeCollection.Count < 1)
        {
          foreach (string item in edges)
          {
            layer.CompEdgeCollection.Add(item);
          }
        }
        //add type cover
        if (layer.TypeCover.Count < 1)
        {
          layer.TypeCover.Add(Properties.Resources.ByCss);
          layer.TypeCover.Add(Properties.Resources.ByUser);
          layer.TypeCoverInx = (layer is ReinfCreatorLayerOnPureCssEdge) ? 1 : 0;    //By CSS if line section or flange or user input for shell section      
          layer.IndexCompEdge = smallestEdge;
        }
        //update reinforced section if needed
        if (layer.ReinfSection == null)
        {
          layer.SetReinfSectionAndComponent(drc.ReinfSection, 0, drc.LcsRotation, drc.MprlControler, null, null, null, drc.CheckMember, drc.StandaloneRcs);
        }

        // Refreshes ByCss covers before the copy below, which can overwrite EdgeCover,
        // LeftEdgeCover and RightEdgeCover for a new row.
        UpdateLayerCover(layer);

        //update new parameters        
        if (layer.LongReinfMaterial == null)
        {
          layer.LongReinfMaterial = drc.LongReinfMaterial;

          // Copies from IndexLayerToCopy when it is at least 0 and below Count - 1, otherwise from
          // the row just before this one. A new fourth row with IndexLayerToCopy -1 copies row
          // index 2, and the first row (index 0) copies nothing.
          int indexToCopy = layer.IndexLayerToCopy >= 0 && layer.IndexLayerToCopy < drc.Layers.Count - 1 ? layer.IndexLayerToCopy : drc.Layers.IndexOf(layer) - 1;
          if (indexToCopy >= 0)
          {
            ReinfCreatorLayerOnCssEdge previousLayer = drc.Layers[indexToCopy];
            layer.NumberReinfBars = previousLayer.NumberReinfBars;
            layer.LongReinfDiameter = previousLayer.LongReinfDiameter;

            // Moves to the next edge, or back one when the source is already on the last edge;
            // with 8 entries, source edge 3 gives 4 and source edge 7 gives 6.
            layer.IndexCompEdge = (previousLayer.IndexCompEdge < layer.CompEdgeCollection.Count - 1) ? (previousLayer.IndexCompEdge + 1) : previousLayer.IndexCompEdge - 1;
            layer.TypeCoverInx = previousLayer.TypeCoverInx;
            layer.StirrupCover = previousLayer.StirrupCover;
            layer.EdgeCover = previousLayer.EdgeCover;
            layer.LeftEdgeCover = previousLayer.LeftEdgeCover;
            layer.RightEdgeCover = previousLayer.RightEdgeCover;
            if (layer.IsEdgeArced(drc.ReinfSection))
            {               //do not allow barstouch for CSection arced edge    
              layer.EndBarsPos = previousLayer.EndBarsPos == EndBarPosition.Touch ? EndBarPosition.BarCenter : previousLayer.EndBarsPos;
            }
            else
            {
              layer.EndBarsPos = EndBarPosition.Touch;
            }
          }
        }
        RewriteScene();
      }
    }

    private void grid_UnloadingRow(object sender, DataGridRowEventArgs e)
    {
      RewriteScene();
    }

    private void CssCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    /// <summary>
    /// Applies the combo index to the current row only when it differs from the row's value and is
    /// not -1, then refreshes covers and redraws.
    /// </summary>
    private void EdgeCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (sender is DataModelComboBox)
      {
        actCompEdge = (sender as DataModelComboBox).SelectedIndex;
        if (grid.CurrentCell.Item is ReinfCreatorLayerOnCssEdge)
        {
          if ((grid.CurrentCell.Item as ReinfCreatorLayerOnCssEdge).IndexCompEdge != actCompEdge && actCompEdge >= 0)
          {
            (grid.CurrentCell.Item as ReinfCreatorLayerOnCssEdge).IndexCompEdge = actCompEdge;
            UpdateLayerCover(grid.CurrentCell.Item as ReinfCreatorLayerOnCssEdge);
            RewriteScene();
          }
        }
      }
    }

    private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (grid.SelectedIndex >= 0)
      {
        RewriteScene();
      }
    }

    /// <summary>
    /// Counts the outline segments of the component's own Geometry, not of RegionsCss, and returns
    /// 0 without a section or when compInx is past the end.
    /// </summary>
    private int GetSelectComponentEdgesCout(int compInx)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      if (drc.ReinfSection != null && drc.ReinfSection.CrossSection != null && compInx < drc.ReinfSection.CrossSection.Components.Items.Count)
      {
        return drc.ReinfSection.CrossSection.Components.Items[compInx].Geometry.Outline.Segments.Count;
      }
      return 0;
    }

    /// <summary>
    /// Index 0 means ByCss, so the covers are reloaded from the section; the preview is redrawn
    /// whatever was picked.
    /// </summary>
    private void TypeCoverCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (sender is DataModelComboBox && (sender as DataModelComboBox).SelectedIndex == 0)
      {
        if (grid.CurrentCell.Item is ReinfCreatorLayerOnCssEdge)
        {
          ReinfCreatorLayerOnCssEdge layer = grid.CurrentCell.Item as ReinfCreatorLayerOnCssEdge;
          UpdateLayerCover(layer);
        }
      }
      RewriteScene();
    }

    private void BarDistanceTypeCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The combo index is compared with the enum value of Touch; on an arced edge the choice is
      // reverted to BarCenter.
      if (sender is DataModelComboBox && (sender as DataModelComboBox).SelectedIndex == (int)EndBarPosition.Touch)
      {
        if (grid.CurrentCell.Item is ReinfCreatorLayerOnCssEdge)
        {
          ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
          ReinfCreatorLayerOnCssEdge layer = grid.CurrentCell.Item as ReinfCreatorLayerOnCssEdge;
          if (layer.IsEdgeArced(drc.ReinfSection))
          {                    //do not allow barstouch for CSection arced edge       
            layer.EndBarsPos = EndBarPosition.BarCenter;
          }
        }
      }
      RewriteScene();
    }

    #region Helpers
    /// <summary>
    /// Works only for ByCss layers. It reads the cover of the layer's edge and of its neighbours,
    /// wrapping around the outline: with 4 edges, edge 0 takes left 3 and right 1, and edge 3 takes
    /// left 2 and right 0. It is skipped when the covers list exists but is empty.
    /// </summary>
    private void UpdateLayerCover(ReinfCreatorLayerOnCssEdge layer)
    {
      if (layer.TypeCoverInx == 0)      //By CSS
      {
        ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
        if (drc.ReinfSection != null && (drc.ReinfSection.ShearReinf.Covers.Covers == null || drc.ReinfSection.ShearReinf.Covers.Covers.Count > 0))
        {
          int indexComp = layer.IndexCssComponent;
          int indexEdge = layer.IndexEdgeActComp;
          layer.EdgeCover = drc.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(ComponentId(indexComp), indexEdge);

          int compsCount = GetSelectComponentEdgesCout(indexComp);

          layer.LeftEdgeCover = drc.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(ComponentId(indexComp), (indexEdge == 0) ? (compsCount - 1) : (indexEdge - 1)); 
          layer.RightEdgeCover = drc.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(ComponentId(indexComp), (indexEdge == compsCount - 1) ? 0 : indexEdge + 1);
        }
      }
    }

    /// <summary>
    /// Identifies columns by SortMemberPath. ByCss rows cannot edit any of the three covers, and
    /// user-cover rows on arced edges cannot edit the left and right covers; other cells stay
    /// editable.
    /// </summary>
    private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
    {
      ReinfCreatorLayerOnCssEdge layer = e.Row.Item as ReinfCreatorLayerOnCssEdge;
      if (layer != null)
      {
        ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
        if (layer.TypeCoverInx == 0)
        {
          if (e.Column.SortMemberPath == "EdgeCover" || e.Column.SortMemberPath == "LeftEdgeCover" || e.Column.SortMemberPath == "RightEdgeCover")
          {
            e.Cancel = true;
          }
        }
        else if (layer.IsEdgeArced(drc.ReinfSection))
        {
          if (e.Column.SortMemberPath == "LeftEdgeCover" || e.Column.SortMemberPath == "RightEdgeCover")
          {
            e.Cancel = true;
          }
        }
        e.EditingEventArgs.Handled = true;
      }
    }

    private void ImportClick(object sender, RoutedEventArgs e)
    {
      // A null path means the dialog was cancelled or the chosen file no longer exists, and
      // nothing is imported.
      string path = OpenFile(Properties.Resources.ReadLongReinfFromFileFilter, Properties.Resources.ReadLongReinfFromFileTitle);
      if (path != null)
      {
        ReadFile(path);
      }
    }

    /// <summary>
    /// Opens a file dialog.
    /// </summary>
    /// <returns>The path of a file to be opened.</returns>
    private static string OpenFile(string filter, string title)
    {
      // Single-file dialog; returns null unless the user confirms and the file exists.
      var dialog = new OpenFileDialog();
      dialog.Filter = filter;
      dialog.Title = title;
      dialog.Multiselect = false;

      if (dialog.ShowDialog() == true && File.Exists(dialog.FileName))
      {
        return dialog.FileName;
      }

      return null;
    }

    /// <summary>
    /// Reads a text file and creates reinforcement layers from its lines.
    /// </summary>
    /// <param name="filePath">The path of a file to be read.</param>
    private void ReadFile(string filePath)
    {
      string text = null;
      using (StreamReader reader = new StreamReader(filePath))
      {
        int character;
        while ((character = reader.Peek()) > -1)
        {
          if (character > 32)
          {
            if (character == 60)
            {
              try
              {
                XElement passElement = XElement.Load(filePath);
                passElement = passElement.Element("ReinfLayerOnEdge");
                if (passElement != null)
                {
                  text = passElement.ToString();
                  text = text.Replace("<ReinfLayerOnEdge>", string.Empty);
                  text = text.Replace("</ReinfLayerOnEdge>", string.Empty);
                }
              }
              catch (Exception e)
              {
                text = Properties.Resources.ReadLongReinfFromFileError + "\n" + e.Message;
                // Error messages are cut to 512 characters plus "..." so the message box stays
                // readable.
                if (text.Length > 512)
                {
                  text = text.Substring(0, 512) + "...";
                }
                MessageBox.Show(text);
                text = null;
              }
            }
            else
            {
              text = File.ReadAllText(filePath);
            }
            break;
          }
          reader.Read();
        }
      }

      if (text != null)
      {
        // Snapshot of the current layers, taken before the list is cleared so a failed import can
        // put them back.
        List<ReinfCreatorLayerOnCssEdge> oldLayers = new List<ReinfCreatorLayerOnCssEdge>((this.DataContext as ReinfCreatorLayerOnCssEdgeCollection).Layers);
        try
        {
          string[] lines = StringHelper.ParseLine(text);

          if (lines != null)
          {
            (this.DataContext as ReinfCreatorLayerOnCssEdgeCollection).Layers.Clear();
            // Selection is cleared before the new rows arrive, because the old selected item is no
            // longer in the list.
            grid.SelectedIndex = -1; 
            foreach (string line in lines)
            {
              // A line that cannot be turned into a layer throws an IOException carrying that
              // line, which the catch below shows after restoring the old layers; any other
              // failure shows only the generic error text.
              ParseBarLine(line, new PLConverter());
            }
            RewriteScene();
          }
        }
        catch (IOException ex)
        {
          RestoreLayers(oldLayers);
          text = Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
          if (text.Length > 512)
          {
            text = text.Substring(0, 512) + "...";
          }
          MessageBox.Show(text);
        }
        catch
        {
          RestoreLayers(oldLayers);
          MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
        }
      }
    }

    /// <summary>
    /// Puts back the layers that existed before an import and redraws the scene.
    /// </summary>
    private void RestoreLayers(List<ReinfCreatorLayerOnCssEdge> oldLayers)
    {
      ReinfCreatorLayerOnCssEdgeCollection collection = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      collection.Layers.Clear();
      foreach (ReinfCreatorLayerOnCssEdge layer in oldLayers)
      {
        collection.Layers.Add(layer);
      }
      grid.SelectedIndex = -1;
      RewriteScene();
    }

    /// <summary>
    /// Delegates parsing to the collection and turns a false result into an IOException whose
    /// message is the line itself.
    /// </summary>
    private void ParseBarLine(string line, IValueConverter unit)
    {
      if (!(this.DataContext as ReinfCreatorLayerOnCssEdgeCollection).CreateLayerFromImportLine(line, unit))
      {
        throw new IOException(line);
      }
    }

    private void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, Point pt)
    {
    }

    private void NewRow(object sender, RoutedEventArgs e)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      // The collection inserts the new layer relative to the current selection (-1 when none), and
      // the returned layer becomes both the selected and the current item.
      grid.SelectedItem = drc.AddNewLayer(grid.SelectedIndex);
      grid.CurrentItem = grid.SelectedItem;
    }

    private void DeleteRow(object sender, RoutedEventArgs e)
    {
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      // Passes the selected row, which is null when nothing is selected.
      drc.DeleteLayer(grid.SelectedItem as ReinfCreatorLayerOnCssEdge);
    }

    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
      RewriteScene();
    }

    /// <summary>
    /// Builds one label for each outline segment of each component. It prefers the region stored in
    /// RegionsCss under the component's Id and falls back to the component's Geometry. Labels are
    /// 1-based, and with several components each gets a "component / " prefix: components with 4
    /// and 3 segments give "1 / 1" to "1 / 4", then "2 / 1" to "2 / 3". The list is empty without a
    /// section.
    /// </summary>
    private IList<string> GetComboItems()
    {   
      ReinfCreatorLayerOnCssEdgeCollection drc = this.DataContext as ReinfCreatorLayerOnCssEdgeCollection;
      IList<string> comboItems = new List<string>();
      if (drc.ReinfSection != null && drc.ReinfSection.CrossSection != null)
      {     
        foreach (ICssComponent cpsItem in drc.ReinfSection.CrossSection.Components.Items)
        {
          IRegion2D geometry = null;
          if (drc.RegionsCss == null || !drc.RegionsCss.TryGetValue(cpsItem.Id, out geometry) || geometry == null)
          {
            geometry = cpsItem.Geometry;
          }
          for (int i = 1; i <= geometry.Outline.Segments.Count; i++)
          {
            string moreComps = drc.MoreComponentCss ? ((drc.ReinfSection.CrossSection.Components.Items.IndexOf(cpsItem) + 1).ToString() + " / ") : string.Empty;
            string item = moreComps + i.ToString();
            comboItems.Add(item);
          }
        }
      }
      return comboItems;
    }
    #endregion //Helpers
    #endregion //Event Handler

  }
}
