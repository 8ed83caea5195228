/*
 * Chooses a WPF data template for geometry items: polylines get PolyLineDataTemplate, line
 * segments get LineSegmentTemplate, and anything else, null included, gets UnknownItemTemplate.
 * The IPolyLine2D test runs first, so an item matching both gets the polyline template.
 */
using System.Windows;
using System.Windows.Controls;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
    public class PolylineTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PolyLineDataTemplate { get; set; }
        public DataTemplate LineSegmentTemplate { get; set; }
        public DataTemplate UnknownItemTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IPolyLine2D)
                return PolyLineDataTemplate;

            if (item is LineSegment2D)
                return LineSegmentTemplate;

            return UnknownItemTemplate;
        }
    }
}
