// Stand-in for Telerik UI for WPF: sorts a grid view's items by the key an expression gives.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public class SortDescriptor<TElement, TKey> : ISortDescriptor
    {
        private Func<TElement, TKey> key;
        private Expression<Func<TElement, TKey>> sortingExpression;

        public Expression<Func<TElement, TKey>> SortingExpression
        {
            get => sortingExpression;
            set
            {
                sortingExpression = value;
                key = value?.Compile();
            }
        }

        /// <summary>The same expression as SortingExpression, under the name some callers give it.</summary>
        public Expression<Func<TElement, TKey>> Member
        {
            get => SortingExpression;
            set => SortingExpression = value;
        }

        public ListSortDirection SortDirection { get; set; }

        public int Compare(object x, object y)
        {
            if (key == null)
                return 0;
            int result = Comparer<TKey>.Default.Compare(key((TElement)x), key((TElement)y));
            return SortDirection == ListSortDirection.Descending ? -result : result;
        }
    }
}
