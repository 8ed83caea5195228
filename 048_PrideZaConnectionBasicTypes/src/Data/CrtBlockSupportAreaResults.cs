using System.Collections.Generic;
using CI.Geometry2D;

namespace PrideZa.ConnectionBasicTypes.Data
{
  /// <summary>
  /// The regions of a concrete block that support its base plate, and their total area.
  /// </summary>
  public class CrtBlockSupportAreaResults
  {
    public IList<IRegion2D> SupportingRegions { get; set; }

    public double SupportingArea { get; set; }
  }
}
