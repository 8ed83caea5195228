/*
 * Turns a reinforcement layer type into the localized text shown in the UI, grouping several layer
 * types under one shared label. The conversion only goes one way, and unknown types show as empty
 * text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Displays reinforcement layer type as string instead of enum
    /// </summary>
    public class ReinfLayerTypeStringConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts ReinfLayerType value to human readable string
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast is unboxing, so the value must be a boxed ReinfLayerType; a null value or a
            // value of another type throws here.
            ReinfLayerType type = (ReinfLayerType)value;
            switch (type)
            {
                // Both single-bar variants share one label, so the user cannot tell them apart in
                // the displayed text.
                case ReinfLayerType.SingleBar:
                case ReinfLayerType.SingleBarInStirrupCorner:
                    return Resources.SingleLayerType;
                // All six evenly spaced variants, including the slab, cover, between-two and
                // circle-edge forms, collapse to the single uniform label.
                case ReinfLayerType.Uniform:
                case ReinfLayerType.UniformSlab:
                case ReinfLayerType.UniformSlabInclCover:
                case ReinfLayerType.UniformBetween2:
                case ReinfLayerType.LayerOnEdgeInclCover:
                case ReinfLayerType.UniformOnCircleEdge:
                    return Resources.UniformLayerType;
                case ReinfLayerType.BarsInCorners:
                    return Resources.CornerBars;
                case ReinfLayerType.NoCornersDistBars:
                    return Resources.NoCornerBars;
                case ReinfLayerType.NoCornerBarsOnDist:
                    return Resources.NoCornerBarInDist;
                case ReinfLayerType.LayerOnTrapezoidSheet:
                    return Resources.LayerOnTrapezoidSheet;
                // Any enum value without a case here, including one added later, shows as empty
                // text rather than failing.
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning UnsetValue tells WPF binding to leave the source property unchanged, so
            // edits in a bound control never write back a layer type.
            return System.Windows.DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
