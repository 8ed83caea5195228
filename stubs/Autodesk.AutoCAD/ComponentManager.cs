// Stand-in for AutoCAD's ribbon component manager (host API, not served): the tooltip events of ribbon items.
using System;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static event EventHandler ToolTipOpened;
        public static event EventHandler ToolTipClosed;
    }

    public class RibbonItem
    {
        public string Text { get; set; }
    }

    public class RibbonItemToolTipEventArgs : EventArgs
    {
        public RibbonItemToolTipEventArgs(RibbonItem item) { Item = item; }
        public RibbonItem Item { get; }
    }
}

namespace Autodesk.Internal.Windows
{
    public class ToolTip { }
}
