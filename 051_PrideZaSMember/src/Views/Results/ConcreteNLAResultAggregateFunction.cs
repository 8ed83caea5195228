using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Linq;
using Telerik.Windows.Data;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.SMember.ViewModels.Results.Concrete;

namespace PrideZa.SMember.Views.Results
{
    /// <summary>
    /// The aggregate function that returns the value of the source field of the item with the greatest Alpha.
    /// If a value converter is provided the converted value is returned instead.
    /// </summary>
    internal sealed class ConcreteNLAResultAggregateFunction : AggregateFunction<NLAResultTableData, object>
    {
        public ConcreteNLAResultAggregateFunction()
        {
            // The group value comes from the governing row, the one with the largest Alpha.
            this.AggregationExpression = (items => this.Max(items));
        }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        /// <summary>
        /// Must name a public property of NLAResultTableData; otherwise the reflection lookup
        /// throws.
        /// </summary>
        public string SourceField { get; set; }


        private object Max(IEnumerable<NLAResultTableData> items)
        {

            // On tied Alpha values the earlier row wins because the sort is stable. Alpha 1.2, 0.7
            // picks the first row. An empty group throws.
            NLAResultTableData item = items.OrderByDescending(section => section.Alpha).First();
            object val = item.GetType().GetProperty(this.SourceField).GetValue(item, null);
            if (this.Converter != null)
            {
                // The result is converted to string so the footer matches the formatted cells.
                return this.Converter.Convert(val, typeof(string), this.ConverterParameter, null);
            }
            return val;
        }




    }
}
