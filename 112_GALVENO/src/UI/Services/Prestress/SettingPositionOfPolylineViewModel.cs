/*
 * Holds the inputs for placing a polyline: a projection, a vertical-distance reference with its
 * header text and choice list, and the Y and X distances. The header and choice list are computed
 * on each read from Projection and VerticalDistance. The setters of those two properties raise
 * change notifications for every value derived from them. IsSettingNew decides whether the
 * projection and the X distance can be edited.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
  internal class SettingPositionOfPolylineViewModel : NotifyPropertyChangedImpl
  {
    Projection2D projection;
    VerticalDistanceFrom verticalDistance;

    public SettingPositionOfPolylineViewModel()
    {
    }

    /// <summary>
    /// A plain auto-property, so changing it does not re-announce IsEnabledProjection or
    /// IsEnabledDistanceX.
    /// </summary>
    public bool IsSettingNew { get; set; }

    public bool IsEnabledProjection
    {
      get
      {
        return IsSettingNew;
      }
    }
    public bool IsEnabledDistanceX
    {
      get
      {
        return IsSettingNew;
      }
    }
    public Projection2D Projection
    {
      get
      {
        return projection;
      }
      // Changing the projection changes the axis letters in both the choice list and the header,
      // so all three are announced; the stored reference itself is kept.
      set
      {
        projection = value;
        OnPropertyChanged(nameof(VerticalDistanceType));
        OnPropertyChanged(nameof(VerticalDistanceHeader));
        OnPropertyChanged(nameof(VerticalDistance));
      }
    }

    public VerticalDistanceFrom VerticalDistance
    {
      get
      {
        return verticalDistance;
      }
      set
      {
        verticalDistance = value;
        OnPropertyChanged(nameof(VerticalDistanceHeader));
        OnPropertyChanged(nameof(VerticalDistance));
      }
    }
    /// <summary>
    /// Both distances carry LimitingValues ranges: -100 to 100 for Y and 0 to 1000 for X.
    /// </summary>
    [LimitingValues(-100.0, 100.0)]
    public double DistanceY { get; set; }

    [LimitingValues(0.0, 1000.0)]
    public double DistanceX { get; set; }

    /// <summary>
    /// Header for VerticalDistance (Y or Z)
    /// </summary>
    public string VerticalDistanceHeader
    {
      // Returns the axis letter from Projection plus a suffix for the reference; for example, XZ
      // with Ymax gives " Z+". AxisVertical or any unmatched value gives " v".
      get
      {
        string axis = Projection == Projection2D.XY ? " Y" : " Z";
        if (VerticalDistance == VerticalDistanceFrom.Ymax)
        {
          return (axis + "+");
        }
        if (VerticalDistance == VerticalDistanceFrom.ExtremePositive)
        {
          return (axis + "e+");
        }
        if (VerticalDistance == VerticalDistanceFrom.CenterOfGravity)
        {
          return (axis + "cg");
        }
        if (VerticalDistance == VerticalDistanceFrom.ExtremeNegative)
        {
         return (axis + "e-");
        }
        if (VerticalDistance == VerticalDistanceFrom.Ymin)
        {
          return (axis + "-");
        }
        return " v";
      }
    }

    /// <summary>
    /// List of strings for vertical distance
    /// </summary>
    public IList VerticalDistanceType
    {
      // Rebuilt on every read. Because showExtremePosNeg is always 0, only four pairs are
      // returned, in the order Ymax, AxisVertical, CenterOfGravity, Ymin, each description being a
      // resource text plus the axis tag.
      get
      {

        IList<ValueDescriptionPair> list;

        string ymax = Resources.Maximum;
        string yExtremePositive = Resources.EdgeIntersection;
        string yRef =  Resources.ReferenceAxis + " v";
        string yCenterOfGravity = Resources.CentreOfGravity;
        string yExtremeNegative = Resources.EdgeIntersection;
        string ymin = Resources.Minimum;
        if (Projection == Projection2D.XZ)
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
    }
  }
}
