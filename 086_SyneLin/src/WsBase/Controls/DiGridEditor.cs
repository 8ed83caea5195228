using System.Windows.Controls;
using SyneLin.Common;

namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// The grid of a <see cref="DiViewModelList{VM}"/> under the name the connection editor's views use,
    /// with a switch for its context menu.
    /// </summary>
    public class DiGridEditor<VM> : DiGridView<VM> where VM : class, IDiViewModel
    {
        private ContextMenu myContextMenu;

        /// <summary>Whether the grid offers its context menu; false takes it away (and true gives it back).</summary>
        public bool IsContextMenuEnabled
        {
            get { return ContextMenu != null || myContextMenu == null; }
            set
            {
                if (!value && ContextMenu != null)
                {
                    myContextMenu = ContextMenu;
                    ContextMenu = null;
                }
                else if (value && myContextMenu != null)
                {
                    ContextMenu = myContextMenu;
                    myContextMenu = null;
                }
            }
        }
    }
}
