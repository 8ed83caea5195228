/*
 * Converts a ForcesIn value into its localized label for display in reports. The three known cases
 * each map to a resource string, and any other value or non-ForcesIn input yields an empty string;
 * converting back is not supported, so it can only serve one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport
{
    public class ForcesInConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is ForcesIn)
            {
                switch((ForcesIn)value)
                {
                    case ForcesIn.SelectedBolts:
                        return Properties.Resources.Bolts;
                    case ForcesIn.NodesOfConnection:
                        return Properties.Resources.Node;
                    case ForcesIn.CutSection:
                        return Properties.Resources.Position;
                }
            }
            
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
