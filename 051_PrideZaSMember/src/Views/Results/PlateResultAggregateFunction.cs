using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Linq;
using Telerik.Windows.Data;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember.Views.Results
{
    /// <summary>
    /// The aggregate function that returns the value of the source field of the first item.
    /// If a value converter is provided the converted value is returned instead.
    /// </summary>
    internal sealed class PlateResultAggregateFunction : AggregateFunction<PlateResultData, object>
    {
        public PlateResultAggregateFunction()
        {
            // The name Max is kept, but the group value is taken from the first row, not from a
            // maximum.
            this.AggregationExpression = (items => this.Max(items));
        }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        /// <summary>
        /// Must name a public property of PlateResultData; otherwise GetProperty returns null and
        /// the lookup throws.
        /// </summary>
        public string SourceField { get; set; }


        private object Max(IEnumerable<PlateResultData> items)
        {

            // First throws on an empty group. The value depends on the order the grid passes rows
            // in.
            PlateResultData item = items.First();
            object val = item.GetType().GetProperty(this.SourceField).GetValue(item, null);
            if (this.Converter != null)
            {
                // Converting to string lets a grouped footer show the same formatted text as the
                // cells.
                return this.Converter.Convert(val, typeof(string), this.ConverterParameter, null);
            }
            return val;
        }




    }
}
