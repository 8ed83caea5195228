// Stand-in for Telerik UI for WPF: a RadWindow has closed with the given dialog result.
using System;

namespace Telerik.Windows.Controls
{
    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }
}
