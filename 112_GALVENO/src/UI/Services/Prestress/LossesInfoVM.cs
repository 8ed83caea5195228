/*
 * Holds one label and number pair for the loss summary tables and formats the number, with its
 * unit, through an optional WPF value converter.
 */
using System;
using System.Windows.Data;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Export.Reports;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Class for displaying result info
    /// </summary>
    public class LossesInfoVM
    {
        public LossesInfoVM(string name, double value, IValueConverter converter)
        {
            this.Name = name;
            this.Value = value;
            this.Converter = converter;
        }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets value
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// When null, PresentationValue falls back to plain number formatting with no unit text.
        /// </summary>
        public IValueConverter Converter { get; set; }

        /// <summary>
        /// Gets presentation value
        /// </summary>
        public string PresentationValue
        {
            get
            {
                if (this.Converter != null)
                {
                    // The converter is called twice: once on 1.0 with parameter htmlSign to get
                    // the unit text, and once on Value with parameter default; a converter
                    // returning "12.5" and "mm" yields "12.5 mm".
                    var unit = this.Converter.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();

                    return this.Converter.Convert(this.Value, typeof(string), "default", System.Globalization.CultureInfo.CurrentCulture).ToString() + " " + unit;
                }
                else
                {
                    // Without a converter, double.ToString uses the current culture, so decimal
                    // separators follow the user's locale.
                    return this.Value.ToString();
                }
            }
        }
    }
}
