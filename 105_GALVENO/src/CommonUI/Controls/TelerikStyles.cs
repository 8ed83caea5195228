using System.Windows;
using SyneLin.Controls;

namespace GALVENO.CommonUI.Controls
{
    /// <summary>
    /// The image buttons' style of a selection dialog under the name 084's reinforcement picker
    /// gives it: the same dictionary as <see cref="ImageSelectionButtonStyle.GetRadButtonStyle"/>.
    /// </summary>
    public static class TelerikStyles
    {
        public static ResourceDictionary GetTelerikStyles(Size buttonSize, double space)
        {
            return ImageSelectionButtonStyle.GetRadButtonStyle(buttonSize, space);
        }
    }
}
