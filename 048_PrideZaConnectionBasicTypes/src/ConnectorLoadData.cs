using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The loading of the fasteners per load case, each dictionary keyed by the load case id;
  /// LoadCases names the cases that have results.
  /// </summary>
  public class ConnectorLoadData
  {
    public IDictionary<int, string> LoadCases { get; set; }

    public IDictionary<int, BoltInternalForces> BoltInternalForcesLoadCases { get; set; }

    public IDictionary<int, BoltBearingDistances> EdgeDistances { get; set; }

    public IDictionary<int, ConcreteBlocksStressData> ConcreteBlocksStressDataLoadCases { get; set; }

    public IDictionary<int, BasePlateShearData> BasePlateShearDataLoadCases { get; set; }

    /// <summary>
    /// Ids of the plates that lie between connected plates without being connected themselves.
    /// </summary>
    public IList<int> FillerPlates { get; set; }
  }
}
