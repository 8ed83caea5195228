/*
 * Builds tooltip texts for model items: a design member's name with its formatted length, a hinge
 * label, a point's coordinates with an optional id and description, and a support label for nodes.
 * Numbers go through one shared GLConverter and the text comes from resource strings.
 * GetConnectionPointToolTip reuses GetPoint3DToolTip, and both point methods return an empty
 * string when they find no point.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.UI.Services.Properties;
using GALVENO.StructModel.Structure;
using System.Linq;
using GALVENO.Services.Common;
  

namespace GALVENO.UI.Services.Helpers
{
  public static class ToolTipHelper
  {
    private static readonly GLConverter glConv = new GLConverter();

    public static string GetDesignMemberToolTip(IDesignMember designMember)
    {
      var dm = new DesignMemberWrapper(designMember);
      var lStr = glConv.Convert(dm.Length, typeof(string), "default", null);
      // The converter is called with zero and the signOnly parameter, and its result is appended
      // after the formatted length.
      var sign = glConv.Convert(0d, typeof(string), "signOnly", null);
      return $"{Resources.DesignMember} {designMember.Name} - {lStr} {sign}";
    }

    public static string GetHingeElementToolTip(IPoint3D pt, IDesignMember dm)
    {
      // string.Format writes null arguments as empty text, so a missing member or a point that is
      // not an IModelItem leaves that slot blank.
      return string.Format(Resources.HingeElementTT, dm?.Name, (pt as IModelItem)?.Id);
    }

    public static string GetPoint3DToolTip(IModelItem item, PointDetails pointDetails, string description = null)
    {
      object convert(double v)=> glConv.Convert(v, typeof(string), "default", null);
      // Items that are not an IPoint3D, and any pointDetails value outside the four cases, fall
      // through to the empty string.
      if (item is IPoint3D point)
      {
        var pointStr = string.Format("[{0}; {1}; {2}]", convert(point.X), convert(point.Y), convert(point.Z));
        switch (pointDetails)
        {
          case PointDetails.CoordinatesPlain:
            return pointStr;
          case PointDetails.CoordinatesWitId:
            return $"{item.Id} {pointStr}";
          case PointDetails.CoordinatesWithDescription:
            // A null description leaves the result starting with a space before the bracket.
            return description + " " + pointStr;
          case PointDetails.CoordinatesWithDescriptionAndId:
            return $"{description} {item.Id} {pointStr}";
        }
      }

      return string.Empty;
    }

    public static string GetSupportToolTip(IPoint3D pt, IContainerStorage containerStorage)
    {
      if (containerStorage != null
          && containerStorage.TryGetContainer<IMember1D>(out var cMembers))
      {

        var points = cMembers.SelectMany(x => x.Geometry.Segments);

        // The start and end points of every segment of every member are merged without repeats,
        // then searched for one equal to pt under ==.
        var point = points.Select(s => s.StartPoint)
          .Union(points.Select(s => s.EndPoint))
          .FirstOrDefault(p => p == pt);

        if (point != null)
          return $"{PrideZa.Translation.Resources.SupportInNode} {(point as IModelItem)?.Id}";
      }
      return string.Empty;
    }

    public static string GetConnectionPointToolTip(IConnectionPoint connectionPoint)
    {
      // A null connectionPoint, a null Node, or a Node that is not
      // an IModelItem, gives an empty string.
      return ToolTipHelper.GetPoint3DToolTip(connectionPoint?.Node as IModelItem, PointDetails.CoordinatesWithDescription, connectionPoint?.Name);
    }

    public static string GetMember1DForcesToolTip()
    {
      return Resources.Member1DForcesTT;
    }
    
  }


  public enum PointDetails
  {
    CoordinatesPlain,
    CoordinatesWitId,
    CoordinatesWithDescription,
    CoordinatesWithDescriptionAndId,
  }
}
