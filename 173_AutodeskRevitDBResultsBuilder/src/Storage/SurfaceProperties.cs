namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
  /// <summary>
  /// Defines design properties of surface element
  /// </summary>
  /// <remarks>Design service API</remarks>
  public class SurfaceProperties
  {
    private double kz;

    private double h;

    /// <summary>
    /// Both values can be set freely with no range check, and both start at 0.
    /// </summary>
    public double Kz
    {
      get { return kz; }
      set { kz = value; }
    }

    public double H
    {
      get { return h; }
      set { h = value; }
    }
  }
}
