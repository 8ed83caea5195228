// Stand-in for Telerik UI for WPF: a rating of a number of stars (WPF's range base keeps the value).
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadRating : RangeBase
    {
    }
}
