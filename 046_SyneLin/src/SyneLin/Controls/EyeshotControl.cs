using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>
    /// The 3D view's tool bar of view actions (the viewport's <c>ViewActionMode</c> values, by name):
    /// one action is checked at a time; when another source checks another action or none, the
    /// action that was checked is reported as unchecked.
    /// </summary>
    public class EyeshotControl : Control
    {
        public static readonly DependencyProperty CheckedActionProperty = DependencyProperty.Register(
            nameof(CheckedAction), typeof(string), typeof(EyeshotControl), new PropertyMetadata(null, OnCheckedActionChanged));

        /// <summary>Raised when a view action is no longer checked.</summary>
        public event EventHandler<ViewActionEventArgs> ViewActionUnchecked;

        /// <summary>The name of the checked view action; null when none is.</summary>
        public string CheckedAction
        {
            get => (string)GetValue(CheckedActionProperty);
            set => SetValue(CheckedActionProperty, value);
        }

        private static void OnCheckedActionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is string old && !string.IsNullOrEmpty(old))
                ((EyeshotControl)d).ViewActionUnchecked?.Invoke(d, new ViewActionEventArgs(old));
        }
    }
}
