/*
 * Finds the thickness a weld is measured against. For a weld placed on a connected part, this is
 * the plate whose outline contains the weld's related edge. Otherwise, or when no plate matches,
 * it is the thinnest connected part.
 */
using SyneLin.Connections.Model;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
  public static class CostEstimationUtil
  {
    public static double GetWeldConnectedPartThickness(IWeld weld)
    {
      if (weld.Placement == WeldLinePlacemet.OnConnectedPart)
      {
        foreach (IWeldable connectedPart in weld.ConnectedParts)
        {
          if (connectedPart is IPlate plate && plate.Geometry.Outline.Segments.Contains<CI.Geometry3D.ISegment3D>(weld.Geometry.RelatedPltEdge))
            return plate.Thickness;
        }
      }
      return weld.ConnectedParts.Select<IWeldable, double>(c => c.Thickness).Min<double>();
    }
  }
}
