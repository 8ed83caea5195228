/*
 * Telerik grid aggregate that, for a group of SummaryNLAResultTableData rows, returns the
 * SourceField property value of the row ranked highest when each row is converted to double. If
 * Converter is set, that value is passed through it first.
 */
using PrideZa.SMember.ViewModels.Results.Concrete;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace PrideZa.SMember.Views.Results
{
    internal sealed class SummaryNLAResultAggregateFunction :
        AggregateFunction<SummaryNLAResultTableData, object>
    {
        public SummaryNLAResultAggregateFunction() : base()
        {
            // The lambda reads SourceField and Converter only when aggregation runs, so they can
            // be set after construction.
            this.AggregationExpression = items => this.Max(items);
        }

        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string SourceField { get; set; }

        private object Max(IEnumerable<SummaryNLAResultTableData> items)
        {
            var maxItem = items
                .OrderByDescending(section => (double)section)
                .First();

            // SourceField must name a public property; otherwise GetProperty returns null and this
            // line throws.
            object result = maxItem.GetType().GetProperty(this.SourceField).GetValue(maxItem, null);

            if (this.Converter != null)
            {
                // The converter gets string as its target type and a null culture.
                return this.Converter.Convert(
                    result,
                    typeof(string),
                    this.ConverterParameter,
                    null);
            }

            return result;
        }
    }
}
