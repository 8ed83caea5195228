/*
 * A Grid that shows exactly one of two stacked children, chosen by the FirstVisible dependency
 * property. The change callback and initialization both apply the same visibility rule, which
 * collapses one child and shows the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.Presenters
{
    class TwoOverlappedControls : Grid {
        public TwoOverlappedControls() {
        }

        /// <summary>
        /// The metadata has no explicit default, so FirstVisible starts as false, which means the
        /// second child is shown.
        /// </summary>
        public static readonly DependencyProperty FirstVisibleProperty =
            DependencyProperty.Register("FirstVisible", typeof(bool), typeof(TwoOverlappedControls), new PropertyMetadata(OnFirstVisibleChanged));

        public bool FirstVisible
        {
            get { return (bool)GetValue(FirstVisibleProperty); }
            set { SetValue(FirstVisibleProperty, value); }
        }

        /// <summary>
        /// The change callback fires only when the value changes, so this call applies the state to
        /// children created from XAML. A control left at the default shows its second child.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e) {
            OnFirstVisibleChanged();
            base.OnInitialized(e);
        }

        /// <summary>
        /// The property is registered with this type as owner, and the cast relies on d being a
        /// TwoOverlappedControls.
        /// </summary>
        static void OnFirstVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            (d as TwoOverlappedControls).OnFirstVisibleChanged();
        }

        void OnFirstVisibleChanged() {
            // With any child count other than two, visibility is left untouched.
            if (Children.Count == 2) {
                if (FirstVisible) {
                    Children[1].Visibility = Visibility.Collapsed;
                    Children[0].Visibility = Visibility.Visible;
                }
                else {
                    Children[0].Visibility = Visibility.Collapsed;
                    Children[1].Visibility = Visibility.Visible;
                }
            }
        }
    }
}
