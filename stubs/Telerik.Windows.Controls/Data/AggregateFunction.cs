// Stand-in for Telerik UI for WPF: the expression that computes one value over a group of a grid
// view's items.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public abstract class AggregateFunction<TElement, TResult>
    {
        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression { get; set; }
    }
}
