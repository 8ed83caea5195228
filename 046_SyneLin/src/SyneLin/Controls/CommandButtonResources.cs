using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>
    /// The image buttons' style of a selection dialog under the name 084's operation picker gives
    /// it: the same dictionary as <see cref="ImageSelectionButtonStyle.GetRadButtonStyle"/>.
    /// </summary>
    public static class CommandButtonResources
    {
        public static ResourceDictionary Create(Size buttonSize, double space)
        {
            return ImageSelectionButtonStyle.GetRadButtonStyle(buttonSize, space);
        }
    }
}
