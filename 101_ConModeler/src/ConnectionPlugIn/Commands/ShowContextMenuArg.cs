/*
 * Carries the view model, data service, container and entity under the cursor that
 * ShowContextMenu.Execute reads.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn.Commands
{
    public class ShowContextMenuArg
    {
        public ConnectionEditorVM MainVM { get; set; }

        public IConnectionEditorDAL Service { get; set; }

        public IUnityContainer Container { get; set; }

        public object EntityUnderCursor { get; set; }
    }
}
