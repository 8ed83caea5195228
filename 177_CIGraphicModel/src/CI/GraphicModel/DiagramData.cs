// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// A diagram along a member: its nodes (values at relative positions) and its colour regions,
  /// with the factor it was created with.
  /// </summary>
  public class DiagramData
  {
    private readonly List<DiagramRegion> regions = new List<DiagramRegion>();
    private readonly List<DiagramNode> nodes = new List<DiagramNode>();

    public DiagramData(double factor)
    {
      Factor = factor;
    }

    public double Factor { get; }

    public IList<DiagramRegion> Regions => regions;

    public IList<DiagramNode> Nodes => nodes;

    public void AddDiagramRegion(Color color, double bound)
    {
      regions.Add(new DiagramRegion(color, bound));
    }

    public void AddDiagramNode(DiagramNode node)
    {
      nodes.Add(node);
    }
  }
}
