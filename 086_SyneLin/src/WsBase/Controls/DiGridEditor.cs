using System.Windows.Controls;
using SyneLin.Common;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// A grid that edits the items of a <see cref="DiViewModelList{VM}"/>: it shows the list's view
    /// models as its rows, and the row the user selects becomes the list's actual item.
    /// </summary>
    public class DiGridEditor<VM> : RadGridView where VM : class, IDiViewModel
    {
        private DiViewModelList<VM> myList;
        private ContextMenu myContextMenu;

        public DiGridEditor()
        {
            SelectionChanged += (s, e) =>
            {
                if (myList != null && SelectedItem is VM vm)
                    myList.ActualItem = vm;
            };
        }

        /// <summary>The list whose items the grid shows (null: none).</summary>
        public DiViewModelList<VM> DiViewModelList
        {
            get { return myList; }
            set
            {
                myList = value;
                ItemsSource = value?.Items;
                if (value?.ActualItem != null)
                    SelectedItem = value.ActualItem;
            }
        }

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
