/*
 * Builds the EN detail HTML for a check result view model. The DetailViewFactoryEN method is
 * chosen by the binding parameter's text, and the value is cast to the matching view model type.
 * The detail text is always placed between the factory's header and ending.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;
using WSDataEditorControls;
using ConModeler.UserControls;

namespace ConModeler.ConnectionPlugIn
{
    class MathExpressionConverterEN : IValueConverter
    {
        public MathExpressionConverterEN()
        {

        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(DetailViewFactoryEN.HtmlHeader());

            // Parameter names match the kinds used by MathExpressionConverterCommon, but here
            // there is no code part and no fallback: an unknown name adds nothing between the
            // header and ending.
            if (parameter.ToString() == "bolts")
            {
                BoltCheckResDataVM data = (value as BoltCheckResDataVM);
                // Each branch passes the result value taken from the view model's wrapper, not the
                // view model itself.
                builder.AppendLine(DetailViewFactoryEN.BoltChekResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "preloaded_bolts")
            {
                BoltCheckResDataVM data = (value as BoltCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.PreloadedBoltChekResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "anchors")
            {
                BoltCheckResDataVM data = (value as BoltCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.AnchorChekResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "anchorsComp")
            {
                // Compressed anchors use the general ResultDetails method rather than an
                // anchor-specific one.
                BoltCheckResDataVM data = (value as BoltCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.ResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "welds")
            {
                WeldCheckResDataVM data = (value as WeldCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.WeldChekResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "cblock")
            {
                ConcreteBlockCheckResDataVM data = (value as ConcreteBlockCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.ConcreteBlockResultDetails(data.Wrapper.CloneValue()));
            }
            else if (parameter.ToString() == "baseplate")
            {
                // Baseplate results come from the shear check view model.
                BasePlateShearCheckResDataVM data = (value as BasePlateShearCheckResDataVM);
                builder.AppendLine(DetailViewFactoryEN.BasePlateResultDetails(data.Wrapper.CloneValue()));
            }

            builder.AppendLine(DetailViewFactoryEN.HtmlEnding());

            return builder.ToString();
        }

        /// <summary>
        /// One-way conversion; the HTML is for display only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
