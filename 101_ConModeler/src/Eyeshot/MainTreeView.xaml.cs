/*
 * Tree view for the connection editor that turns context-menu and tree actions into commands on
 * the ConnectionEditorVM in DataContext or on item view models. RadContextMenu_Opening records the
 * tree item under the click, and OnRename and EndPlatePrdVisibility read that item later, so they
 * depend on the menu having opened first. The copy and delete overrides run a command only when
 * CanExecute allows it. The pre-design handlers pass the operation together with one chosen
 * category to PreDesignCommand.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.PDesign;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace ConModeler.Eyeshot
{
    public partial class MainTreeView : SyneLin.Controls.ModelItemsTreeView
    {
        /// <summary>
        /// Null until the first context menu opens; afterwards it holds the item from the latest
        /// opening.
        /// </summary>
        RadTreeViewItem clickedElement;

        public MainTreeView()
        {
            InitializeComponent();
            // The selector must exist in this control's XAML resources under this key; otherwise
            // the as-cast leaves the ItemTemplateSelector null.
            ItemTemplateSelector = Resources["operationTemplateSelector"] as DataTemplateSelector;
        }

        public static bool IsMemberActivationEnabled
        {
            get
            {
                return SyneLin.WsBase.SharedAppData.IsCustomUIMode(SyneLin.WsBase.SharedAppData.CustomUIMode.MemberActivation);
            }
        }

        public bool IsBearingEnabled
        {
            get
            {
                return true;
            }
        }

        public Visibility EndPlatePrdVisibility
        {
            get
            {
                // Visible when no operation item was clicked; for an operation item, visible only
                // if it is an end plate command.
                var vm = (clickedElement as FrameworkElement)?.DataContext as OpCommandVM;
                if (vm != null)
                {
                    // The cast assumes the wrapped value is OpCommandData.
                    if ((vm.IDiWrapper.Value as OpCommandData).CommandId == SyneLin.Connections.ConnectionCmdTypes.EndPlateCommandGuid)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
                else
                    return Visibility.Visible;
            }
        }

        protected override bool CopyItem(object item)
        {
            var viewModel = DataContext as ConnectionEditorVM;
            // Returning false tells the base class that nothing was copied; a DataContext that is
            // not ConnectionEditorVM makes viewModel null.
            if (viewModel.CopyCommand.CanExecute(item))
            {
                viewModel.CopyCommand.Execute(item);
                return true;
            }
            else
                return false;
        }

        protected override bool DeleteItem(object item)
        {
            var viewModel = DataContext as ConnectionEditorVM;
            // Same pattern as CopyItem: false means the delete command refused the item.
            if (viewModel.DeleteCommand.CanExecute(item))
            {
                viewModel.DeleteCommand.Execute(item);
                return true;
            }
            else
                return false;
        }

        private void OnBaseContextMenuOpening(object sender, RadRoutedEventArgs e)
        {
            if (sender is ItemsControl item)
            {
                FilterItemsByType(item);
            }
        }

        private void OnRename(object sender, RadRoutedEventArgs e)
        {
            // Puts the clicked item's header into inline edit mode so the user can type a new
            // name.
            if (clickedElement != null)
                (clickedElement as EditableHeaderedItemsControl).IsInEditMode = true;

        }

        private void OnSetBearing(object sender,RadRoutedEventArgs e)
        {
            var beamVM = (sender as FrameworkElement).DataContext as BeamVM;
            beamVM.IsBearing = true;
            // Marks the event handled so it does not bubble further up the tree.
            e.Handled = true;
        }

        private void RadContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            var radContextMenu = sender as RadContextMenu;
            // Finds the tree item under the click from the opened menu.
            clickedElement = radContextMenu.GetClickedElement<RadTreeViewItem>();
        }

        private void OnPreDesignButtonClick(object sender, RadRoutedEventArgs e)
        {
            var viewModel = DataContext as ConnectionEditorVM;
            if (viewModel == null)
                return;

            RadMenuItem item = sender as RadMenuItem;
            if (item == null)
                return;

            OpCommandVM ops = (item as FrameworkElement).DataContext as OpCommandVM;
            // The single-button path always uses the first category, so it needs
            // PreDesignCategories to hold at least one entry.
            if (ops != null)
                viewModel.PreDesignCommand.Execute(Tuple.Create<OpCommandVM, Category>(ops, ops.PreDesignCategories[0]));
        }

        private void OnPreDesignMenuClick(object sender, RadRoutedEventArgs e)
        {
            var viewModel = DataContext as ConnectionEditorVM;
            if (viewModel == null)
                return;

            RadMenuItem item = sender as RadMenuItem;
            if (item == null)
                return;

            OpCommandVM ops = (item as FrameworkElement).DataContext as OpCommandVM;
            if (ops != null)
            {
                // sender is the parent menu item bound to the operation; OriginalSource is the
                // submenu entry that was clicked, whose DataContext supplies the Category.
                RadMenuItem button = e.OriginalSource as RadMenuItem;
                if (button == null)
                    return;

                if ((button as FrameworkElement).DataContext is Category category)
                {
                    viewModel.PreDesignCommand.Execute(Tuple.Create<OpCommandVM, Category>(ops, category));
                }
            }
        }
    }
}
