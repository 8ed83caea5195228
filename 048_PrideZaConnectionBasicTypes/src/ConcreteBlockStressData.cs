using System.Collections.Generic;
using System.Windows.Media.Media3D;
using CI.Geometry2D;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The compression of one concrete block under its base plates in one load case.
  /// </summary>
  public class ConcreteBlockStressData
  {
    public double NormalForceResultant { get; set; }

    /// <summary>
    /// Area of the compressed contact under the base plates.
    /// </summary>
    public double StressArea { get; set; }

    public double SupportingArea { get; set; }

    public IList<IRegion2D> SupportingRegions { get; set; }

    public Point3D CompressionCenter { get; set; }
  }
}
