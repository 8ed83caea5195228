using System.Collections.Generic;
using CI.Common;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The internal forces of one bolt, one entry for each of its shear planes.
  /// </summary>
  public class BoltInternalForcesShearPlanes : List<InternalForce>
  {
  }
}
