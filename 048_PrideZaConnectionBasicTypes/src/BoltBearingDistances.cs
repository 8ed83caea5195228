using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Distances of each bolt, keyed by its unique id, to the plate edges and to the nearest other
  /// bolts in the direction of its shear force, one entry for each connected plate.
  /// </summary>
  public class BoltBearingDistances
  {
    public IDictionary<int, IList<double>> BoltEdgeDistances { get; } = new Dictionary<int, IList<double>>();

    public IDictionary<int, IList<double>> BoltInterDistances { get; } = new Dictionary<int, IList<double>>();
  }
}
