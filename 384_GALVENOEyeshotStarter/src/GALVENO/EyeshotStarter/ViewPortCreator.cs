namespace GALVENO.EyeshotStarter
{
  /// <summary>
  /// The viewports' creator under the name that 031's, 058's, 112's and 125's views call it by: the
  /// same class as <see cref="CI.EyeshotStarter.ViewPortCreator"/>, which makes them.
  /// </summary>
  public class ViewPortCreator : CI.EyeshotStarter.ViewPortCreator
  {
  }
}
