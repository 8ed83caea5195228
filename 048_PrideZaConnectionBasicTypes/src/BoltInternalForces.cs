using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Internal forces of the bolts of one load case, keyed by the bolt's unique id.
  /// </summary>
  public class BoltInternalForces
  {
    public BoltInternalForces()
    {
      BoltsForces = new Dictionary<int, BoltInternalForcesShearPlanes>();
    }

    public IDictionary<int, BoltInternalForcesShearPlanes> BoltsForces { get; }
  }
}
