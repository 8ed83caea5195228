/*
 * Backs a points table with two editable lists of X/Y rows, one for the XY projection and one for
 * the XZ projection. PointsY and PointsZ present these rows to callers as lists of
 * System.Windows.Point, converting on every get and set. The class also holds the primary geometry
 * choice and the vertical-distance reference of each projection, and it derives each projection's
 * header text and choice list on read from the stored enum values. IsOK checks both tables before
 * they are accepted; at the first broken rule it shows a message box and returns false.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// One editable table row; FillPoints and FillPointsInTable copy its X and Y to and from
  /// System.Windows.Point.
  /// </summary>
  public class PointsInTable
  {
    public PointsInTable()
    {
    }
    public double X { get; set; }
    public double Y { get; set; }
  }

  /// <summary>
  ///   ViewModel for PointsTableView user control
  /// </summary>
  public class PointsTableViewModel : NotifyPropertyChangedImpl
  {
    public IList<PointsInTable> PointsInTableXY { get; set; }
    public List<int> ReadOnlyColumnsXY { get; set; }
    public IList<PointsInTable> PointsInTableXZ { get; set; }
    public List<int> ReadOnlyColumnsXZ { get; set; }
    /// <summary>
    /// Projection currently being edited; together with IsNew it decides which of the two
    /// projection editors is enabled.
    /// </summary>
    Projection2D projection;
    Projection2D primaryGeometry;
    /// <summary>
    /// Reference from which vertical distances are measured, kept separately for each projection
    /// and starting at AxisVertical.
    /// </summary>
    VerticalDistanceFrom verticalDistanceY;
    VerticalDistanceFrom verticalDistanceZ;

    /// <summary>
    /// Starts as a new entry with XY primary geometry and empty lists, so the PointsY and PointsZ
    /// getters and IsOK have lists to read.
    /// </summary>
    public PointsTableViewModel()
    {
      primaryGeometry = Projection2D.XY;
      IsNew = true;
      verticalDistanceY = VerticalDistanceFrom.AxisVertical;
      verticalDistanceZ = VerticalDistanceFrom.AxisVertical;
      PointsInTableXY = new List<PointsInTable>();
      PointsInTableXZ = new List<PointsInTable>();
      ReadOnlyColumnsXY = new List<int>();
      ReadOnlyColumnsXZ = new List<int>();
    }

    #region Properties
    /// <summary>
    /// Each get builds a fresh Point list from PointsInTableXY, so changes made to the returned
    /// list are not written back. A set replaces PointsInTableXY with new row objects and raises no
    /// change notification.
    /// </summary>
    public IList<Point> PointsY
    {
      get
      {
        return FillPoints(PointsInTableXY);
      }
      set
      {
        PointsInTableXY = FillPointsInTable(value);
      }
    }
    public IList<Point> PointsZ
    {
      get
      {
        return FillPoints(PointsInTableXZ);
      }
      set
      {
        PointsInTableXZ = FillPointsInTable(value);
      }
    }

    public bool IsNew { get; set; }

    /// <summary>
    /// For a new entry both projections are editable; otherwise only the one matching Projection
    /// is. For example, Projection XZ with IsNew false gives XY false and XZ true.
    /// </summary>
    public bool IsEnabledProjectionXY
    {
      get{ return IsNew || projection == Projection2D.XY; }
    }

    public bool IsEnabledProjectionXZ
    {
      get{ return IsNew || projection == Projection2D.XZ; }
    }

    public bool IsEnabledDistanceX
    {
      get
      {
        return IsNew;
      }
    }

    /// <summary>
    /// The setter raises no notification, so IsEnabledProjectionXY and IsEnabledProjectionXZ are
    /// not re-announced when Projection changes.
    /// </summary>
    public Projection2D Projection
    {
      get
      {
        return projection;
      }
      set
      {
        projection = value;
      }
    }

    /// <summary>
    /// 2D primary geometry (XY or XZ)
    /// </summary> 
    public Projection2D PrimaryGeometry
    {
      get
      {
        return primaryGeometry;
      }
      set
      {
        // Notifies only on an actual change, and also announces the two bool views because they
        // are computed from this field.
        if (primaryGeometry != value)
        {
          primaryGeometry = value;
          OnPropertyChanged(nameof(PrimaryGeometry));
          OnPropertyChanged(nameof(IsPrimaryGeometryXY));
          OnPropertyChanged(nameof(IsPrimaryGeometryXZ));
        }
      }
    }

    public bool IsPrimaryGeometryXY
    {
      get
      {
        return primaryGeometry == Projection2D.XY;
      }
      // Setting false selects XZ, so this property and IsPrimaryGeometryXZ act as a pair of radio
      // buttons over one field.
      set
      {
        PrimaryGeometry = value ? Projection2D.XY : Projection2D.XZ;
      }
    }

    public bool IsPrimaryGeometryXZ
    {
      get
      {
        return primaryGeometry == Projection2D.XZ;
      }
      set
      {
        PrimaryGeometry = value ? Projection2D.XZ : Projection2D.XY;
      }
    }

    public VerticalDistanceFrom VerticalDistanceY
    {
      get
      {
        return verticalDistanceY;
      }
      set
      {
        // The header text is derived from this value, so the header is announced along with the
        // value itself.
        verticalDistanceY = value;
        OnPropertyChanged(nameof(VerticalDistanceHeaderY));
        OnPropertyChanged(nameof(VerticalDistanceY));
      }
    }
    public VerticalDistanceFrom VerticalDistanceZ
    {
      get
      {
        return verticalDistanceZ;
      }
      set
      {
        verticalDistanceZ = value;
        OnPropertyChanged(nameof(VerticalDistanceHeaderZ));
        OnPropertyChanged(nameof(VerticalDistanceZ));
      }
    }
    /// <summary>
    /// The Y and Z distances carry a LimitingValues range of -100 to 100, and DistanceX carries a
    /// range of 0 to 1000.
    /// </summary>
    [LimitingValues(-100.0, 100.0)]
    public double DistanceY { get; set; }
    [LimitingValues(-100.0, 100.0)]
    public double DistanceZ { get; set; }
    [LimitingValues(0.0, 1000.0)]
    public double DistanceX { get; set; }

    /// <summary>
    /// Header for VerticalDistance (Y)
    /// </summary>
    public string VerticalDistanceHeaderY
    {
      get
      {
        return VerticalDistanceHeader(Projection2D.XY, VerticalDistanceY);
      }
    }
    /// <summary>
    /// Header for VerticalDistance (Z)
    /// </summary>
    public string VerticalDistanceHeaderZ
    {
      get
      {
        return VerticalDistanceHeader(Projection2D.XZ, VerticalDistanceZ);
      }
    }

    /// <summary>
    /// Rebuilt on every read from the resource strings, with the axis suffix chosen by the
    /// projection passed in.
    /// </summary>
    public IList VerticalDistanceTypeY
    {
      get
      {
        return VerticalDistanceType(Projection2D.XY);
      }
    }
    public IList VerticalDistanceTypeZ
    {
      get
      {
        return VerticalDistanceType(Projection2D.XZ);
      }
    }
    #endregion

    /// <summary>
    /// The checks run on copies sorted by X; the stored lists keep their order. The rules are, in
    /// order: no X below zero in XY, then none in XZ (tolerance 1e-10); at least one projection
    /// must have more than one point; when both lists are non-empty, their smallest X values must
    /// agree within 1e-6; no X may repeat within a projection. For example, XY X = 0, 10 with XZ X
    /// = 0.5, 10 fails on different beginnings, while XY with two points and an empty XZ passes.
    /// </summary>
    public bool IsOK()
    {
      List<PointsInTable> listXY = PointsInTableXY.OrderBy(p => p.X).ToList();
      List<PointsInTable> listXZ = PointsInTableXZ.OrderBy(p => p.X).ToList();
      if (IsNew)
      {
        if (listXY.Any(p => Extension.IsLesser(p.X, 0, 1e-10)))
        {
          MessageBox.Show(Resources.ProjectionXYNegativeValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
        else if (listXZ.Any(p => Extension.IsLesser(p.X, 0, 1e-10)))
        {
          MessageBox.Show(Resources.ProjectionXZNegativeValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
        // A projection with zero or one point is allowed as long as the other projection has at
        // least two.
        if (listXY.Count > 1 || listXZ.Count > 1)
        {
          if (listXY.Any() && listXZ.Any() && !Extension.IsEqual(listXY.First().X, listXZ.First().X, 1e-6))
          {
            MessageBox.Show(Resources.BothProjectictionDifferentBegin, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
          else if (listXY.GroupBy(p => p.X).Count() != listXY.Count)
          {
            MessageBox.Show(Resources.ProjectionXYMultipleValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
          else if (listXZ.GroupBy(p => p.X).Count() != listXZ.Count)
          {
            MessageBox.Show(Resources.ProjectionXZMultipleValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
        }
        else
        {
          MessageBox.Show(Resources.InsufficientNumberOfPoints, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
      }
      else
      {
        if (listXY.Any(p => Extension.IsLesser(p.X, 0, 1e-10)))
        {
          MessageBox.Show(Resources.ProjectionXYNegativeValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
        else if (listXZ.Any(p => Extension.IsLesser(p.X, 0, 1e-10)))
        {
          MessageBox.Show(Resources.ProjectionXZNegativeValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
        if (listXY.Count > 1 || listXZ.Count > 1)
        {
          if (listXY.Any() && listXZ.Any() && !Extension.IsEqual(listXY.First().X, listXZ.First().X, 1e-6))
          {
            MessageBox.Show(Resources.BothProjectictionDifferentBegin, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
          else if (listXY.GroupBy(p => p.X).Count() != listXY.Count)
          {
            MessageBox.Show(Resources.ProjectionXYMultipleValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
          else if (listXZ.GroupBy(p => p.X).Count() != listXZ.Count)
          {
            MessageBox.Show(Resources.ProjectionXZMultipleValueOfX, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
          }
        }
        else
        {
          MessageBox.Show(Resources.InsufficientNumberOfPoints, Resources.ImportTable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return false;
        }
      }

      return true;
    }
    
    /// <summary>
    /// Maps the reference to a short header made of the axis letter plus a suffix. For example, XY
    /// with CenterOfGravity gives " Ycg" and XZ with Ymin gives " Z-". AxisVertical or any
    /// unmatched value gives " v" for either projection.
    /// </summary>
    private string VerticalDistanceHeader(Projection2D project, VerticalDistanceFrom verticalDistance)
    {
      string axis = project == Projection2D.XY ? " Y" : " Z";
      if (verticalDistance == VerticalDistanceFrom.Ymax)
      {
        return (axis + "+");
      }
      if (verticalDistance == VerticalDistanceFrom.ExtremePositive)
      {
        return (axis + "e+");
      }
      if (verticalDistance == VerticalDistanceFrom.CenterOfGravity)
      {
        return (axis + "cg");
      }
      if (verticalDistance == VerticalDistanceFrom.ExtremeNegative)
      {
        return (axis + "e-");
      }
      if (verticalDistance == VerticalDistanceFrom.Ymin)
      {
        return (axis + "-");
      }
      return " v";
    }

    /// <summary>
    /// Builds value/description pairs for the reference choice, each description being a resource
    /// text plus the axis tag; for XZ, the Ymax entry is Resources.Maximum followed by " Z+".
    /// Because showExtremePosNeg is always 0, the list holds four entries in the order Ymax,
    /// AxisVertical, CenterOfGravity, Ymin. The capacity of 3 is only an initial size.
    /// </summary>
    private IList VerticalDistanceType(Projection2D project)
    {
      IList<ValueDescriptionPair> list;

      string ymax = Resources.Maximum;
      string yExtremePositive = Resources.EdgeIntersection;
      string yRef = Resources.ReferenceAxis + " v";
      string yCenterOfGravity = Resources.CentreOfGravity;
      string yExtremeNegative = Resources.EdgeIntersection;
      string ymin = Resources.Minimum;
      if (project == Projection2D.XZ)
      {
        ymax += " Z+";
        yExtremePositive += " Ze+";
        yCenterOfGravity += " Zcg";
        yExtremeNegative += " Ze-";
        ymin += " Z-";
      }
      else
      {
        ymax += " Y+";
        yExtremePositive += " Ye+";
        yCenterOfGravity += " Ycg";
        yExtremeNegative += " Ye-";
        ymin += " Y-";
      }
      int showExtremePosNeg = 0;

      list = new List<ValueDescriptionPair>(3);
      list.Add(new ValueDescriptionPair(VerticalDistanceFrom.Ymax, ymax));
      if (showExtremePosNeg != 0)
      {
        list.Add(new ValueDescriptionPair(VerticalDistanceFrom.ExtremePositive, yExtremePositive));
      }
      list.Add(new ValueDescriptionPair(VerticalDistanceFrom.AxisVertical, yRef));
      list.Add(new ValueDescriptionPair(VerticalDistanceFrom.CenterOfGravity, yCenterOfGravity));
      if (showExtremePosNeg != 0)
      {
        list.Add(new ValueDescriptionPair(VerticalDistanceFrom.ExtremeNegative, yExtremeNegative));
      }
      list.Add(new ValueDescriptionPair(VerticalDistanceFrom.Ymin, ymin));

      return list as IList;
    }

    /// <summary>
    /// Null or empty input yields an empty list, never null.
    /// </summary>
    private IList<Point> FillPoints(IList<PointsInTable> pointsInTable)
    {
      List <Point> points = new List<Point>();
      if (pointsInTable != null && pointsInTable.Count > 0)
      {
        foreach (PointsInTable tablePoint in pointsInTable)
        {
          points.Add(new Point(tablePoint.X, tablePoint.Y));
        }
      }
      return points;
    }

    /// <summary>
    /// Null input yields an empty list; each Point becomes a new row object.
    /// </summary>
    private IList<PointsInTable> FillPointsInTable(IList<Point> points)
    {
      List<PointsInTable> tablePoints = new List<PointsInTable>();
      if (points != null)
      {
        foreach (Point point in points)
        {
          tablePoints.Add(new PointsInTable { X = point.X, Y = point.Y });
        }
      }
      return tablePoints;
    }
  }
}
