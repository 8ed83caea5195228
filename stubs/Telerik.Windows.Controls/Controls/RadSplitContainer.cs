// Stand-in for Telerik UI for WPF: a part of RadDocking that holds pane groups, docked at one side.
using System.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls
{
    public class RadSplitContainer : ItemsControl
    {
        public DockState InitialPosition { get; set; }

        public Orientation Orientation { get; set; }
    }
}
