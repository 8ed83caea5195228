// Stand-in for Telerik UI for WPF: the width of a grid view's column.
namespace Telerik.Windows.Controls
{
    public struct GridViewLength
    {
        public GridViewLength(double value) : this(value, GridViewLengthUnitType.Pixel) { }

        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }
    }
}
