// Stand-in for Telerik UI for WPF: a ribbon, a tab control of ribbon tabs with a backstage
// (the application menu) that is open or closed, and tells when it opens or closes.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonView : System.Windows.Controls.TabControl
    {
        public static new readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadRibbonView));

        public static readonly DependencyProperty IsApplicationMenuOpenProperty = DependencyProperty.RegisterAttached(
            nameof(IsApplicationMenuOpen), typeof(bool), typeof(RadRibbonView),
            new PropertyMetadata(false, (d, e) => (d as RadRibbonView)?.ApplicationMenuOpenStateChanged?.Invoke(d, new RadRoutedEventArgs())));

        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(
            nameof(Backstage), typeof(RadRibbonBackstage), typeof(RadRibbonView), new PropertyMetadata(null, OnBackstageChanged));

        public new event RadSelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        /// <summary>Raised when the application menu (the backstage) opens or closes.</summary>
        public event RadRoutedEventHandler ApplicationMenuOpenStateChanged;

        public RadRibbonBackstage Backstage
        {
            get => (RadRibbonBackstage)GetValue(BackstageProperty);
            set => SetValue(BackstageProperty, value);
        }

        public bool IsApplicationMenuOpen
        {
            get => (bool)GetValue(IsApplicationMenuOpenProperty);
            set => SetValue(IsApplicationMenuOpenProperty, value);
        }

        /// <summary>Whether the backstage is open: the application menu, under the name some callers give it.</summary>
        public bool IsBackstageOpen
        {
            get => IsApplicationMenuOpen;
            set => IsApplicationMenuOpen = value;
        }

        public static readonly DependencyProperty BackstageClippingElementProperty = DependencyProperty.Register(
            nameof(BackstageClippingElement), typeof(UIElement), typeof(RadRibbonView), new PropertyMetadata(null));

        /// <summary>The element whose area the open backstage is clipped to.</summary>
        public UIElement BackstageClippingElement
        {
            get => (UIElement)GetValue(BackstageClippingElementProperty);
            set => SetValue(BackstageClippingElementProperty, value);
        }

        private static void OnBackstageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is RadRibbonBackstage old)
                old.Ribbon = null;
            if (e.NewValue is RadRibbonBackstage backstage)
                backstage.Ribbon = (RadRibbonView)d;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }
    }
}
