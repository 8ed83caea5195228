using System.Windows.Controls;
using CI.ControlLibraryWpf;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The drawing of a plug-in's task: a 2D scene control with the task's context menu.
    /// </summary>
    public class Drawing2DControl : UserControl
    {
        /// <summary>
        /// A drawing with an empty scene.
        /// </summary>
        public Drawing2DControl()
        {
            SceneControl = new SceneControl2D();
            Content = SceneControl;
        }

        /// <summary>
        /// The scene control drawn in.
        /// </summary>
        public SceneControl2D SceneControl { get; }

        /// <summary>
        /// The scene control drawn in (<see cref="SceneControl"/>).
        /// </summary>
        public SceneControl2D Scene => SceneControl;

        /// <summary>
        /// The scene control with its toolbar (<see cref="SceneControl"/>).
        /// </summary>
        public SceneControl2D ToolbarControl => SceneControl;

        /// <summary>
        /// Adds an item at the end of the drawing's context menu.
        /// </summary>
        public void AppendContextMenuItem(object item)
        {
            if (ContextMenu == null)
            {
                ContextMenu = new ContextMenu();
            }

            ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Draws again: the provider makes the scene (101's check task asks its DAL for the check's
        /// detail picture) and hands it to the callback, which shows it.
        /// </summary>
        public void DrawingRegenerate(System.Action<System.Action<CI.SceneDrw2D.Scene2D>> provider)
        {
            provider(scene => SceneControl.UpdateScene(scene));
        }
    }
}
