using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
  /// <summary>
  /// Tapered bar design properties, built from a collection of point property definitions.
  /// </summary>
  public class BarTaperedProperties 
  {
    /// <summary>
    /// Creates an instance of BarTaperedProperties class
    /// </summary>
    /// <param name="properties">Collection of design property definitions</param>
    public BarTaperedProperties(ICollection<BarPointProperties> properties)
    {
    }
  }
}
