/*
 * Handles keyboard and mouse input on the 3D viewport of the parent SteelServiceOneViewModel: the
 * constructor subscribes to the viewport's key and mouse events and Dispose removes them. A mouse
 * down first goes to the edit-window or right-click context-menu path, then, in the
 * object-selected state, updates the selection from the entities under the cursor and starts a
 * drag through the DragHandlerBase. The context menu items switch the view direction and zoom.
 * Helpers paste LTB restraint points and lines from copiedObject onto a target 1D member, creating
 * nodes on its line and listening to their property changes so later edits mark the model
 * modified.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using GALVENO.HandlerBase;
using GALVENO.PresenterSetup.Settings;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.Structural.Tools.Controller;
using PrideZa.Diagnostics;
using Unity;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// Implements IWeakEventListener so the nodes it creates can report property changes through
    /// PropertyChangedEventManager without the nodes holding a strong reference to this controller.
    /// </summary>
    public class ViewportController : IWeakEventListener, IDisposable
    {
        /// <summary>
        /// Unity container passed in; used by the constructor to resolve the edit window and
        /// cleared on dispose.
        /// </summary>
        IUnityContainer container;
        /// <summary>
        /// Owning view model; supplies the viewport, model presenter, property controller and the
        /// ObjectCreated, ObjectModified and ObjectDeleted notifications used below.
        /// </summary>
        SteelServiceOneViewModel parent;

        /// <summary>
        /// Cached parent.Viewport, kept so Dispose unsubscribes from the same instance the
        /// constructor subscribed to.
        /// </summary>
        IViewport viewport;
        /// <summary>
        /// Window registered in Unity under the name JanetWindow; its null check decides whether
        /// Escape hides it and whether a right click with a selection takes the edit path.
        /// </summary>
        Window janetWindow;
        private DragHandlerBase dragHandler;
        IStructuralModel structuralModel;

        /// <summary>
        /// KeyValue of the last key pressed, set on key down and reset to 0 on any key up;
        /// OnMouseClick reads it to choose between inverting and replacing the selection.
        /// </summary>
        int keyCode;

        // This variable is used to remember which object 
        //was copied.
        private ElementBase copiedObject;

        public ViewportController(IUnityContainer container, SteelServiceOneViewModel parent, IStructuralModel structuralModel)
        {
            this.container = container;
            this.parent = parent;
            viewport = parent.Viewport;
            // These four subscriptions are mirrored in Dispose; until then the viewport keeps this
            // controller alive through its event delegates.
            viewport.OnViewportKeyUp += OnViewportKeyUp;
            viewport.OnViewportMouseDown += OnViewportMouseDown;
            viewport.OnViewportMouseUp += OnViewportMouseUp;
            viewport.OnViewportKeyDown += OnViewportKeyDown;
            keyCode = 0;
            // Uses the constructor argument because the structuralModel field is only assigned on
            // the next line.
            dragHandler = new DragHandlerBase(parent, structuralModel.ContainerStorage, viewport);
            this.structuralModel = structuralModel;
            dragHandler.Normal = new Vector3D(0.0, -1.0, 0.0);
            janetWindow = container.Resolve<Window>("JanetWindow");
        }

        internal DragHandlerBase DragHandler
        {
            get { return dragHandler; }
        }

        /// <summary>
        /// Looks up the view setting stored under key 1 in the IViewSetting container; TryGetValue
        /// leaves it null when no such entry exists, so callers must handle null.
        /// </summary>
        protected virtual IViewSetting GetViewSetting()
        {
            IViewSetting viewSetting = null;
            structuralModel.ContainerStorage.GetContainer<IViewSetting>().GetElements().TryGetValue(1,out viewSetting);
            return viewSetting;
        }

        #region control the event of manager

        /// <summary>
        /// Any key release clears the held key, so pressing and releasing a second key leaves
        /// keyCode at 0 even while the first is still down.
        /// </summary>
        private void OnViewportKeyUp(object sender, KeyEventArgs e)
        {
            keyCode = 0;
        }

        private void OnViewportKeyDown(object sender, KeyEventArgs e)
        {
            keyCode = e.KeyValue;
            // 27 is the Windows Forms key value of Escape: it clears the selection and redraws,
            // and unless an edit is in progress returns to the object-selected state and hides the
            // property window.
            if (keyCode == 27)
            {
                parent.ModelPresenter.UnSelectAll();
                viewport.Invalidate();
                if (viewport.ViewState != ViewportState.Editing)
                {
                    viewport.ViewState = ViewportState.ObjectSelected;
                    parent.PropertyController.HidePropertyWindow();
                }

                // The edit window is hidden on Escape in every view state.
                if (janetWindow != null)
                {
                    janetWindow.Hide();
                }
            }
        }
        private void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
           
            // Every mouse button reaches OnMouseClick; the button is checked there.
            OnMouseClick(e);
        }

        private void ShowContextMenu()
        {
            // A fresh menu is built on each call; the old one is detached from the viewport before
            // it is disposed, so the viewport never holds a disposed menu.
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            ContextMenuStrip previousMenu = viewport.ContextMenuStrip;
            viewport.ContextMenuStrip = null;
            if (previousMenu != null)
            {
                previousMenu.Dispose();
            }
            contextMenu.Items.Clear();
            // Items are added only in the object-selected state; in any other state the viewport
            // is left with no context menu.
            if (viewport.ViewState == ViewportState.ObjectSelected)
            {
                contextMenu.Items.AddRange(new ToolStripItem[]
                {
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "viewZToolStripMenuItem", "View Z"),
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "viewYToolStripMenuItem", "View Y"),
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "viewXToolStripMenuItem", "View X"),
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "axoToolStripMenuItem", "Axo"),
                    new ToolStripSeparator(),
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "zoomAll", "Zoom all"),
                    CreateToolStripMenuItem(new ToolStripMenuItem(), "zoomWind", "Zoom Window")
                });
                IViewSetting viewSetting = GetViewSetting();
                if (viewSetting != null)
                {
                    // Zoom Current is offered only when a view setting exists and its mode is
                    // SingleFrame.
                    if (viewSetting.ViewMode == ViewMode.SingleFrame)
                    {
                        contextMenu.Items.Add(CreateToolStripMenuItem(new ToolStripMenuItem(), "zoomCurrent", "Zoom Current"));
                    }
                }              
                viewport.ContextMenuStrip = contextMenu;
            }
        }

        /// <summary>
        /// Wires the shared click handler and sets Name, the key OnToolStripMenuItemClick switches
        /// on, so any new item needs a matching case there. A null item is returned as is without
        /// wiring.
        /// </summary>
        private ToolStripMenuItem CreateToolStripMenuItem(ToolStripMenuItem menuItem, string name, string text)
        {
            if (menuItem != null)
            {
                menuItem.Click += OnToolStripMenuItemClick;
                menuItem.Name = name;
                menuItem.Size = new System.Drawing.Size(152, 22);
                menuItem.Text = text;
            }
            return menuItem;
        }

        private void OnToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                // Names that match no case are ignored.
                switch (menuItem.Name)
                {
                    // Each view-direction choice changes the view type and then zoom-fits so the
                    // model is framed in the new direction.
                    case "viewZToolStripMenuItem":
                        parent.Viewport.TypeOfView = ViewType.Z;
                        SetZoomFit();
                        break;
                    case "viewYToolStripMenuItem":
                        parent.Viewport.TypeOfView = ViewType.Y;
                        SetZoomFit();
                        break;
                    case "viewXToolStripMenuItem":
                        parent.Viewport.TypeOfView = ViewType.X;
                        SetZoomFit();
                        break;
                    case "axoToolStripMenuItem":
                        parent.Viewport.TypeOfView = ViewType.Axo;
                        SetZoomFit();
                        break;
                    case "zoomAll":
                        SetZoomFit();
                        break;
                    // Only sets the mode; OnViewportMouseUp switches it back to None after the
                    // next mouse release.
                    case "zoomWind":
                        parent.Viewport.ViewActionMode = ViewActionMode.ZoomWin;
                        break;
                    case "zoomCurrent":
                        SetZoomCurrent();
                        break;
                }
            }
        }

        /// <summary>
        /// Fits the view to parent.Selected1DMember, returning without effect when the parent or
        /// its presenter is missing.
        /// </summary>
        private void SetZoomCurrent()
        {
            if (parent == null)
            {
                return;
            }
            if (parent.ModelPresenter == null)
            {
                return;
            }
            parent.ModelPresenter.SetSelectedEntityZoomFit(parent.Selected1DMember);
        }
        /// <summary>
        /// Invalidate forces a redraw after the zoom change.
        /// </summary>
        private void SetZoomFit()
        {
            parent.Viewport.ZoomFit(); 
            parent.Viewport.Invalidate();
        }
        
        /// <summary>
        /// A right click with a selection goes to ShowEditJanet; otherwise a right click rebuilds
        /// the context menu. Then, in the object-selected state, the entities under the cursor
        /// replace the selection, or have their selection toggled while Shift (key value 16) is
        /// held, and if any were hit the view switches to Dragging and the drag handler starts from
        /// this event.
        /// </summary>
        private void OnMouseClick(MouseEventArgs e)
        {
            if (CanShowEditJanet(e))
            {
                List<IDrawEntity> drawingEntities = parent.ModelPresenter.SelectedDrawingEntityList;
                // Index 0 exists here because CanShowEditJanet returns true only for a list with
                // Count above 0.
                ShowEditJanet(e, drawingEntities[0].DataElement as ElementBase);
            }
            else
            {
                ShowContextMenuOnRightMouseClick(e);
            }

            if (viewport.ViewState == ViewportState.ObjectSelected || 
                viewport.ViewState == ViewportState.ObjectSelected)
            {                
                if (parent.ModelPresenter != null)
                {
                    // Converts the Windows Forms click location to a WPF point for the hit test;
                    // entityIds holds the ids of all entities under the cursor.
                    int[] entityIds = viewport.GetAllEntitiesUnderMouseCursor(new System.Windows.Point(e.Location.X, e.Location.Y));
                    List<IDrawEntity> drawingEntityListOnMouseCursor = viewport.GetAllDrawEntity(entityIds);                   
                    if (keyCode == 16)
                    {
                        parent.ModelPresenter.InvertSelection(drawingEntityListOnMouseCursor);
                    }
                    else
                    {
                        parent.ModelPresenter.SetToSelection(drawingEntityListOnMouseCursor);
                    }                   
                    if (drawingEntityListOnMouseCursor == null)
                    {
                        return;
                    }                    
                    // An empty hit list is still passed to SetToSelection above, but no drag
                    // starts.
                    if (entityIds.GetLength(0) > 0)
                    {
                        viewport.ViewState = ViewportState.Dragging;
                        dragHandler.Initialize(e);
                    }
                }              
            }
            else
            {
                // Outside the object-selected state ShowContextMenu adds no items, so a right
                // click here only disposes the previous menu and leaves none.
                ShowContextMenuOnRightMouseClick(e);
            }
        }

        private void ShowContextMenuOnRightMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu();
            }
        }

        /// <summary>
        /// True only when the edit window exists, the presenter exists, its selected drawing entity
        /// list is non-empty and the right button was pressed; each failed check returns false at
        /// once.
        /// </summary>
        private bool CanShowEditJanet(MouseEventArgs e)
        {
            bool bRes = true;

            if (janetWindow == null)
            {
                return false;
            }

            if (parent.ModelPresenter == null)
            {
                return false;
            }

            List<IDrawEntity> drawingEntities = parent.ModelPresenter.SelectedDrawingEntityList;
            if (drawingEntities == null)
            {
                return false;
            }

            if (drawingEntities.Count <= 0)
            {
                return false;
            }

            if (e.Button != MouseButtons.Right)
            {
                return false;
            }

            return bRes;
        }

        private void ShowEditJanet(MouseEventArgs e, ElementBase dataContext)
        {
        }

        /// <summary>
        /// Dispatches on the type of copiedObject: a copied restraint point or line is pasted
        /// directly, while a copied 1D member pastes each restraint point and line among its
        /// attributes and skips the others. dataElmt is cast to IMember1D, so a target of another
        /// type reaches the paste methods as null.
        /// </summary>
        private void PasteDesignDataTo(ElementBase dataElmt)
        {
            if (copiedObject is ILTBRestraintPoint)
            {
                PasteRestraintsPointTo(dataElmt as IMember1D, copiedObject);
            }
            else if (copiedObject is ILTBRestraintLine)
            {
                PasteRestraintsLineTo(dataElmt as IMember1D, copiedObject);
            }
            else if (copiedObject is IMember1D)
            {
                ElementWithAttributes copiedMember = copiedObject as ElementWithAttributes;
                if (copiedMember != null && copiedMember.MyAttributes != null)
                {
                    foreach (var attObj in copiedMember.MyAttributes)
                    {
                        if (attObj is ILTBRestraintPoint)
                        {
                            PasteRestraintsPointTo(dataElmt as IMember1D, attObj as ElementBase);
                        }
                        else if (attObj is ILTBRestraintLine)
                        {
                            PasteRestraintsLineTo(dataElmt as IMember1D, attObj as ElementBase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pasting needs a copied object that is design data or a 1D member. A copied member must
        /// be an ElementWithAttributes carrying an IDesignData attribute and must not equal the
        /// selected member, so a member is never pasted onto itself.
        /// </summary>
        private bool CanPasteDesignData(ElementBase selectedMember)
        {            
            if (copiedObject == null)
            {
                return false;
            }

            IDesignData designDataObject = copiedObject as IDesignData;
            IMember1D copiedMember = copiedObject as IMember1D;
            if (designDataObject == null && copiedMember == null)
            {
                return false;
            }

            if (copiedMember != null)
            {
                ElementWithAttributes copiedMemberExt = copiedMember as ElementWithAttributes;
                if (copiedMemberExt == null)
                {
                    return false;
                }
                if (copiedMemberExt.HasAttribute<IDesignData>() == false)
                {
                    return false;
                }
                if (selectedMember.Equals(copiedMember))
                {
                    return false;
                }
                return true;
            }
            List<IModelItem> datas = new List<IModelItem>();
            IModelItem member = datas.Find((obj) => { return obj is IMember1D; });
            if (member != null && selectedMember.Equals(member))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the restraint's polyline, attaches to the target member a copy of the restraint
        /// line that uses this polyline, snaps the polyline's ends onto the member with nodes, then
        /// marks the target modified and notifies the data model. A source without polyline
        /// geometry changes nothing.
        /// </summary>
        private void PasteRestraintsLineTo(IMember1D target, ElementBase designDataObject)
        {
            IGeometryElementBase lteral = designDataObject as IGeometryElementBase;
            IPolyLine3D activeLateral = null;
            if (lteral != null && lteral.Geometry is IPolyLine3D)
            {
                //get copy of geometry to prevent assign same object to moe than 1 wrapper
                activeLateral = structuralModel.GeomItemFactory.GetCopyPolyline3D(lteral.Geometry as IPolyLine3D);
            }
            if (activeLateral == null)
            {
                return;
            }
           
            // The restraint line keeps its own copied polyline. Its ends are then moved onto the
            // target member's line by CreateRestraintLine.
           
                //associate restraint line with member
            ILTBRestraintLine ltbRestraintline = lteral as ILTBRestraintLine;
            if (ltbRestraintline != null)
            {
                var ltbRestraintlineCopy = structuralModel.StructureItemFactory.GetCopyLTBRestraintLine(ltbRestraintline);
                (ltbRestraintlineCopy as IGeometryElementBase).Geometry = activeLateral as ElementBase;
                AssociateWithBaseElement(target as ElementBase, ltbRestraintlineCopy as ElementBase);
            }

            CreateRestraintLine(target, activeLateral);

            parent.ObjectModified(target as ElementBase);
            parent.NotifyDataModel();                        
        }

        /// <summary>
        /// Measures where the restraint's first start point and last end point lie along the
        /// member's polyline as relative parameters. An end not already at the member's start (0)
        /// or end (1) is replaced by a PointOnLine at that parameter with a node created there; for
        /// example a start found at 0.25 becomes PointOnLine(memberPolyline, 0.25), while a start
        /// at 0 is kept. A member without geometry or an empty restraint polyline leaves everything
        /// unchanged.
        /// </summary>
        private void CreateRestraintLine(IMember1D member, IPolyLine3D restraintPolyline)
        {
            IPolyLine3D memberPolyline = member.Geometry;
            if (memberPolyline == null)
            {
                return;
            }
            int restraintPolylineCount = restraintPolyline.Count;
            if (restraintPolylineCount < 1)
            {
                return;
            }
            //first segment
            double startParam = 0.0;
            GeomOperation.GetRelativePosition(memberPolyline, restraintPolyline[0].StartPoint, out startParam);
            //last segment
            double endParam = 0.0;
            GeomOperation.GetRelativePosition(memberPolyline, restraintPolyline[restraintPolylineCount - 1].EndPoint, out endParam);

            if (!startParam.IsZero())
            {
                PointOnLine startPoint = new PointOnLine(memberPolyline, startParam);
                restraintPolyline[0].StartPoint = startPoint;
                CreateNodeOnLine(startPoint);
            }

            if (!endParam.IsEqual(1))
            {
                PointOnLine endPoint = new PointOnLine(memberPolyline, endParam);
                CreateNodeOnLine(endPoint);
                restraintPolyline[restraintPolylineCount - 1].EndPoint = endPoint;
            }
        }

        /// <summary>
        /// Creates a node at the point, registers this controller as a weak listener for the node's
        /// property changes so later edits reach OnObjectChanged through ReceiveWeakEvent, then
        /// reports the node as created.
        /// </summary>
        private void CreateNodeOnLine(IPointOnLine pointOnLine)
        {
            INodeOnLine nodeOnLine = structuralModel.GeometryModelFactory.CreateNodeOnLine(pointOnLine);
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(nodeOnLine, this);
            parent.ObjectCreated(nodeOnLine as ElementBase);
        }

        /// <summary>
        /// Copies the restraint point's location, re-hosts the copy on the target member's
        /// polyline, attaches a copy of the restraint point bound to that location, creates a
        /// listened node there, and marks the target modified. A source without point-on-line
        /// geometry changes nothing.
        /// </summary>
        private void PasteRestraintsPointTo(IMember1D target, ElementBase designDataObject)
        {
            IGeometryElementBase point = designDataObject as IGeometryElementBase;
            IPointOnLine activePoint = null;
            if (point != null && point.Geometry is IPointOnLine)
            {
                //get copy of geometry to prevent assign same object to moe than 1 wrapper
                activePoint = structuralModel.GeomItemFactory.GetCopyPointOnLine3D(point.Geometry as IPointOnLine) as IPointOnLine;
            }
            if (activePoint == null)
            {
                return;
            }
            // Re-hosts the copied point on the target member's polyline.
            activePoint.PolyLine = target.Geometry;

            //associate restraint point with member
            ILTBRestraintPoint ltbRestraintPoint = point as ILTBRestraintPoint;
            if (ltbRestraintPoint != null)
            {
                ILTBRestraintPoint ltbRestraintPointCopy = structuralModel.StructureItemFactory.GetCopyLTBRestraintPoint(ltbRestraintPoint);
                ltbRestraintPointCopy.Point = activePoint;
                AssociateWithBaseElement(target as ElementBase, ltbRestraintPointCopy as ElementBase);                
            }

            INodeOnLine nodeOnLine = structuralModel.GeometryModelFactory.CreateNodeOnLine(activePoint);
            WeakEventManagerBase<PropertyChangedEventManager, ElementBase>.AddListener(nodeOnLine, this);
            parent.ObjectCreated(nodeOnLine as ElementBase);

            parent.ObjectModified(target as ElementBase);
            parent.NotifyDataModel();
        }

        /// <summary>
        /// Marks the changed element modified and tells the data model something changed; both run
        /// for every property change a listened node reports.
        /// </summary>
        private void OnObjectChanged(object sender)
        {
            //dirty model
            parent.ObjectModified(sender as ElementBase);
            parent.NotifyDataModel();
        }

        /// <summary>
        /// WeakEventManagers uses this for the property changed event. The
        /// sender is forwarded to <see cref="OnObjectChanged(object)"/>
        /// </summary>
        /// <param name="managerType">The type of the WeakEventManager</param>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">Event args</param>
        /// <returns>If the event was handled</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if(managerType == typeof(PropertyChangedEventManager))
            {
                OnObjectChanged(sender);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the attribute only when the container element implements IMemberAttributes; a null
        /// or non-attribute container is ignored without error.
        /// </summary>
        private void AssociateWithBaseElement(ElementBase containerElement, ElementBase attributeElement)
        {
            if (containerElement != null)
            {
                IMemberAttributes elm = containerElement as IMemberAttributes;
                if (elm != null)
                {
                    elm.AddAttribute(attributeElement);
                }
            }
        }

        /// <summary>
        /// Searches every 1D member for one whose attributes include dataElement; the first match
        /// has the attribute removed, is marked modified and has the nodes at the element's point
        /// deleted, and the method returns true. Returns false when no member holds it or the
        /// container is missing.
        /// </summary>
        private bool RemoveElementAttribute(ElementBase dataElement)
        {
            IContainer<IMember1D> container = structuralModel.ContainerStorage.GetContainer<IMember1D>();
            if (container != null)
            {
                foreach (var c in container.GetElements())
                {
                    ElementWithAttributes member = c.Value as ElementWithAttributes;
                    if (member != null)
                    {
                        bool bRemoveAttribute = false;
                        foreach(var att in member.MyAttributes)
                        {
                                if(att == dataElement)
                                {
                                bRemoveAttribute = true;
                                break;
                            }
                        }
                        if(bRemoveAttribute)
                        {
                            member.RemoveAttribute(dataElement);                           
                            parent.ObjectModified(member);
                            RemoveGeometryObject(dataElement);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes nodes on line lying at the geometry of the element
        /// </summary>
        /// <param name="dataElement"></param>
        private void RemoveGeometryObject(ElementBase dataElement)
        {
            // The search runs over this separate list, so removals from NodeOnLineContainer inside
            // the loop do not alter the list being searched.
            List<INodeOnLine> nodesOnPoints = new List<INodeOnLine>(structuralModel.NodeOnLineContainer);
            IGeometryElementBase gd = dataElement as IGeometryElementBase;
            if (gd != null)
            {
                foreach (INodeOnLine node in Geometry3DHelper.GetNodeOnPoint(gd.Geometry as IPoint3D, nodesOnPoints))
                {
                    if (node != null)
                    {
                        // Each node is reported deleted before it is removed from the container by
                        // its Id.
                        parent.ObjectDeleted(node as ElementBase);
                        structuralModel.NodeOnLineContainer.Remove(((ElementBase)node).Id);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a one-shot zoom window: the mode set from the Zoom Window item lasts only until the
        /// next mouse release.
        /// </summary>
        private void OnViewportMouseUp(object sender, MouseEventArgs e)
        {
            if(parent.Viewport.ViewActionMode== ViewActionMode.ZoomWin)
            {
                parent.Viewport.ViewActionMode = ViewActionMode.None;
            }
        }
        #endregion
        #region Dispose pattern
        /// <summary>
        /// A flag used to determine when a class has been disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the conten of classes
        /// </summary>
        /// <param name="disposing"></param>
        void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose all managed resources                    
                    viewport.OnViewportKeyUp -= OnViewportKeyUp;
                    viewport.OnViewportMouseDown -= OnViewportMouseDown;
                    viewport.OnViewportMouseUp -= OnViewportMouseUp;
                    viewport.OnViewportKeyDown -= OnViewportKeyDown;

                    // Dropping these references lets the view model, viewport, model and copied
                    // object be collected even if this controller is still referenced elsewhere.
                    container = null;
                    parent = null;
                    viewport = null;
                    janetWindow = null;
                    dragHandler = null;
                    structuralModel = null;
                    copiedObject = null;
                }             
                disposed = true;
            }
        }
        #endregion
    }
}
