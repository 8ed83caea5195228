using CI.GraphicModel;

namespace CI.EyeshotStarter
{
  /// <summary>
  /// Creates the 3D viewports of the program's views.
  /// </summary>
  public class ViewPortCreator
  {
    /// <summary>A viewport for a view that the user works in.</summary>
    public static IViewport CreateViewPort() => new EyeshotViewport();

    /// <summary>A viewport for pictures (no symbols in it).</summary>
    public static IViewport CreatePlainViewPort()
    {
      IViewport viewport = new EyeshotViewport();
      viewport.HideCoordinateSymbol();
      viewport.HideOriginSymbol();
      return viewport;
    }
  }
}
