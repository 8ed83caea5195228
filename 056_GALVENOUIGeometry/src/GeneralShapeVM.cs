/*
 * Edits a general cross-section shape as a list of points. The constructor turns the region's
 * outline into an observable collection of editable vertices, keeps the region's openings in
 * OpeningsClone, and draws both in a 2D scene. Every point edit or collection change redraws the
 * scene, except while BeginEdit has paused rendering until EndEdit or CancelEdit. The command
 * either imports coordinates from an XML or plain-text file or moves the shape so its centre of
 * gravity lies at the origin; both replace the whole point collection through SetPoints.
 * UpdateModel checks the edited points and writes the outline and openings back to Region only
 * when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using System.Xml.Linq;
using System.IO;
using System.Collections.ObjectModel;
using Microsoft.Win32;

using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Common;
using GALVENO.UI.Geometry.Properties;
using CI.Geometry2D;
using static CI.Geometry2D.GeomTools2D;
using CI.Geometry2D.Characteristics;
using CI.GiCL2D;
using CI.Common.UnitConverters;
using CI.Common.GiCL2DExtensions;

using Prism.Commands;
using Prism.Mvvm;
using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Services;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;

using System.Collections.CI.Common;
using CI.DataModel;

namespace GALVENO.UI.Geometry
{
  public class GeneralShapeVM : BindableBase, IEditableObject
  {
    #region fields

    /// <summary>
    /// Used only when reporting exceptions from the command and from file reading.
    /// </summary>
    private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ci.geomitempresentation.generalshapevm", LoggerCreationOptions.Default);
    /// <summary>
    /// Set to false by BeginEdit and back to true by EndEdit or CancelEdit. Render returns at once
    /// while it is false, so a batch of grid edits does not redraw after every cell.
    /// </summary>
    private bool canRender = true;
    private IErrorHandler errorHandler;
    private DelegateCommand<GeneralShapeCommandParam?> command;
    /// <summary>
    /// The scene item for the highlighted vertex, kept so RenderMark can remove the previous mark
    /// before it adds a new one.
    /// </summary>
    private ISceneItem mark = null;
    /// <summary>
    /// The outline pen and fill brush are shared by every Render call.
    /// </summary>
    Scene2D.Pen pen = new Scene2D.Pen(Colors.Black, 0.0d);
    Scene2D.Brush brush = new Scene2D.Brush(Colors.LightGoldenrodYellow); 
    /// <summary>
    /// Only element 0 is read, as a row index into PresentedData. Element 1 is never used here.
    /// </summary>
    private int[] currentCell = new int[2];
    private string errorMessage = null;

    #endregion

    #region ctor
    /// <summary>
    /// Create VM from a items of reglon
    /// </summary>
    /// <param name="region">Dependency item of view model</param>
    public GeneralShapeVM(IRegion2D region)
    {      
      // Region is the target that UpdateModel writes to. The constructor only reads it.
      Region = region;
      //Discretization for present data.
      PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
      IPolygon2D points = new Polygon2D();
      // Turns the outline into straight vertices so that each one can be shown as a grid row.
      discretizator.Discretize(region.Outline, ref points, null);
      //ends with the starting point, so decide if to trunc this point
      if (points.Count > 1)
      {
        // A closed outline comes back with its first vertex repeated at the end. For example, a
        // square gives 5 points, and dropping the last one leaves its 4 corners.
        if (points[0].IsEqualWithTolerance(points[points.Count - 1], 1e-05))
        {
          points.RemoveAt(points.Count - 1);
        }
      }
      PresentedData = new ObservableCollection<ObservablePointClass>(points.Select(p => (ObservablePointClass)p));
      // CollectionChanged only reports later changes, so the points already in the collection are
      // subscribed directly on the next line.
      PresentedData.CollectionChanged += PresentedDataCollectionChanged;
      SubscribeNotifications(this.PresentedData);
      
      errorHandler = ErrorHandlerFactory.GetErrorHandlerInstance();
      
      //locale of possible openings for reglon
      OpeningsClone = new System.Collections.CI.Common.ObservableList<IPolyLine2D>(region.Openings);
      // The default distance by which OutlineCrossingOpening offsets the outline before testing
      // the openings, in the same units as the coordinates.
      Cover = 0.060;
      // SceneControl must exist before Render, because Render reads SceneControl.PresenterScene.
      SceneControl = new SceneControl2D();
      Render();
      
    }
    #endregion ctor

    /// <summary>
    /// Control of width and height in scopes 0.05 to 100 meters
    /// </summary>
    /// <param name="outline"></param>
    /// <returns></returns>
    private bool MinMaxSizeTest(IPolyLine2D outline)
    {
      System.Windows.Rect outline_bounds = outline.Bounds;
      // Both extents must lie in the range 0.05 to 100, with a tolerance of 1e-10. For example, a
      // width of 0.04 opens the dialog, and answering Yes accepts the shape anyway.
      if (outline_bounds.Width.IsLesser(0.05, 1E-10) || outline_bounds.Width.IsGreater(100, 1E-10) ||
        outline_bounds.Height.IsLesser(0.05, 1E-10) || outline_bounds.Height.IsGreater(100, 1E-10))
      {
        MessageBoxResult _mb_ret = MessageBox.Show(Properties.Resources.ShapeMinMaxSizeDialogMessage, Properties.Resources.ShapeMinMaxSizeDialogCaption, MessageBoxButton.YesNo, MessageBoxImage.Question);
        // Any answer other than Yes rejects the outline, and ErrorMessage is not set.
        if (_mb_ret != MessageBoxResult.Yes) return false;
      }
      return true;
    }
    

    private void Render()
    {
      if (!canRender) { return; }

      // Reuses the existing scene when there is one, and clears it so each render starts from
      // empty.
      Scene2D scene = SceneControl.PresenterScene.Scene == null ? new Scene2D() : SceneControl.PresenterScene.Scene;
      scene.ClearItems();

      //create IRegion2D
      IPolyLine2D outlineCss;
      // Builds a closed polyline from the current points so it can form a region with the
      // openings.
      Polygon2DContinuator.CreatePolyLine2D(Points, out outlineCss);
      outlineCss.Close();
      Path2D p = ConvertorGeometry2DToPath2D.Convert(new Region2D(outlineCss, OpeningsClone), false);
      scene.AddRegion(p, pen, brush);
      
      // The axis extents always include the origin. For example, bounds from (2,3) to (5,6) give
      // axes drawn from (0,0) to (5,6).
      Point minP = new Point(Math.Min(scene.Bounds.Left, 0), Math.Min(scene.Bounds.Top, 0));
      Point maxP = new Point(Math.Max(scene.Bounds.Right, 0), Math.Max(scene.Bounds.Bottom, 0));
      ItemsPresentation.PresentAxis(scene, minP, maxP, new Point(0.0d, 0.0d), Colors.DimGray);

      RenderMark(scene);

      SceneControl.PresenterScene.CoordShapeFlag = StatusCoordShape.NoVisible;
      // Pushes the rebuilt scene to the presenter, and ZoomAll then fits the view to it.
      SceneControl.PresenterScene.RewriteScene(scene, true);
      SceneControl.PresenterScene.ZoomAll(1);
      
      // Tells the bound view that the scene control's content has changed.
      RaisePropertyChanged("SceneControl");
    }

    private void RenderMark(Scene2D scene)
    {
      if (scene != null && this.currentCell != null)
      {
        // Draws nothing when the row is out of range. For example, a row of 5 with 4 points, or a
        // row of -1, adds no mark.
        if (PresentedData.Count > this.currentCell[0] && this.currentCell[0] > -1)
        {
          ObservablePointClass point = PresentedData[this.currentCell[0]];

          if (this.mark != null)
          {
            scene.RemoveItem(this.mark);
          }
          mark = scene.AddMark((Point)point, Scene2D.MarkShape.Circle, size: -0.005, color: Colors.OrangeRed);
        }
      }
    }

    /// <summary>
    /// Every vertex must be subscribed exactly once, because each subscription triggers its own
    /// Render when that vertex changes.
    /// </summary>
    private void SubscribeNotifications(IEnumerable<ObservablePointClass> collection)
    {
      foreach (var item in collection)
      {
        item.PropertyChanged += this.PointPropertyChanged;
      }
    }

    private void UnsubscribeNotifications(IEnumerable<ObservablePointClass> collection)
    {
      foreach (var item in collection)
      {
        item.PropertyChanged -= this.PointPropertyChanged;
      }
    }

    private void PointPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Render();
    }

    private void PresentedDataCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // ShiftShape needs at least 3 points, so CanExecute can only change when the count crosses
      // between 2 and 3. A count of 2 after a change means it fell from 3, and a count of 3 means
      // it may have risen from 2.
      if (PresentedData.Count == 2 || PresentedData.Count == 3)
      {
        Command.RaiseCanExecuteChanged();
      }

      // Added points are subscribed and removed points are unsubscribed. A Clear arrives as a
      // Reset with no OldItems, so anything that clears the collection must unsubscribe the points
      // first, as SetPoints and Release do.
      if (e.NewItems  != null)
      {
        SubscribeNotifications(e.NewItems.OfType<ObservablePointClass>());
      }

      if (e.OldItems != null)
      {
        UnsubscribeNotifications(e.OldItems.OfType<ObservablePointClass>());
      }

      Render();
    }

    /// <summary>
    /// Gets command for Css editor
    /// </summary>
    public DelegateCommand<GeneralShapeCommandParam?> Command
    {
      get
      {
        // Created lazily on first use, and the same instance is returned afterwards.
        if (command == null)
        {
          command = new DelegateCommand<GeneralShapeCommandParam?>(
            param => // Execute
            {
              // Starts the async void handler without awaiting it. Its exceptions are handled
              // inside RunCommandAsync.
              RunCommandAsync(param);
            },
            param => CanRunCommand(param));  // CanExecute
        }

        return command;
      }
    }

    /// <summary>
    /// Gets control for presenting General shape
    /// </summary>
    public SceneControl2D SceneControl { get; private set; }

    #region public properties

    public IPolygon2D Points
    {
      get 
      { 
        // Builds a new polygon on each call, so a caller may change it, for example by closing it,
        // without touching PresentedData.
        return new Polygon2D(PresentedData.Select(p => (Point)p));
      }
    }

    public IRegion2D Region { get; set; }
    /// <summary>
    /// Gets the points of geomitembase as presented items.
    /// </summary>
    public ObservableCollection<ObservablePointClass> PresentedData { get; private set; }
    /// <summary>
    /// Gets the points of inner outline as presented items.
    /// </summary>
    public IList<IPolyLine2D> OpeningsClone { get; private set; }

    public double Cover { get; set; }

    public int[] CurrentCell
    {
      get { return this.currentCell; }
      set
      {
        // Compares by reference, so assigning a new array that holds the same values still redraws
        // the mark.
        if (this.currentCell != value)
        {
          this.currentCell = value;

          // Updates only the mark in the existing scene instead of rebuilding the whole scene.
          Scene2D scene = SceneControl.PresenterScene.Scene;
          RenderMark(scene);
          SceneControl.PresenterScene.RewriteScene(scene, true);
        }
      }
    }

    public string ErrorMessage
    {
      get
      {
        return errorMessage;
      }

      set
      {
        // Raises PropertyChanged only when the text actually changes.
        if (this.errorMessage != value)
        {
          this.errorMessage = value;
          RaisePropertyChanged("ErrorMessage");
        }
      }
    }

    #endregion properties

    #region ShapeVM
    /// <summary>
    /// Re-render polygon
    /// </summary>
    public void GridEdit()
    {
      if (canRender)
        this.Render();
    }
    #endregion

    #region IEditableObject
    /// <summary>
    /// Cancel edit
    /// </summary>    
    public void CancelEdit()
    {
      // Rendering resumes and the scene is redrawn to show any edits made while it was paused.
      // EndEdit does the same.
      this.canRender = true;
      this.Render();
    }

    /// <summary>
    /// Begin edit
    /// </summary>
    public void BeginEdit()
    {
      this.canRender = false;
    }
   
    /// <summary>
    /// Finished edit the object, so the changed state can be saved.
    /// </summary>
    public void EndEdit()
    {
      canRender = true;
      Render();
    }
    
    #endregion

    /// <summary>
    /// Methos called when the user preses OK button.
    /// </summary>
    /// <returns>True if the presented data has been successfully validated. Otherwise false.</returns>
    public bool UpdateModel()
    {
      // Takes one snapshot of the points, so every check below sees the same vertices.
      IPolygon2D points = Points;
      //check point count
      if (points.Count < 3)
      { // because of polygon is 3 points needed
        ErrorMessage = Properties.Resources.GeneralShapeMin3Points;
        return false;
      }

      //check the line from points is not colinear together
      if (this.ArePointsCollinear(points))
      {
        ErrorMessage = Properties.Resources.GeneralShapeCollinearPoints;
        return false;
      }
      //Convert polygon points
      IPolyLine2D newOutline;
      Polygon2DContinuator.CreatePolyLine2D(new Polygon2D(points), out newOutline);
      // The size test runs on the open polyline. If the user declines the dialog, the method
      // returns false without setting a message.
      if (this.MinMaxSizeTest(newOutline) == false) { return false; } 
      newOutline.Close();
      //outline can't be asigned before checking of opening's position
      //to be able to write valid Error message
      if (this.OpeningsClone.Count > 0)
      {
        // The openings are tested against the new outline before it is assigned, so a failure
        // leaves Region unchanged.
        if (this.OutlineCrossingOpening(newOutline))
        {
          ErrorMessage = Properties.Resources.OpeningNotInsideCss;
          return false;
        }
      }
      
      this.Region.Outline = newOutline;
      this.Region.Openings = OpeningsClone;
      // Regions that implement IPropertyDataChanged are told that their data has changed.
      if (this.Region is IPropertyDataChanged)
        (this.Region as IPropertyDataChanged).NotifyPropertyChanged(null);
      return true;
    }
    /// <summary>
    /// Method called by editor when editor was closed
    /// </summary>
    public void Release()
    {
      // Release must be the last call on this object, because PresentedData is null afterwards and
      // any member that reads it will fail.
      UnsubscribeNotifications(PresentedData);
      PresentedData.Clear();
      PresentedData.CollectionChanged -= PresentedDataCollectionChanged;
      PresentedData = null;
    }

    #region Checks
    /// <summary>
    /// Center of gravity must be placed in the coordinate origin
    /// </summary>
    /// <returns></returns>
    public bool CheckCenterOfGravity()
    {
      Characteristics charact;
      IPolygon2D points = Points;
      // With fewer than 3 points there is no area to test, so the method returns true.
      if (points.Count() > 2)
      {
        // With openings, the centroid comes from the whole region. Without openings, it comes from
        // the closed polygon alone.
        if (OpeningsClone.Count > 0)
        {
          IPolyLine2D outlineCss;
          Polygon2DContinuator.CreatePolyLine2D(points, out outlineCss);
          outlineCss.Close();
          Region2D region2D = new Region2D(outlineCss, OpeningsClone);
          charact = (new Region2DCharacteristics()).Calculate(region2D);
        }
        else
        {
          points.Close();
          Polygon2DCharacteristics.Calculate(points, out charact);
        }
        // The centroid must lie within 1e-05 of the origin on both axes. For example, a square
        // from (-1,-1) to (1,1) passes.
        return charact.Cgx.IsZero(1e-05) && charact.Cgy.IsZero(1e-05);
      }
      return true;
    }    

    /// <summary>
    /// check the line from points is not colinear together
    /// </summary>
    /// <param name="points"></param>
    /// <returns></returns>
    bool ArePointsCollinear(IPolygon2D points)
    {
      int ints = points.Count;
      if (ints < 3)
        return false;
      // Compares every later edge with the first edge using the cross product. For example,
      // (0,0),(1,1),(2,2),(3,3) gives a cross product of 0 for each edge, so the method returns
      // true.
      Vector workV = points[1] - points[0];
      for (int i = 2; i < ints; i++)
      {
        Vector colinarityV = points[i] - points[i - 1];
        if (!Vector.CrossProduct(workV, colinarityV).IsZero(1e-12))
          return false;
      }
      return true;
    }
    /// <summary>
    /// Checks wheter any opening crosses the outline or are outside.
    /// </summary>
    /// <param name="outline"></param>
    /// <returns>True means opening at least partly outside the outline, otherwise false.</returns>
    bool OutlineCrossingOpening(IPolyLine2D outline)
    {
      // Subtracting 1e-05 lets an opening that sits exactly at the cover distance still pass. For
      // example, 0.060 becomes 0.05999.
      double cover = this.Cover - 1e-05;
      //discretize outline
      var outlineD = GetDiscretizedOutline(outline);

      // Only outlines that discretize to more than 3 vertices are tested. Otherwise the method
      // returns false.
      if ((outlineD != null) && (outlineD.Count() > 3))
      {
        //the outline should be closed
        if (outlineD.First().IsEqualWithTolerance(outlineD.Last(), 1e-09))
        {
          // Removes the closing duplicate vertex before the offset is taken.
          outlineD.RemoveAt(outlineD.Count() - 1);
        }

        //offset the outline
        IPolygonReader outlineCss = this.CreateOffset(new BoxListPoint(outlineD as List<System.Windows.Point>), cover);
        // If the offset does not produce exactly one polygon, the openings are not tested and the
        // method reports no crossing.
        if (outlineCss == null) { return false; }
        //test outline relation to openings
        PointInsideInPolygon outlineInside = new PointInsideInPolygon(outlineCss);
        if (outlineInside != null)
        {
          foreach (IPolyLine2D opening in this.OpeningsClone)
          {
            PointInsideInPolygon openingIsIn = new PointInsideInPolygon(new BoxListPoint(this.GetDiscretizedOutline(opening) as List<Point>));
            // Any result other than 1 counts as the opening not lying fully inside the offset
            // outline.
            if (outlineInside.TestInside(openingIsIn) != 1)
            {
              return true;
            }
          }
        }
      }
      return false;
    }
    /// <summary>
    /// Discretize the outline with some simple parameters.
    /// </summary>
    /// <param name="outline"></param>
    /// <returns></returns>
    IPolygon2D GetDiscretizedOutline(IPolyLine2D outline)
    {
      // The angle, tile length and tile count are copied onto the discretizator before Discretize
      // runs. The constructor's discretization uses the discretizator's own settings instead.
      DiscretizationParam _discretizationParam = new DiscretizationParam();
      _discretizationParam.Angle = 15;
      _discretizationParam.LengthOfTile = Double.MaxValue;
      _discretizationParam.NumberOfTiles = 1;
      //preform Discretization
      IPolygon2D _polygon = new Polygon2D();
      var _discretizator = new PolyLine2DDiscretizator();
      _discretizator.NumberOfTiles = _discretizationParam.NumberOfTiles;
      _discretizator.LengthOfTile = _discretizationParam.LengthOfTile;
      _discretizator.Angle = _discretizationParam.Angle;
      _discretizator.Discretize(outline, ref _polygon, null);
      return _polygon;
    }

    IPolygonReader CreateOffset(IPolygonReader polygon, double offset)
    {
      //perform Offset
      PolygonOffset _polyOffset = new PolygonOffset(polygon, true, true);
      // Flips the sign for counter-clockwise input, so the same cover moves the outline to the
      // same side whatever its winding.
      bool _isClockwise = polygon.PolygonIsClockwise();
      IPolygonReader[] _isOffseted = _polyOffset.MakeOffset(_isClockwise ? offset : (-offset));
      if ((_isOffseted == null) || (_isOffseted.Count() != 1)) return null;
      return _isOffseted[0];
    }
    #endregion
    #region read serialized file 
    /// <summary>
    /// Loads coordinates from a file or shifts the shape to its centre of gravity.
    /// </summary>
    /// <param name="parameter"></param>
    private async void RunCommandAsync(GeneralShapeCommandParam? parameter)
    {
      try
      {
        // A null path means the file dialog was cancelled, and nothing is read.
        if (parameter == GeneralShapeCommandParam.Import)
        {
          string filePath = GALVENO.UI.Common.FileDialogHelper.OpenFile(Resources.ReadCoordinatesFromFileFilter, Resources.ReadCoordinatesFromFileTitle);
          if (filePath != null)
          {
            await this.ReadFileAsync(filePath);
          }
        }
        else if (parameter == GeneralShapeCommandParam.ShiftShape)
        {
          // The shift changes every point and every opening, so it runs only after the user
          // confirms.
          MessageBoxResult result = MessageBox.Show(Properties.Resources.ShapeShiftMsgBoxText, Properties.Resources.ShapeShiftMsgBoxCaption,
                                                    MessageBoxButton.YesNo, MessageBoxImage.Warning);

          if (result == MessageBoxResult.Yes)
          {
            ShiftShapeToCentreOfGravity();
          }
        }
      }
      catch (Exception ex)
      {
        await errorHandler.HandleErrorAsync(ideaLogger, ex, "Working with file or ShiftShapeToCentreOfGravity failed in GeneralShapeVM", null);
      }
    }

    private bool CanRunCommand(GeneralShapeCommandParam? parameter)
    {
      // ShiftShape needs at least three points. Import is always enabled.
      if (parameter == GeneralShapeCommandParam.ShiftShape)
      {
        if (this.PresentedData.Count < 3)
        {
          return false;
        }
      }
      return true;
    }

    private async Task ReadFileAsync(string filePath)
    {
      string str = null;
      using (var sr = new System.IO.StreamReader(filePath))
      {
        int firstCh;
        // Skips leading whitespace and control characters (every value up to ' '). The first other
        // character decides the format. An empty or all-blank file leaves str null, and nothing is
        // loaded.
        while ((firstCh = sr.Peek()) > -1)
        {
          if (firstCh <= ' ')
          {
            sr.Read();
          }
          else if ((char)firstCh == '<') // beginning of xml
          {
            try
            {
              XElement doc = XElement.Load(filePath);
              XElement css = doc.Element("Css");

              if (null != css)
              {
                if (css.Elements("CssComponentData").Count() < 1)
                {
                  foreach (XElement cc in css.Elements("Component"))
                  {
                    str = cc.Value;
                    break;
                  }
                }
                else
                {
                  foreach (XElement ccd in css.Elements("CssComponentData"))
                  {
                    foreach (XElement cc in ccd.Elements("Component"))
                    {
                      str = cc.Value;
                      break;
                    }
                    break;
                  }
                }
              }
            }
            catch (Exception ex)
            {
              str = Resources.ReadCoordinatesFromFileError + "\n" + ex.Message;
              // Cuts the dialog text to 512 characters plus "...". Clearing str afterwards skips
              // parsing.
              if (str.Length > 512) str = str.Substring(0, 512) + "...";
              await errorHandler.HandleErrorAsync(ideaLogger, ex, Resources.ReadCoordinatesFromFileError, null,
                                                  new ErrorHandlingParameters { DialogMessage = str });
              str = null;
            }
            // After the XML attempt the loop ends, whether it succeeded or failed.
            break;
          }
          else
          {
            // Any other first character means the whole file is taken as coordinate text.
            str = File.ReadAllText(filePath);
            break;
          }
        }
      }

      if (str != null)
      {
        try
        {
          // The text is parsed into points, which replace the current shape only if parsing
          // succeeds.
          Point[] ps = PointHelper.Parse(str, new PLConverter());
          SetPoints(ps);
        }
        catch (IOException ex)
        {
          str = Resources.ReadCoordinatesFromFileError + "\n" + ex.Message;
          if (str.Length > 512) str = str.Substring(0, 512) + "...";
        }
        catch (Exception ex)
        {
          await errorHandler.HandleErrorAsync(ideaLogger, ex, Resources.ReadCoordinatesFromFileError, null,
                                              new ErrorHandlingParameters { DialogMessage = Resources.ReadCoordinatesFromFileError });
        }
      }
    }

    private void SetPoints(Point[] points)
    {
      UnsubscribeNotifications(this.PresentedData);
      // Replaces the collection instead of refilling it, so one PresentedData notification rebinds
      // the grid. The handlers move from the old collection to the new one, and CanExecute is
      // re-checked because the count may cross 3.
      this.PresentedData.Clear();
      PresentedData.CollectionChanged -= PresentedDataCollectionChanged;
      this.PresentedData = new ObservableCollection<ObservablePointClass>(points.Select(p => (ObservablePointClass)p));
      PresentedData.CollectionChanged += PresentedDataCollectionChanged;
      SubscribeNotifications(this.PresentedData);
      RaisePropertyChanged(nameof(PresentedData));
      Command.RaiseCanExecuteChanged();

      this.Render();
    }

    /// <summary>
    /// Translate shape to center of gravity
    /// </summary>
    void ShiftShapeToCentreOfGravity()
    {
      IPolyLine2D outlineCss;
      // The centroid is taken from the region with its openings, so the openings affect where the
      // shape ends up.
      Polygon2DContinuator.CreatePolyLine2D(new Polygon2D(this.Points), out outlineCss);
      outlineCss.Close();
      Region2D region2D = new Region2D(outlineCss, OpeningsClone);
      Characteristics charact = (new Region2DCharacteristics()).Calculate(region2D);
      // A region whose area is within 1e-09 of zero has no defined centroid, so the shape is left
      // unchanged.
      if (charact.A.IsZero(1e-09)) return;
      double Cgx = charact.Cgx;
      double Cgy = charact.Cgy;
      Polygon2D shape = new Polygon2D(this.Points);
      Matrix m = new Matrix();
      // Translates by the negated centroid. For example, a centroid of (2,1) moves every point by
      // (-2,-1), which puts (2,1) at the origin.
      m.Translate(-Cgx, -Cgy);

      // shiftning of openings
      if (this.OpeningsClone.Count() > 0)
      {
        foreach (IPolyLine2D op in this.OpeningsClone)
        {
          Point sp = op.StartPoint;
          // Moving the start point and each segment's end point moves the whole opening. The
          // openings are changed in place.
          op.StartPoint = (IdaComPoint2D)m.Transform(op.StartPoint);
          foreach (ISegment2D seg in op.Segments)
            seg.EndPoint = (IdaComPoint2D)m.Transform(seg.EndPoint);
          // Parametric openings also keep offsets, which are moved by the start point's
          // displacement: X goes to OffsetY and Y goes to OffsetZ. A shift of (-2,-1) lowers
          // OffsetY by 2 and OffsetZ by 1.
          if (op is RectanglePoly)
          {
            Point d = new Point(op.StartPoint.X - sp.X, op.StartPoint.Y - sp.Y);
            (op as RectanglePoly).OffsetY += d.X;
            (op as RectanglePoly).OffsetZ += d.Y;
          }
          else if (op is ShapeOPoly)
          {
            Point d = new Point(op.StartPoint.X - sp.X, op.StartPoint.Y - sp.Y);
            (op as ShapeOPoly).OffsetY += d.X;
            (op as ShapeOPoly).OffsetZ += d.Y;
          }
        }
      }

      Point[] arr = shape.ToArray();
      // Matrix.Transform on an array changes the array in place, so arr holds the shifted points.
      m.Transform(arr);

      // SetPoints redraws the shape, which also shows the openings that were moved above.
      SetPoints(arr);
    }

    #endregion
  }
}
