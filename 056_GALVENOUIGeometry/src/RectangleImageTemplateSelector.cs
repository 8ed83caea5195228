/*
 * Picks an image template for a Rectangle2D from its type and proportions. A two-way slab always
 * gets its own template; otherwise height divided by width decides: IsEqual to 1 with tolerance
 * 0.001 gives the column template, below 0.5 gives the slab template, and anything else,
 * non-rectangles included, gives the beam template.
 */
using System.Windows;
using System.Windows.Controls;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
    public class RectangleImageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SlabShapeTemplate { get; set; }
        public DataTemplate BeamShapeTemplate { get; set; }
        public DataTemplate ColumnShapeTemplate { get; set; }
        public DataTemplate TwoWaySlabShapeTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var rectangle = item as Rectangle2D;
            if (rectangle != null)
            {
                if (rectangle is RectangleTwoWaySlab) return TwoWaySlabShapeTemplate;

                // Examples: 0.5 by 0.5 gives 1, a column; height 0.3 with width 0.8 gives 0.375, a
                // slab; height 0.6 with width 0.3 gives 2, a beam.
                var ratioHW = rectangle.Height / rectangle.Width;
                if (ratioHW.IsEqual(1,0.001))
                {
                    return ColumnShapeTemplate;
                }
                if (ratioHW < 0.5)
                {
                    return SlabShapeTemplate;
                }
            }
            return BeamShapeTemplate;

        }
    }
}
