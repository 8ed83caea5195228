/*
 * Shows an editable grid of longitudinal reinforcement bar layers, bound through DataContext to a
 * ReinfCreatorBarsLayerCollection, next to a 2D preview of the cross-section with those bars drawn
 * in. Most grid, combo box and check box handlers end by calling RewriteScene, which rebuilds the
 * preview from scratch: the section outline, optional vertex labels, one temporary bar group per
 * layer built by CreateNewLayer, dimension lines for the selected layer, and non-conformity
 * messages gathered into the status text. The start and end combo lists for each layer come from
 * GetComboItems and are filled when the control loads or a row loads. Import reads a text or XML
 * file and replaces the layers line by line, putting the previous layers back if any line fails.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.Generic;
using System.IO;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.SceneDrw2D;
using CI.Common.UnitConverters;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D;
using CI.Common.Scripts;
using GALVENO.MainApplicationProject.Common.Dialog;
using GALVENO.MainApplicationProject.Common.WPFStandards;
using GALVENO.UI.Common;
using GALVENO.Services.Concrete.Calculations;
using GALVENO.Services.Concrete.ReinforcedSection.Calculations;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Concrete.ServicePoint {
  /// <summary>
  /// Interaction logic for LongReinfPresenter.xaml
  /// </summary>
  public partial class LongReinfPresenter : ObjectPresentationControl {
    /// <summary>
    /// The scene handed to the presenter control; RewriteScene clears and refills this same
    /// instance instead of replacing it.
    /// </summary>
    Scene2D scene = new Scene2D();
    /// <summary>
    /// Setup objects built once in the constructor and reused by every redraw; cssSetup and
    /// drawingSetup get their LcsRotation refreshed on each RewriteScene.
    /// </summary>
    SetupPresenter setupPresent;
    CrossSectionPresenterSetup cssSetup;
    ReinfSectDrawingSetup drawingSetup;
    IDimLinesSetting barDimLineSetting;
    public LongReinfPresenter() {
      InitializeComponent();
      // The preview draws no coordinate shape.
      sceneControl2D.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.None;
      setupPresent = new SetupPresenter();
      // Concrete points are not labelled; setupPresent is also the source of the vertex-label
      // settings and of the dimension setup used for the selected layer.
      setupPresent.LableConcretePointsInReinfSection = Services.Concrete.ReinforcedSection.DepictConcretePoint.DoNotShow;
      cssSetup  = new CrossSectionPresenterSetup();
      drawingSetup = new ReinfSectDrawingSetup();
      barDimLineSetting = new DimLinesSetting { Standard = true };
    }

    /// <summary>
    /// Handles the ComboBox Change
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
    void ItemChange(object sender, SelectionChangedEventArgs e) {
      // Any change of this combo box only redraws the preview.
      this.RewriteScene();
    }

    /// <summary>
    /// Handles the Start Point Change
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
    void VertexChange(object sender, SelectionChangedEventArgs e) {
      // Only a real new selection updates the model; CoordBegVertes must be set before
      // GetStartPoint runs, because GetStartPoint reads it to find the vertex.
      if (sender is ComboBox && e.AddedItems.Count > 0) {
        (DataContext as ReinfCreatorBarsLayerCollection).CoordBegVertes = (sender as ComboBox).SelectedIndex;
        (DataContext as ReinfCreatorBarsLayerCollection).CoordStartPoint = this.GetStartPoint();
      }
      // The redraw happens even when nothing was added to the selection.
      this.RewriteScene();
    }

    /// <summary>
    /// Opens the file.
    /// </summary>
    /// <param name="filter">The filter.</param>
    /// <param name="title">The title.</param>
    /// <returns></returns>
    static string OpenFile(string filter, string title) {
      // Returns the chosen path only when the dialog is confirmed and the file exists; otherwise
      // null, which ImportClick treats as nothing to import.
      Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
      dlg.Filter = filter;
      dlg.Title = title;
      dlg.Multiselect = false;
      // ShowDialog returns a nullable bool, so it is compared with true.
      if (dlg.ShowDialog() == true && File.Exists ( dlg.FileName )) {
        return dlg.FileName;
      } else {
        return null;
      }
    }

    /// <summary>
    /// Handles the Loaded event of the ObjectPresentationControl object.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    void ObjectPresentationControl_Loaded ( object sender, RoutedEventArgs e ) {
      ReinfCreatorBarsLayerCollection barsLayer = this.DataContext as ReinfCreatorBarsLayerCollection;
      IList<string> coll = GetComboItems();
      foreach ( ReinfCreatorBarsLayer barLayer in barsLayer.Layers ) {
        if ( barLayer.LongReinfMaterial == null ) {
          // A layer without its own material inherits the material of the whole collection.
          barLayer.LongReinfMaterial = barsLayer.LongReinfMaterial;
        }
        // Combo lists are filled only when both begin and end lists are empty; both then point at
        // entry 0, the begin point.
        if ( barLayer.TypeInputBegin.Count < 1 && barLayer.TypeInputEnd.Count < 1 ) {
          foreach ( string point in coll ) {
            barLayer.TypeInputBegin.Add(point);  
            barLayer.TypeInputEnd.Add(point);  
          }
          barLayer.TypeInputBeginInx = 0;
          barLayer.TypeInputEndInx = 0;
        }
      }

      // Vertex
      barsLayer.CoordBegVertes = 0;

      // item
      if ( this.grid.SelectedIndex < 0 || ( this.grid.SelectedItem == null && barsLayer.Layers != null && barsLayer.Layers.Count > 0 ) ) {
        this.grid.SelectedItem = barsLayer.Layers.FirstOrDefault();
      }

      this.RewriteScene();
    }

    /// <summary>
    /// Handles the Kdyz bunka konci editovat event of the Grid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEditEndingEventArgs"/> instance containing the event data.</param>
    void Grid_RowEditEnding ( object sender, DataGridRowEditEndingEventArgs e ) {
      this.RewriteScene();
    }

    /// <summary>
    /// Rewrites the scene.
    /// </summary>
    void RewriteScene () {
      this.scene.ClearItems ();
      // westScene is the central scene holding the section and bars; the four outer scenes stay
      // null unless DrawBarsLayerDimensionLines fills them through its ref parameters.
      Scene2D westScene = new Scene2D ();
      Scene2D northScene = null;
      Scene2D southScene = null;
      Scene2D eastScene = null;
      Scene2D leftScene = null;
      String statusMessage = string.Empty;

      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      if ( rbCollection.ReinfSection != null ) {
        cssSetup.LcsRotation = rbCollection.LcsRotation;
        drawingSetup.LcsRotation = rbCollection.LcsRotation;
        // In LCS mode -1 is passed instead of a vertex index; otherwise the chosen begin vertex is
        // passed.
        CrossSectionPresenter.PresentCrossSectionInDlg ( rbCollection.ReinfSection.CrossSection, westScene, cssSetup,
          rbCollection.CoordTypeCb == CoordType.LCS ? -1 : rbCollection.CoordBegVertes, true );
        if ( rbCollection.DrawComponentEdgeNumbers ) {
          ReinfSectionBaseObjectPresenter.LabelCssVertexes ( rbCollection.ReinfSection.CrossSection, westScene, -0.004, rbCollection.LcsRotation, setupPresent );
        }

        // Vykresleni rozmernych car akt. vrstvi vyztuze
        int selectedIndex = this.grid.SelectedIndex;
        object selectedItem = this.grid.SelectedItem;
        foreach ( ReinfCreatorBarsLayer barLayer in rbCollection.Layers ) {
          // A layer whose bar count is below one yields null here and is skipped entirely,
          // including its non-conformity check.
          ReinfBarsGroupBase layerToDraw = CreateNewLayer(barLayer);
          if ( layerToDraw != null ) {
            // A non-conformity collector is created only when ConcSetup exists, because the
            // messages are later looked up through ConcSetup.NonConformity.
            INonConformityInSection nonConformity = rbCollection.ConcSetup != null ? new NonConformityInSection () : null;
            // If the bar positions cannot be updated, the layer is not drawn, but any
            // non-conformities it collected are still reported below.
            if ( layerToDraw.UpdateBarsPositions ( rbCollection.ReinfSection, false, rbCollection.ConcSetup, nonConformity ) )
            {
              Color barsLayerColor = Colors.Maroon;
              // The layer that equals the grid selection is drawn red and all others maroon; the
              // index range check rejects a stale selection.
              if ( selectedIndex >= 0 && selectedIndex < rbCollection.Layers.Count && selectedItem != null && barLayer.Equals(selectedItem) ) {
                barsLayerColor = Colors.Red;
                // Dimenze dopocitane vazby
                if ( rbCollection.DrawActLayerDimLines ) {
                  // Dimension lines are drawn only for the selected layer and only when the
                  // collection flag is set.
                  ReinfSectionPresenter.DrawBarsLayerDimensionLines ( rbCollection.ReinfSection, layerToDraw, westScene, setupPresent.CssPresenterSetup.DimensionSetup,
                    barDimLineSetting, rbCollection.LcsRotation, ref northScene, ref southScene, ref eastScene, ref leftScene);
                }
              }

              string ms = string.Empty;
              // Each layer drawing is added to the central scene as a block inserted at the
              // origin.
              westScene.AddBlockInsert ( ReinfSectionPresenter.PresentLongReinfLayer ( rbCollection.ReinfSection, layerToDraw, drawingSetup, barsLayerColor, false, ref ms, false), 1.0, 0.0, new Point ( 0.0, 0.0 ), "", null, "" );
            }

            if ( nonConformity != null && nonConformity.Items.Count > 0 ) {
              foreach ( INonConformity nc in nonConformity.Items ) {
                if ( nc != null ) {
                  INonConformityIssue issue = rbCollection.ConcSetup.NonConformity.GetNonConformityIssue(nc.Purpose);
                  // Messages get a one-based layer prefix only when several layers exist; for the
                  // second of three layers the prefix is the Resources.Line text followed by " 2 :
                  // ".
                  string prefix = rbCollection.Layers.Count > 1 ? $"{Resources.Line} {rbCollection.Layers.IndexOf(barLayer) + 1} : " : string.Empty;
                  // Messages are joined with newlines, the first one without a leading separator.
                  statusMessage = statusMessage.Length == 0 ? $"{prefix}{issue.Description}" : $"{statusMessage}\n{prefix}{issue.Description}";
                }
              }
            }
          }
        }
      }

      // A 3x3 layout with the section in the centre and the dimension scenes above, below, right
      // and left; corners and any null scene stay empty.
      Scene2D[,] matrix = new Scene2D[3, 3];
      matrix [0, 1] = northScene;
      matrix [1, 0] = leftScene;
      matrix [1, 1] = westScene;
      matrix [1, 2] = eastScene;
      matrix [2, 1] = southScene;
      double l = GALVENO.UI.Presentation2D.BaseObjectPresenter.GetScenesDistance ();
      this.scene.AddBlockInsertGrid ( matrix, 0, new Point ( 0, 0 ), l, Scene2D.BlockInsertStack.Orientation.Vertical);


      this.statusText.Text = statusMessage;
      // The status text and its border are collapsed when there is no message.
      this.statusText.Visibility = statusMessage.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
      this.statusTextBorder.Visibility = statusMessage.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
      // The text width follows the grid width minus 10 only when the grid is wider than 10;
      // otherwise the previous width is kept.
      this.statusText.Width = this.grid.ActualWidth > 10 ? this.grid.ActualWidth - 10 : this.statusText.Width;
      this.statusTextBorder.Width = this.grid.ActualWidth;

      this.sceneControl2D.PresenterScene.RewriteScene ( this.scene, true );
      // The view is zoomed to fit after every redraw.
      this.sceneControl2D.PresenterScene.ZoomAll ( 3 );
    }

    /// <summary>
    /// Creates the new layer.
    /// </summary>
    /// <param name="layer">The layer.</param>
    /// <returns></returns>
    ReinfBarsGroupBase CreateNewLayer ( ReinfCreatorBarsLayer layer ) {
      // One bar becomes a single-bar group at the begin point; more bars become a uniform group
      // between the begin and end points, holding NumberReinfBars bars; zero or a negative count
      // returns null.
      ReinfBarsGroupBase layerToDraw = null;
      // The section serves as observer only when it implements IReinforcedSectionObserver;
      // otherwise observer is null.
      IReinforcedSectionObserver observer = ( DataContext as ReinfCreatorBarsLayerCollection).ReinfSection as IReinforcedSectionObserver;
      if ( layer.NumberReinfBars == 1 ) {
        layerToDraw = new ReinfBarsGroupSingle ( new BarTypePosSingleYZ ( layer.BeginPointCoord.X, layer.BeginPointCoord.Y ), observer, false );
        ReinfBar bar = new ReinfBar ( layer.LongReinfDiameter, layer.LongReinfMaterial, observer );
        layerToDraw.Bars.Add ( bar );
      } else if ( layer.NumberReinfBars > 1 ) {
        layerToDraw = new ReinfBarsGroupUniform ( new BarTypePosLayerBetween2Points ( layer.BeginPointCoord, layer.EndPointCoord ), layer.LongReinfDiameter, layer.LongReinfMaterial, observer, 0, false );
        for ( int i = 0; i < layer.NumberReinfBars; i++ ) {
          ReinfBarInGroup bar = new ReinfBarInGroup ( layer.LongReinfDiameter, layer.LongReinfMaterial, observer );
          layerToDraw.Bars.Add ( bar );
        }
      }
      return layerToDraw;
    }

    /// <summary>
    /// Gets the start point.
    /// </summary>
    /// <returns></returns>
    Point GetStartPoint () {
      // Stays at (0,0) unless component LCS is used, a vertex is chosen and the section has a
      // cross-section.
      Point startPnt = new Point ();
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      if ( rbCollection.CoordTypeCb == CoordType.compLCS && rbCollection.CoordBegVertes >= 0 && rbCollection.ReinfSection.CrossSection != null ) {
        // The vertex index counts across all components; for example, with outlines of 4 and 3
        // segments and v = 5, the first component reduces v to 1, and the second returns the end
        // point of its segment 0.
        int v = rbCollection.CoordBegVertes;
        foreach ( ICssComponent component in rbCollection.ReinfSection.CrossSection.Components.Items ) {
          if ( v < component.Geometry.Outline.Segments.Count ) {
            // Vertex 0 of a component is its outline start point; vertex k is the end point of
            // segment k-1.
            startPnt = v == 0 ? new Point ( component.Geometry.Outline.StartPoint.X, component.Geometry.Outline.StartPoint.Y ) :
              new Point ( component.Geometry.Outline.Segments[v - 1].EndPoint.X, component.Geometry.Outline.Segments[v - 1].EndPoint.Y );
            break;
          } else {
            // An index beyond the total segment count leaves the point at (0,0).
            v -= component.Geometry.Outline.Segments.Count;
          }
        }
      }
      return startPnt;
    }

    /// <summary>
    /// Handles the Kdyz bunka konci editovat event of the Grid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.DataGridCellEditEndingEventArgs"/> instance containing the event data.</param>
    void Grid_CellEditEnding ( object sender, DataGridCellEditEndingEventArgs e ) {
      this.RewriteScene();
    }

    private void Grid_LoadingRow ( object sender, DataGridRowEventArgs e ) {
      // Runs as each row is created and prepares its layer: combo lists, section link and, for a
      // new row, values copied from another row.
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      IList<string> coll = GetComboItems();

      if ( e.Row.Item is object item && item is ReinfCreatorBarsLayer ) {
        ReinfCreatorBarsLayer viml = item as ReinfCreatorBarsLayer;
        // Begin and end lists are checked separately here, unlike the load handler, and each one
        // that gets filled selects entry 0.
        if ( viml.TypeInputBegin == null || viml.TypeInputBegin.Count < 1 ) {
          foreach ( string point in coll ) {
            viml.TypeInputBegin.Add ( point );
          }
          viml.TypeInputBeginInx = 0;
        }
        if ( viml.TypeInputEnd == null || viml.TypeInputEnd.Count < 1 ) {
          foreach ( string point in coll ) {
            viml.TypeInputEnd.Add ( point );
          }
          viml.TypeInputEndInx = 0;
        }

        if ( viml.ReinfSection == null ) {
          // A layer not yet linked to the section is linked with component index 0 and the
          // collection's settings.
          viml.SetReinfSectionAndComponent ( rbCollection.ReinfSection, 0, rbCollection.LcsRotation, rbCollection.MprlControler,
            null, null, null, rbCollection.CheckMember, rbCollection.StandaloneRcs);
        }

        // A missing material marks a freshly added row; it gets the collection material and copies
        // its values from another row.
        if ( viml.LongReinfMaterial == null ) {
          viml.LongReinfMaterial = rbCollection.LongReinfMaterial;
          // IndexLayerToCopy is used only when it is below Count - 1; otherwise the previous row
          // is copied. For the third row without a valid copy index, row 1 is copied; the first
          // row gets -1 and copies nothing.
          int copyIndex = viml.IndexLayerToCopy >= 0 && viml.IndexLayerToCopy < rbCollection.Layers.Count - 1 ? viml.IndexLayerToCopy : rbCollection.Layers.IndexOf(viml) - 1;
          if ( copyIndex >= 0 ) {
            ReinfCreatorBarsLayer layer = rbCollection.Layers [copyIndex];
            viml.NumberReinfBars = layer.NumberReinfBars;
            viml.LongReinfDiameter = layer.LongReinfDiameter;
            viml.BeginPointX = layer.BeginPointX;
            viml.BeginPointY = layer.BeginPointY;
            viml.EndPointX = layer.EndPointX;
            viml.EndPointY = layer.EndPointY;
            viml.TypeInputBeginInx = layer.TypeInputBeginInx;
            viml.TypeInputEndInx = layer.TypeInputEndInx;
          }

          // The redraw happens only for a newly initialized row, not for every row the grid loads.
          this.RewriteScene ();
        }
      }
    }

    private void grid_UnloadingRow ( object sender, DataGridRowEventArgs e ) {
      // Removing a row redraws only while some row is still selected.
      if ( this.grid.SelectedIndex >= 0 ) {
        RewriteScene ();
      }
    }

    /// <summary>
    /// Entry 0 is the begin point, followed by one entry per outline segment of each component,
    /// numbered from 1 within each component; for example, outlines of 4 and 3 segments give 8
    /// entries.
    /// </summary>
    IList<string> GetComboItems () {
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      IList<string> coll = new List<string> ();
      coll.Add ( Resources.BeginPoint );
      if ( rbCollection.ReinfSection != null && rbCollection.ReinfSection.CrossSection != null ) {
        foreach ( ICssComponent component in rbCollection.ReinfSection.CrossSection.Components.Items ) {
          for ( int i = 1; i <= component.Geometry.Outline.Segments.Count; i++ ) {
            // With several components each entry is prefixed by the one-based component number and
            // a slash.
            string prefix = rbCollection.MoreComponentCss ? Resources.Component + " " + ( rbCollection.ReinfSection.CrossSection.Components.Items.IndexOf ( component ) + 1 ).ToString () + @"/" : string.Empty;
            prefix += Resources.Vertex + " " + i.ToString ();
            coll.Add ( prefix );
          }
        }
      }
      return coll;
    }

    private void InputBegCB_SelectionChanged ( object sender, SelectionChangedEventArgs e ) {
      if ( sender is GALVENO.UI.Common.DataModelComboBox ) {
        int selectedIndex = ( sender as GALVENO.UI.Common.DataModelComboBox ).SelectedIndex;
        if ( grid.CurrentCell.Item is ReinfCreatorBarsLayer ) {
          // The new index is always stored, but a redraw happens only when it differs from the
          // layer's current value, so re-selecting the same entry does not redraw.
          bool wasChanged = !( ( grid.CurrentCell.Item as ReinfCreatorBarsLayer ).TypeInputBeginInx == selectedIndex );
          ( grid.CurrentCell.Item as ReinfCreatorBarsLayer ).TypeInputBeginInx = selectedIndex;
          if ( wasChanged ) {
            RewriteScene ();
          }
        }
      }
    }

    private void InputEndCB_SelectionChanged ( object sender, SelectionChangedEventArgs e ) {
      if ( sender is GALVENO.UI.Common.DataModelComboBox ) {
        int selectedIndex = ( sender as GALVENO.UI.Common.DataModelComboBox ).SelectedIndex;
        if ( grid.CurrentCell.Item is ReinfCreatorBarsLayer ) {
          // Same rule as the begin combo: store the index, and redraw only on a real change.
          bool wasChanged = !((grid.CurrentCell.Item as ReinfCreatorBarsLayer).TypeInputEndInx == selectedIndex);
          (grid.CurrentCell.Item as ReinfCreatorBarsLayer).TypeInputEndInx = selectedIndex;
          if ( wasChanged ) {
            RewriteScene ();
          }
        }
      }
    }

    private void Grid_SelectionChanged ( object sender, SelectionChangedEventArgs e ) {
      // Losing the selection (index -1) does not redraw.
      if ( this.grid.SelectedIndex >= 0 ) {
        RewriteScene ();
      }
    }

    private void ImportClick ( object sender, RoutedEventArgs e ) {
      // A null name means the dialog was cancelled or the file was missing.
      string fileName = OpenFile ( Resources.ReadLongReinfFromFileFilter, Resources.ReadLongReinfFromFileTitle );
      if ( fileName != null ) {
        this.ReadFile ( fileName );
      }
    }

    /// <summary>
    /// Reads the file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    private void ReadFile ( String filePath ) {
      String line = null;
      using ( StreamReader sr = new StreamReader ( filePath ) ) {
        int c;
        // Leading characters up to and including the space code are skipped; the first visible
        // character decides the format, '<' meaning XML and anything else plain text. An empty or
        // blank file leaves line null and changes nothing.
        while ( ( c = sr.Peek () ) > -1 ) {
          // To read the first not white character if exists otherwise assume that the type is text file type
          // New line character - '\n' (10)
          // Carriage return character - '\r' (13)
          // Horizontal tab character  -  '\t' (9)
          // Vertical tab character  -   '\v' (11)
          // Backspace character  -  '\b' (8)
          // Form feed character  -  '\f' (12)
          if ( c > (int)' ' ) {
            if ( c == (int)'<' ) {
              try {
                XElement xml = XElement.Load ( filePath );
                // Only the Bars child element is read; its serialized content with the Bars tags
                // removed becomes the text to parse, and without that element line stays null.
                xml = xml.Element ( "Bars" );
                if ( xml != null ) {
                  line = xml.ToString ();
                  line = line.Replace ( "<Bars>", string.Empty );
                  line = line.Replace ( "</Bars>", string.Empty );
                }
              } catch ( Exception exception ) {
                line = Resources.ReadLongReinfFromFileError + "\n" + exception.Message;
                // Error messages longer than 512 characters are cut to 512 followed by "...".
                if ( line.Length > 512 ) {
                  line = line.Substring ( 0, 512 ) + "...";
                }
                MessageBox.Show ( line );
                // After a failed XML load nothing is imported.
                line = null;
              }
            } else {
              line = File.ReadAllText ( filePath );
            }
            break;
          } else {
            sr.Read ();
          }
        }
      }
      if ( line != null ) {
        // A copy of the current layers is kept so they can be put back if parsing fails.
        List<ReinfCreatorBarsLayer> oldLayers = new List<ReinfCreatorBarsLayer> ( ( this.DataContext as ReinfCreatorBarsLayerCollection ).Layers );
        try {
          // A null result from ParseLine leaves the existing layers untouched.
          string[] lines = StringHelper.ParseLine ( line );
          if ( lines != null ) {
            ( this.DataContext as ReinfCreatorBarsLayerCollection ).Layers.Clear ();
            // The selection is cleared together with the layers it pointed into.
            this.grid.SelectedIndex = -1;
            foreach ( String l in lines ) {
              // The first line that fails throws and stops the import; layers already added from
              // earlier lines are discarded by the restore.
              ParseBarLine ( l, new PLConverter (), new AngleConverter (), new GLConverter () );
            }
            this.RewriteScene ();
          }
        } catch ( IOException ex ) {
          // The IOException message is the line that failed, so the user sees the offending text,
          // truncated the same way.
          this.RestoreLayers ( oldLayers );
          line = Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
          if ( line.Length > 512 ) {
            line = line.Substring ( 0, 512 ) + "...";
          }
          MessageBox.Show ( line );
        } catch {
          // Any other failure also restores the layers but shows only the generic error.
          this.RestoreLayers ( oldLayers );
          MessageBox.Show ( Resources.ReadLongReinfFromFileError );
        }
      }
    }

    /// <summary>
    /// Puts back the layers that existed before an import and redraws the scene.
    /// </summary>
    /// <param name="oldLayers">The layers to put back.</param>
    private void RestoreLayers ( List<ReinfCreatorBarsLayer> oldLayers ) {
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      // The same layer objects are re-added in their original order.
      rbCollection.Layers.Clear ();
      foreach ( ReinfCreatorBarsLayer layer in oldLayers ) {
        rbCollection.Layers.Add ( layer );
      }
      this.grid.SelectedIndex = -1;
      this.RewriteScene ();
    }

    /// <summary>
    /// Parses the bar line.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="unit">The unit.</param>
    /// <param name="angleUnit">The angle unit.</param>
    /// <param name="glUnit">The gl unit.</param>
    /// <exception cref="System.IO.IOException"></exception>
    private void ParseBarLine ( string line, IValueConverter unit, IValueConverter angleUnit, IValueConverter glUnit ) {
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      // A false result from the collection becomes an IOException carrying the line, which
      // ReadFile catches.
      if ( !rbCollection.CreateLayerFromImportLine(line, unit, angleUnit, glUnit)) {
        throw new IOException(line);
      }
    }

    /// <summary>
    /// Handles the Click event of the NewRow control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void NewRow ( object sender, RoutedEventArgs e ) {
      ReinfCreatorBarsLayerCollection rbCollection = this.DataContext as ReinfCreatorBarsLayerCollection;
      // The new layer is placed relative to the current selection (-1 when nothing is selected)
      // and becomes both the selected and the current item.
      this.grid.SelectedItem = rbCollection.AddNewLayer(this.grid.SelectedIndex);
      this.grid.CurrentItem = this.grid.SelectedItem;
    }

    /// <summary>
    /// Handles the Click event of the DeleteRow control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void DeleteRow ( object sender, RoutedEventArgs e ) {
      (this.DataContext as ReinfCreatorBarsLayerCollection).DeleteLayer(this.grid.SelectedItem as ReinfCreatorBarsLayer);
    }

    /// <summary>
    /// Check boxes without their own handler only trigger a redraw.
    /// </summary>
    private void CheckBox_Checked ( object sender, RoutedEventArgs e ) {
      this.RewriteScene ();
    }

    private void CheckBox_Unchecked ( object sender, RoutedEventArgs e ) {
      this.RewriteScene ();
    }

    /// <summary>
    /// The flag is stored on the collection before redrawing, because RewriteScene reads it from
    /// there.
    /// </summary>
    private void DrawActLayerDimLines_Checked ( object sender, RoutedEventArgs e ) {
      (this.DataContext as ReinfCreatorBarsLayerCollection).DrawActLayerDimLines = true;
      this.RewriteScene ();
    }

    private void DrawActLayerDimLines_Unchecked ( object sender, RoutedEventArgs e ) {
      (this.DataContext as ReinfCreatorBarsLayerCollection).DrawActLayerDimLines = false;
      this.RewriteScene ();
    }

    /// <summary>
    /// The flag is stored before redrawing, because RewriteScene reads it to decide whether
    /// vertices are labelled.
    /// </summary>
    private void DrawComponentEdgeNumbers_Checked ( object sender, RoutedEventArgs e ) {
      (this.DataContext as ReinfCreatorBarsLayerCollection).DrawComponentEdgeNumbers = true;
      this.RewriteScene ();
    }

    private void DrawComponentEdgeNumbers_Unchecked ( object sender, RoutedEventArgs e ) {
      (this.DataContext as ReinfCreatorBarsLayerCollection).DrawComponentEdgeNumbers = false;
      this.RewriteScene ();
    }

  }
}
