using System;
using System.Collections.Generic;
using CI.GiCL2D;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// What the plate editor shows but does not change: the plate's outline in its own plane, the
  /// welded edges, the bolts of each grid (by grid id) with their hole sizes, the grids the
  /// edited operation made, the thickness and the angle of view.
  /// </summary>
  public class PlateEditorReadOnlyData
  {
    public Path2D Outline { get; set; }

    public List<int> WeldedEdges { get; set; }

    public List<Tuple<int, List<BoltData>>> Bolts { get; set; }

    public List<Tuple<int, double>> BoreholeDiameter { get; set; }

    public double PlateThickness { get; set; }

    public List<int> ActualBoltsGridIDs { get; set; }

    public double AngleOfView { get; set; }
  }
}
