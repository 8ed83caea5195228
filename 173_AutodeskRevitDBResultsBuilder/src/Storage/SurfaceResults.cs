using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
  /// <summary>
  /// Holds result values at surface points and the x and z axes of their local plane. An axis that
  /// was not supplied is stored as XYZ.Zero.
  /// </summary>
  public class SurfaceResults
  {
    private XYZ directionX;

    private XYZ directionZ;

    private List<SurfacePointResults> values = new List<SurfacePointResults>();

    /// <summary>
    /// Returns the result values in surface points
    /// </summary>
    internal IList<SurfacePointResults> Values
    {
      get { return values; }
    }

    internal XYZ DirectionX
    {
      get { return directionX; }
    }

    internal XYZ DirectionZ
    {
      get { return directionZ; }
    }

    [Obsolete("Use SurfaceResults that defines the local coordinate system")]
    public SurfaceResults(ICollection<SurfacePointResults> values, XYZ directionX)
    {
      // The values are copied into a new list, so later changes to the caller's collection do not
      // change these results.
      this.values = new List<SurfacePointResults>(values);
      this.directionX = directionX;
      // This older form gives only the x-axis, so the z-axis is left as XYZ.Zero.
      this.directionZ = XYZ.Zero;
    }

    /// <summary>
    /// Creates surface results with a local coordinate system.
    /// </summary>
    /// <param name="values">Result values in surface points</param>
    /// <param name="localCoordinateSystem">Local coordinate system. Its BasisX gives the x-axis
    /// and its BasisZ gives the z-axis of the local plane</param>
    public SurfaceResults(ICollection<SurfacePointResults> values, Transform localCoordinateSystem)
    {
      this.values = new List<SurfacePointResults>(values);
      // Only BasisX and BasisZ are kept; the transform's origin and BasisY are dropped.
      this.directionX = localCoordinateSystem.BasisX;
      this.directionZ = localCoordinateSystem.BasisZ;
    }
    
    /// <summary>
    /// With no coordinate system given, both axes are XYZ.Zero.
    /// </summary>
    public SurfaceResults(ICollection<SurfacePointResults> values)
    {
      this.values = new List<SurfacePointResults>(values);
      this.directionX = XYZ.Zero;
      this.directionZ = XYZ.Zero;
    }
  }
}
