// Stand-in for Telerik UI for WPF: the colours of the Office 2016 theme, kept as they are set.
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class Office2016Palette
    {
        public static Office2016Palette Palette { get; } = new Office2016Palette();

        public Color AccentColor { get; set; }

        public Color AccentFocusedColor { get; set; }

        public Color AccentMouseOverColor { get; set; }

        public Color AccentPressedColor { get; set; }
    }
}
