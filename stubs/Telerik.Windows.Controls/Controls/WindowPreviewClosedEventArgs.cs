// Stand-in for Telerik UI for WPF: a RadWindow is about to close; Cancel keeps it open.
using System;

namespace Telerik.Windows.Controls
{
    public class WindowPreviewClosedEventArgs : EventArgs
    {
        public bool? Cancel { get; set; }
    }
}
