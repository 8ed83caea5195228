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
    internal sealed class ConcreteDisplacementResultAggregateFunction : AggregateFunction<ConcreteDisplacementResultTableData, object>
    {
        public ConcreteDisplacementResultAggregateFunction()
        {
            // The group value comes from the governing row, the one with the largest Alpha.
            this.AggregationExpression = (items => this.Max(items));
        }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        /// <summary>
        /// Must name a public property of ConcreteDisplacementResultTableData; otherwise the
        /// reflection lookup throws.
        /// </summary>
        public string SourceField { get; set; }


        private object Max(IEnumerable<ConcreteDisplacementResultTableData> items)
        {

            // On tied Alpha values the stable sort keeps the earlier row. Alpha 0.4, 0.9, 0.9
            // picks the second row. An empty group throws.
            ConcreteDisplacementResultTableData item = items.OrderByDescending(section => section.Alpha).First();
            object val = item.GetType().GetProperty(this.SourceField).GetValue(item, null);
            if (this.Converter != null)
            {
                // The result is converted to string for display in the group footer.
                return this.Converter.Convert(val, typeof(string), this.ConverterParameter, null);
            }
            return val;
        }




    }
}
