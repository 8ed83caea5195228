// Stand-in for Telerik UI for WPF: groups a grid view's items by the key an expression gives.
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    public class GroupDescriptor<TElement, TKey, TSortingKey> : IGroupDescriptor
    {
        private Func<TElement, TKey> key;
        private Expression<Func<TElement, TKey>> groupingExpression;

        public Expression<Func<TElement, TKey>> GroupingExpression
        {
            get => groupingExpression;
            set
            {
                groupingExpression = value;
                key = value?.Compile();
            }
        }

        /// <summary>The same expression as GroupingExpression, under the name some callers give it.</summary>
        public Expression<Func<TElement, TKey>> Member
        {
            get => GroupingExpression;
            set => GroupingExpression = value;
        }

        public GroupDescription CreateGroupDescription() => new KeyGroupDescription(item => key == null ? null : (object)key((TElement)item));

        private sealed class KeyGroupDescription : GroupDescription
        {
            private readonly Func<object, object> key;

            public KeyGroupDescription(Func<object, object> key) { this.key = key; }

            public override object GroupNameFromItem(object item, int level, CultureInfo culture) => key(item);
        }
    }
}
