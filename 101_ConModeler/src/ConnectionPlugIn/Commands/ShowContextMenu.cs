/*
 * Opens a context menu for the 3D scene, unless an open window's ToString equals the given type
 * name. An entity under the cursor gets a menu only when it is a CMEntityInfo. With nothing under
 * the cursor, a different factory menu is built. The menu opens only when it has items.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.View.ContextMenu;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn.Commands
{
    public static class ShowContextMenu
    {
        public static void Execute(ShowContextMenuArg arg)
        {
            System.Windows.Controls.ContextMenu contextMenu = null;

            bool isBrowserOpen = Application.Current.Windows.OfType<object>().ToList()
                .Any(x => x.ToString().Equals("ConDesignBrowserUI.View.ConDesignBrowserDlg"));
            if (isBrowserOpen)
            {
                return;
            }

            if (arg.EntityUnderCursor != null)
            {
                // Any other non-null entity type leaves contextMenu null, so no menu opens.
                if (arg.EntityUnderCursor is CMEntityInfo)
                {
                    var menuVM = new EntityContextMenuVM(arg.MainVM, arg.Container, arg.Service, arg.MainVM);
                    contextMenu = ContextMenuFactory.CreateContextMenuFor3DSceneEntity(arg.EntityUnderCursor as CMEntityInfo, menuVM);
                }
            }
            else
            {
                var menuVM = new EntityContextMenuVM(arg.MainVM, arg.Container, arg.Service, arg.MainVM);
                // This branch runs only when EntityUnderCursor is null, so the cast hands the
                // factory a null entity.
                contextMenu = ContextMenuFactory.CreateContextMenuForSocialMedia(arg.EntityUnderCursor as CMEntityInfo, menuVM);
            }

            if (contextMenu != null && contextMenu.Items.Count > 0)
            {
                Keyboard.Focus(Application.Current.MainWindow);
                contextMenu.IsOpen = true;
            }
        }
    }
}
