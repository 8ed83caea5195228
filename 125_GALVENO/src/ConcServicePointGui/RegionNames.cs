using Prism.Regions;

namespace ConcServicePointGui
{
  /// <summary>
  /// Defines the names of the regions used in the application.
  /// </summary>
  /// <remarks>
  /// Using class members instead of strings directly helps to avoid typos.
  /// </remarks>
  public class RegionNames
  {
    /// <summary>
    /// The name of the region where the main toolbar of the application 
    /// is located.
    /// </summary>
    public const string MainToolBar = "MainToolBar";

    /// <summary>
    /// The name of the region where the main view of the application 
    /// is located.
    /// </summary>
    public const string MainRegion = "MainRegion";
  }
}
