/*
 * Property bags that style the tables EasyTable builds: every class in the chain carries the five
 * values of TableCellPropertiess, and TableProperties and TableHeaderProperties add defaults. By
 * default a table has a black border of thickness 1 and a top margin of 2 with zero left, right
 * and bottom margins, and a header row is light gray and bold.
 */
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Protocol
{
    public class TableProperties : TableRowProperties
    {
        public TableProperties(Thickness borderThickness, Brush borderBrush, Thickness margin)
        {
            BorderThickness = borderThickness;
            BorderBrush = borderBrush;
            Margin = margin;
        }

        public TableProperties()
        {
            BorderThickness = new Thickness(1);
            BorderBrush = Brushes.Black;
            Margin = new Thickness(0, 2, 0, 0);
        }
    }

    public class TableHeaderProperties : TableRowProperties
    {
        public TableHeaderProperties()
        {
            Background = Brushes.LightGray;
            FontWeight = FontWeights.Bold;
        }
    }

    public class TableRowProperties : TableCellPropertiess
    {
    }

    public class TableCellPropertiess
    {
        public Thickness BorderThickness { get; set; }
        
        public Brush BorderBrush { get; set; }

        public Thickness Margin { get; set; }

        public Brush Background { get; set; }

        public FontWeight FontWeight { get; set; }
    }
}
