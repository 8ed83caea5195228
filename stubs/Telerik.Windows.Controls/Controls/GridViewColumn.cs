// Stand-in for Telerik UI for WPF: a column of a grid view; it keeps its header, template, width,
// visibility and sort order, and tells when the sort order changes.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header), typeof(object), typeof(GridViewColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty SortingStateProperty = DependencyProperty.Register(
            nameof(SortingState), typeof(SortingState), typeof(GridViewColumn), new PropertyMetadata(SortingState.None,
            (d, e) => ((GridViewColumn)d).SortingStateChanged?.Invoke(d, new RadRoutedPropertyChangedEventArgs<SortingState>((SortingState)e.OldValue, (SortingState)e.NewValue))));

        /// <summary>Raised when the column's sort order changes.</summary>
        public event System.EventHandler<RadRoutedPropertyChangedEventArgs<SortingState>> SortingStateChanged;

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public SortingState SortingState
        {
            get => (SortingState)GetValue(SortingStateProperty);
            set => SetValue(SortingStateProperty, value);
        }

        public string UniqueName { get; set; }

        public DataTemplate CellTemplate { get; set; }

        public GridViewLength Width { get; set; }
    }
}
