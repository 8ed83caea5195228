using System.Collections.Generic;
using CI.Geometry3D;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Shear force in the plane of the base plate of one load case, keyed by the concrete block's
  /// unique id.
  /// </summary>
  public class BasePlateShearData : Dictionary<int, Vector3D>
  {
  }
}
