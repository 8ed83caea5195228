/*
 * A user control that exposes a title, an item source, a selected item, an empty-list message and
 * a tip flag as dependency properties, so the control's XAML and its host can bind to them. Each
 * property has a CLR wrapper that only forwards to GetValue and SetValue. The defaults are an
 * empty string for the two texts, null for the source and selected item, and false for the tip
 * flag.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for DesignSolutionListControl.xaml
    /// </summary>
    public partial class DesignSolutionListControl : UserControl
    {
        /// <summary>
        /// WPF bindings and XAML set the value through TitleProperty directly, not through this
        /// wrapper, so logic added to the accessors would not run for them. The same applies to
        /// every wrapper below.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DesignSolutionListControl), new PropertyMetadata(string.Empty));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Typed as the non-generic IEnumerable, so any collection is accepted; a null default
        /// means the list starts empty.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DesignSolutionListControl), new PropertyMetadata(null));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Registered with plain PropertyMetadata and no BindsTwoWayByDefault flag, so a host
        /// binding must request Mode=TwoWay explicitly to receive the user's selection.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DesignSolutionListControl), new PropertyMetadata(null));

        public string EmptyMessage
        {
            get { return (string)GetValue(EmptyMessageProperty); }
            set { SetValue(EmptyMessageProperty, value); }
        }

        /// <summary>
        /// The text shown in place of the list, presumably when it has no items; its empty-string
        /// default shows nothing.
        /// </summary>
        public static readonly DependencyProperty EmptyMessageProperty =
            DependencyProperty.Register("EmptyMessage", typeof(string), typeof(DesignSolutionListControl), new PropertyMetadata(string.Empty));

        public bool IsTipVisible
        {
            get { return (bool)GetValue(IsTipVisibleProperty); }
            set { SetValue(IsTipVisibleProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so the tip stays hidden unless the host sets or binds this property.
        /// </summary>
        public static readonly DependencyProperty IsTipVisibleProperty =
            DependencyProperty.Register("IsTipVisible", typeof(bool), typeof(DesignSolutionListControl), new PropertyMetadata(false));

        public DesignSolutionListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the scroll changed event of the ListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ScrollChangedEventArgs"/> instance containing the event data.</param>
        private void ListBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }
    }
}
