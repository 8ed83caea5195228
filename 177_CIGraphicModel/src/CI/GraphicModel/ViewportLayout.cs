// The 3D viewer's view control, under the name the views create it by. The renderer (the 3D viewer)
// is not rebuilt: this is 398's plain stand-in viewport; nothing is drawn to a screen.
using CI.EyeshotStarter;

namespace CI.GraphicModel
{
  /// <summary>
  /// The viewport control that a view creates and hosts itself.
  /// </summary>
  public class ViewportLayout : EyeshotViewport
  {
    /// <summary>What the labels of the focus cloud show.</summary>
    public enum FocusManCloudLabelEnum
    {
      BlockNumber,
    }
  }
}
