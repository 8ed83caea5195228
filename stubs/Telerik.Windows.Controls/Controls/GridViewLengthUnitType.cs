// Stand-in for Telerik UI for WPF: the unit of a grid view column's width.
namespace Telerik.Windows.Controls
{
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        Star,
    }
}
