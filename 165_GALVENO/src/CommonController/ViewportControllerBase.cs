/*
 * Base controller for a viewport: it stores the injected services, hooks the viewport's key and
 * mouse events to virtual handlers that do nothing here, and builds a right-click menu.
 * ShowContextMenu asks PrepareContextMenuItem for a fresh menu. Its items come from
 * CreateToolStripMenuItem, and every item routes its clicks to OnToolStripMenuItemClick, which
 * switches on the item Name to change the view type, fit the zoom or enter window-zoom mode.
 */
using CI.GraphicModel;
using CI.DataModel;
using System.Windows.Forms;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.CommonController
{
    public abstract class ViewportControllerBase
    {
        /// <summary>
        /// The properties are assigned before the subscription, so the handlers can read them.
        /// SubscribeViewPortEvent is virtual and called from here, so an override in a derived
        /// class runs before that class's own constructor body and cannot rely on fields that body
        /// sets.
        /// </summary>
        public ViewportControllerBase(IIdeaContainer container, IViewport viewport, IContainerStorage containerStorage, IModelPresenter presenter)
        {
            Container = container;
            Viewport = viewport;
            ContainerStorage = containerStorage;
            this.Presenter = presenter;
            this.SubscribeViewPortEvent();
        }

        protected IIdeaContainer Container { get; private set; }

        protected IViewport Viewport { get; private set; }

        protected IContainerStorage ContainerStorage { get; private set; }

        protected IModelPresenter Presenter { get; private set; }

        /// <summary>
        /// With a null viewport nothing is attached, and none of the input handlers will ever fire.
        /// </summary>
        protected virtual void SubscribeViewPortEvent()
        {
            if (Viewport != null)
            {
                Viewport.OnViewportKeyUp += OnViewportKeyUp;
                Viewport.OnViewportMouseDown += OnViewportMouseDown;
                Viewport.OnViewportMouseUp += OnViewportMouseUp;
                Viewport.OnViewportKeyDown += OnViewportKeyDown;
            }
        }

        /// <summary>
        /// The four input handlers do nothing in this class; since each is virtual, a subclass
        /// overrides only the ones it needs.
        /// </summary>
        protected virtual void OnViewportKeyUp(object sender, KeyEventArgs e)
        {
        }

        protected virtual void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
        }

        protected virtual void OnViewportMouseUp(object sender, MouseEventArgs e)
        {
        }

        protected virtual void OnViewportKeyDown(object sender, KeyEventArgs e)
        {
        }

        protected virtual ContextMenuStrip PrepareContextMenuItem()
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            // Detaches and disposes the current menu before the new one is built. ShowContextMenu
            // then assigns the result.
            ContextMenuStrip previousMenu = Viewport.ContextMenuStrip;
            Viewport.ContextMenuStrip = null;
            if (previousMenu != null)
            {
                previousMenu.Dispose();
            }

            contextMenu.Items.Clear();
            // Items are added only in the viewing state; in any other state the returned menu is
            // empty. Each item's Name must match a case in OnToolStripMenuItemClick, because that
            // switch dispatches on Name, not on Text.
            if (Viewport.ViewState == ViewportState.Viewing)
            {
                // prepare contextmenu items for View Part
                contextMenu.Items.AddRange(new ToolStripItem[] {
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "viewZToolStripMenuItem", "View Z"),
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "viewYToolStripMenuItem", "View Y"),
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "viewXToolStripMenuItem", "View X"),
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "axoToolStripMenuItem", "Axo"),
                    new ToolStripSeparator(),
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "zoomAll", "Zoom all"),
                    this.CreateToolStripMenuItem(new ToolStripMenuItem(), "zoomWind", "Zoom Window"),
                });
            }

            return contextMenu;
        }

        protected void ShowContextMenu()
        {
            Viewport.ContextMenuStrip = PrepareContextMenuItem();
        }

        protected virtual ToolStripMenuItem CreateToolStripMenuItem(ToolStripMenuItem menuItem, string name, string text)
        {
            if (menuItem != null)
            {
                // The click handler is attached to each new item, and the menus holding earlier
                // items are disposed by PrepareContextMenuItem. A null item is returned as null
                // without any wiring.
                menuItem.Click += OnToolStripMenuItemClick;
                menuItem.Name = name;
                menuItem.Size = new System.Drawing.Size(152, 22);
                menuItem.Text = text;
            }

            return menuItem;
        }

        protected void OnToolStripMenuItemClick(object sender, System.EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                // The view items set the view type and then refit; for example, View Z sets
                // TopView and zooms to fit. zoomWind only switches the action mode, with no refit.
                // Unknown names match no case and do nothing.
                switch (menuItem.Name)
                {
                    case "viewZToolStripMenuItem":
                        Viewport.TypeOfView = ViewType.TopView;
                        SetZoomFit();
                        break;
                    case "viewYToolStripMenuItem":
                        Viewport.TypeOfView = ViewType.FrontView;
                        SetZoomFit();
                        break;
                    case "viewXToolStripMenuItem":
                        Viewport.TypeOfView = ViewType.LeftView;
                        SetZoomFit();
                        break;
                    case "axoToolStripMenuItem":
                        Viewport.TypeOfView = ViewType.IsometricView;
                        SetZoomFit();
                        break;
                    case "zoomAll":
                        SetZoomFit();
                        break;
                    case ("zoomWind"):
                        Viewport.ViewActionMode = ViewActionMode.WindowZoom;
                        break;
                    case ("zoomCurrent"):
                        SetZoomCurrent();
                        break;
                }
            }
        }

        private void SetZoomCurrent()
        {
            var presenter = Presenter;
        }

        /// <summary>
        /// Refits the camera to the content, then invalidates so the viewport repaints at the new
        /// zoom.
        /// </summary>
        private void SetZoomFit()
        {
            Viewport.ZoomFit();
            Viewport.Invalidate();
        }
    }
}
