using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>
    /// The image buttons' style of a selection dialog under the name 084's loads picker gives it:
    /// the same dictionary as <see cref="ImageSelectionButtonStyle.GetRadButtonStyle"/>.
    /// </summary>
    public static class ControlsDeploymentHelper
    {
        public static ResourceDictionary GetResources(Size buttonSize, double space)
        {
            return ImageSelectionButtonStyle.GetRadButtonStyle(buttonSize, space);
        }
    }
}
