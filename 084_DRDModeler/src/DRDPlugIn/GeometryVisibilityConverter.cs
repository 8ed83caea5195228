/*
 * Decides whether a WPF element bound to a TaskGeometryVM is shown, based on the element's key
 * passed as the converter parameter. It reads the item's DRDType and CodeType and compares the
 * parameter with three lists of keys from OutlineTree.QuotePlugin, each tied to a set of geometry
 * types. The first match collapses the element. A final rule hides two keys unless the code type
 * is Steel, and everything else stays visible.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.DRDesign;
    using SyneLin.WsLibCssService;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(DRDType), typeof(Visibility))]
    public class GeometryVisibilityConverter : IValueConverter
    {
        public GeometryVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a TaskGeometryVM. The DRDType picks which lists apply, and the
            // CodeType is used only by the final rule.
            DRDType type = ((TaskGeometryVM)value).DRDType;
            CodeType costType = ((TaskGeometryVM)value).CodeType;
            string str;
            // Column appears in all three type checks, so a Column collapses for any key in any of
            // the three lists.
            if ((type == DRDType.Beam) || (type == DRDType.Column))
            {
                str = (string)parameter;
                // A null parameter skips the list check, and evaluation falls through to the next
                // block.
                if (str != null)
                {
                    if (str == OutlineTree.QuotePlugin(41896)
                        || str == OutlineTree.QuotePlugin(41921)
                        || str == OutlineTree.QuotePlugin(41946)
                        || str == OutlineTree.QuotePlugin(41981)
                        || str == OutlineTree.QuotePlugin(42016)
                        || str == OutlineTree.QuotePlugin(42051)
                        || str == OutlineTree.QuotePlugin(42084)
                        || str == OutlineTree.QuotePlugin(42113))
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            // This second list holds a different set of keys from the first, so a Beam and a Point
            // hide different fields.
            if ((type == DRDType.Point) || (type == DRDType.StraightLine) || (type == DRDType.Column))
            {
                str = (string)parameter;
                if (str != null)
                {
                    if (str == OutlineTree.QuotePlugin(42162)
                        || str == OutlineTree.QuotePlugin(42211)
                        || str == OutlineTree.QuotePlugin(42342)
                        || str == OutlineTree.QuotePlugin(42375)
                        || str == OutlineTree.QuotePlugin(42408)
                        || str == OutlineTree.QuotePlugin(42433)
                        || str == OutlineTree.QuotePlugin(42458)
                        || str == OutlineTree.QuotePlugin(42493)
                        || str == OutlineTree.QuotePlugin(42260)
                        || str == OutlineTree.QuotePlugin(42303)
                        || str == OutlineTree.QuotePlugin(42528)
                        || str == OutlineTree.QuotePlugin(42557))
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            // This list contains every key of the first list and most keys of the second.
            if ((type == DRDType.LineLoad) || (type == DRDType.Column))
            {
                str = (string)parameter;
                if (str != null)
                {
                    if (str == OutlineTree.QuotePlugin(41896)
                        || str == OutlineTree.QuotePlugin(41921)
                        || str == OutlineTree.QuotePlugin(42433)
                        || str == OutlineTree.QuotePlugin(41946)
                        || str == OutlineTree.QuotePlugin(41981)
                        || str == OutlineTree.QuotePlugin(42493)
                        || str == OutlineTree.QuotePlugin(42016)
                        || str == OutlineTree.QuotePlugin(42375)
                        || str == OutlineTree.QuotePlugin(42051)
                        || str == OutlineTree.QuotePlugin(42528)
                        || str == OutlineTree.QuotePlugin(42084)
                        || str == OutlineTree.QuotePlugin(42162)
                        || str == OutlineTree.QuotePlugin(42113)
                        || str == OutlineTree.QuotePlugin(42211)
                        || str == OutlineTree.QuotePlugin(42303)
                        || str == OutlineTree.QuotePlugin(42557))
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            // This runs for every type, including ones matched by no block above. A null parameter
            // matches neither key here, so the element stays visible.
            str = (string)parameter;
            // For example, a Beam with key 42211 passes the first block because that key is not in
            // its list, then collapses here unless its code type is Steel.
            if ((str == OutlineTree.QuotePlugin(42113) || str == OutlineTree.QuotePlugin(42211)) && (costType != CodeType.Steel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// The conversion is one-way, so bindings using it must not write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
}
