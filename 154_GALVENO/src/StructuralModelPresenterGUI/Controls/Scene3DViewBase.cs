/*
 * A WPF user control base hosts a ViewportLayout 3D viewport inside a WindowsFormsHost and turns
 * the viewport's WinForms mouse events into selection, hover highlighting, tooltips and
 * context-menu commands. A derived view must call Initialize, directly or through InitializeHost
 * or SetEyeshotHost, before the Loaded handler or any mouse handler runs, because all of them use
 * Viewport. Hit testing goes through SelectionPriority when it is bound and through the viewport's
 * own pick otherwise. GetEntityInfo then resolves the picked entity to an EntityInfo through
 * EntityInfoService, and its callback sets SelectedEntity, sets the viewport tooltip or runs
 * ShowContextMenu. The needRedraw field persists between mouse-move calls so that removing a hover
 * highlight repaints the viewport once.
 */
namespace GALVENO.StructuralModelPresenterGUI.Controls
{
    using CI.Applications.FrameModeler;
    using CI.GraphicModel;
    using CI.GraphicModel.GraphicEntities;
    using SyneLin.Controls;
    using PrideZa.EyeshotTools.Selection;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using System.Windows.Input;
    using GALVENO.Services.Common.Setup;
    using GALVENO.UI.Common.Mvvm;
    using GraphicModel.Entities;
    using PrideZa.EyeshotTools.Services;
    using PrideZa.StructuralModelTools.Graphical;
    using Control = System.Windows.Forms.Control;
    using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
    using ToolTip = System.Windows.Controls.ToolTip;
    using UserControl = System.Windows.Controls.UserControl;

    /// <summary>
    /// Base for 3D scene views, exposing bindable dependency properties that carry the services and
    /// commands the mouse handlers use.
    /// </summary>
    public class Scene3DViewBase : UserControl
    {
        /// <summary>
        /// Defaults to null, and while it is null GetEntityInfo returns without calling back, so
        /// clicks, hovers and right-clicks on entities give no selection, tooltip text or entity
        /// context menu.
        /// </summary>
        public static readonly DependencyProperty EntityInfoServiceProperty = DependencyProperty.Register("EntityInfoService", typeof(IEntityInfoService), typeof(Scene3DViewBase), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to an empty string, which OnViewportMouseMove treats like null: any open
        /// tooltip is closed and removed.
        /// </summary>
        public static readonly DependencyProperty FloatingTooltipProperty   = DependencyProperty.Register("FloatingTooltip", typeof(string), typeof(Scene3DViewBase), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Written only from the left-click callback with the looked-up info's Entity, so bindings
        /// see the selection after the asynchronous lookup completes.
        /// </summary>
        public static readonly DependencyProperty SelectedEntityProperty    = DependencyProperty.Register("SelectedEntity", typeof(object), typeof(Scene3DViewBase), new PropertyMetadata(null));

        /// <summary>
        /// When set, replaces the viewport's own hit test; only the first index of the returned
        /// array is used, and an empty array counts as no hit.
        /// </summary>
        public static readonly DependencyProperty SelectionPriorityProperty = DependencyProperty.Register("SelectionPriority", typeof(ISelectionPriority), typeof(Scene3DViewBase), new PropertyMetadata(null));
        /// <summary>
        /// Executed on right-button release, with the entity's EntityInfo over an entity or with
        /// null over empty space.
        /// </summary>
        public static readonly DependencyProperty ShowContextMenuProperty   = DependencyProperty.Register("ShowContextMenu", typeof(ICommand), typeof(Scene3DViewBase), new PropertyMetadata(null));

        /// <summary>
        /// Starts at (0,0), so the first tooltip opens once the cursor is more than 30 pixels from
        /// the origin on either axis; updated only when a tooltip is re-shown.
        /// </summary>
        private Point lastMousePosition;
        /// <summary>
        /// Mark if something is high. To send repaint of viewport only once.
        /// </summary>
        private bool  needRedraw;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Scene3DViewBase()
        {
        }

        public IEntityInfoService EntityInfoService
        {
            get => (IEntityInfoService)GetValue(EntityInfoServiceProperty);
            set => SetValue(EntityInfoServiceProperty, value);
        }

        public string FloatingTooltip
        {
            get => (string)GetValue(FloatingTooltipProperty);
            set => SetValue(FloatingTooltipProperty, value);
        }

        /// <summary>
        /// Null until Initialize runs; its string parameter is passed unchanged to the viewport's
        /// callMethodByName.
        /// </summary>
        public ICommand InvokeViewportMethodCommand { get; private set; }

        public object SelectedEntity
        {
            set => SetValue(SelectedEntityProperty, value);
        }

        public ISelectionPriority SelectionPriority
        {
            get => (ISelectionPriority)GetValue(SelectionPriorityProperty);
            set => SetValue(SelectionPriorityProperty, value);
        }

        public ICommand ShowContextMenu
        {
            get => (ICommand)GetValue(ShowContextMenuProperty);
            set => SetValue(ShowContextMenuProperty, value);
        }

        /// <summary>
        /// Created by Initialize and null before it, so the Loaded handler and every mouse handler
        /// depend on Initialize having run first.
        /// </summary>
        public IViewport Viewport { get; private set; }

        /// <summary>
        /// The view's viewport (<see cref="Viewport"/>) as the scene that the presentation draws into.
        /// </summary>
        public ViewportLayout Scene => (ViewportLayout)this.Viewport;

        /// <summary>
        /// Called when view action was unchecked.
        /// </summary>
        protected void OnViewActionUnchecked(object sender, ViewActionEventArgs e)
        {
            // Mode for zoom rectangle are set by 2 button and freezed until we press for first action
            // These modes need to be back normal when activating any other action
            if (string.Equals(Viewport.ViewActionMode.ToString(), e.ActionName))
            {
                // The match is made by comparing the current mode's enum name with the action
                // name, so only the action whose name equals the active mode resets it.
                Viewport.ViewActionMode = ViewActionMode.Normal;
            }
        }

        /// <summary>
        /// Called when the view is loaded.
        /// </summary>
        protected void SceneView3DLoaded(object sender, RoutedEventArgs e)
        {
            // Applies default viewport settings first; a scene setup found in the presenter
            // assembly can then override several of them, including BackfaceMaterial set just
            // below.
            Viewport.Init();
            Viewport.FocusManCloudLabel = ViewportLayout.FocusManCloudLabelEnum.BlockNumber;
            Viewport.BackfaceMaterial   = true;
            Viewport.EyeshotRenderer    = true;
            // The assembly is loaded by file name, which is resolved relative to the process, and
            // any type it provides is used only through the IScene3DSetup interface.
            System.Reflection.Assembly structuralModelAssembly = System.Reflection.Assembly.LoadFrom("StructuralModelPresenter.dll");
            if (structuralModelAssembly != null)
            {
                // CreateInstance returns null when the named type is not in the assembly; the
                // pattern match then fails and the defaults set above stay in effect.
                if (structuralModelAssembly.CreateInstance("CI.Presenter.SceneSetup") is IScene3DSetup provider)
                {
                    // The setup exposes the zoom speed at a wider numeric type, so it is narrowed
                    // to float for the viewport.
                    Viewport.PerspectiveZoomFactor = (float)provider.PerspectiveZoomSpeed;
                    Viewport.AntialiasingGrade     = provider.AntialisingGrade;
                    Viewport.BackfaceMaterial      = provider.BackfaceMaterial;
                    Viewport.FocusManCloudEnabled  = provider.FocusManCloudEnabled;
                    Viewport.MouseWheelZoomSpeed   = provider.MouseWheelZoomSpeed;
                }
            }
        }

        /// <summary>
        /// Resolves an entity to its EntityInfo by one of two keys: for IDrawEntity data it uses
        /// Element_Id, for a block reference the EntityData object itself. IDrawEntity data is
        /// tested first, so a block reference carrying IDrawEntity data takes the first path. Any
        /// other entity, a null key or a missing service ends without a callback. Because
        /// GetInfoAsync is asynchronous, the callback may run after the mouse handler has returned.
        /// </summary>
        private void GetEntityInfo(IEntity entity, Action<EntityInfo> callback)
        {
            if (entity.EntityData is IDrawEntity drawEntity)
            {
                if (drawEntity.Element_Id == null)
                {
                    return;
                }
                if (this.EntityInfoService == null)
                {
                    return;
                }

                // The wrapper drops null results, so every callback passed in receives a non-null
                // EntityInfo.
                EntityInfoService.GetInfoAsync(drawEntity.Element_Id, ret =>
                                                                      {
                                                                          if (ret != null)
                                                                          {
                                                                              callback(ret);
                                                                          }
                                                                      });
            }
            else if (entity is IBlockReference)
            {
                if (entity.EntityData == null)
                {
                    return;
                }
                if (this.EntityInfoService == null)
                {
                    return;
                }

                // The block reference's data object itself is the lookup key here, and null
                // results are again filtered out.
                EntityInfoService.GetInfoAsync(entity.EntityData, ret =>
                                                                  {
                                                                      if (ret != null)
                                                                      {
                                                                          callback(ret);
                                                                      }
                                                                  });
            }
        }

        /// <summary>
        /// Initialize the control.
        /// </summary>
        protected void Initialize(WindowsFormsHost eyeshotHost)
        {
            // Each call builds a fresh ViewportLayout and unlocks and initializes it before any of
            // its properties or events are used.
            this.Viewport = new ViewportLayout();
            this.Viewport.Unlock();
            this.Viewport.Init();

            // The Eyeshot viewport control
            Control viewportControl = this.Viewport as Control;

            // Anchoring to all four sides lets the viewport stretch with the host as it resizes.
            viewportControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;

            // Once the viewport Handle has been created, refresh the viewport when its parent is resized
            viewportControl.HandleCreated += (sender, args) => viewportControl.Parent.SizeChanged += (s, ev) => viewportControl.Invalidate();

            // Add Eyeshot viewport to the windows host control
            eyeshotHost.Child = viewportControl;

            // Attach the Eyeshot mouse events to the viewport
            this.Viewport.MouseMove += OnViewportMouseMove;
            // Left-button presses select; right-button releases open context menus.
            this.Viewport.MouseDown += OnViewportMouseDown;
            this.Viewport.MouseUp   += OnViewportMouseUp;

            // Fits the camera to the current scene content so the initial view shows everything.
            this.Viewport.ZoomFit();
            // Lets XAML invoke a viewport method by name through a command parameter string.
            this.InvokeViewportMethodCommand     = new RelayCommand<string>(m => { this.Viewport.callMethodByName(m); });
        }

        /// <summary>
        /// Initialize the control (<see cref="Initialize"/>).
        /// </summary>
        protected void InitializeHost(WindowsFormsHost eyeshotHost) => Initialize(eyeshotHost);

        /// <summary>
        /// Initialize the control (<see cref="Initialize"/>).
        /// </summary>
        protected void SetEyeshotHost(WindowsFormsHost eyeshotHost) => Initialize(eyeshotHost);

        /// <summary>
        /// Selects only on a left press in Normal mode, so zoom, rotate or cluster modes never
        /// change SelectedEntity. The entity under the cursor must be non-null and selectable, and
        /// its info lookup must succeed.
        /// </summary>
        private void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // left button
                if (sender is IViewport vp)
                {
                    if (vp.ViewActionMode == ViewActionMode.Normal)
                    {
                        int entityIndex = -1;

                        if (SelectionPriority != null)
                        {
                            int[] entities = SelectionPriority.EntityUnderMouseCursor(vp, new Point(e.X, e.Y));
                            // Index 0 is taken as the entity the priority ranks highest under the
                            // cursor.
                            entityIndex = entities.Length != 0 ? entities[0] : -1;
                        }
                        else
                        {
                            entityIndex = vp.GetEntityUnderMouseCursor(new Point(e.X, e.Y));
                        }

                        if (entityIndex > -1)
                        {
                            IEntity entity = vp.GetEntity(entityIndex);
                            if (entity != null && entity.Selectable)
                            {
                                GetEntityInfo(entity, (ret) =>
                                                      {
                                                          // GetEntityInfo only calls back with a non-null
                                                          // result, so ret needs no check here.
                                                          SelectedEntity = ret.Entity;
                                                      });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles two independent tasks on each move: it keeps this control's WPF tooltip in step
        /// with FloatingTooltip, then updates the hover highlight and the viewport's own tooltip
        /// for the current action mode.
        /// </summary>
        private void OnViewportMouseMove(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(FloatingTooltip))
            {
                ToolTip tt1 = this.ToolTip as ToolTip;
                if (tt1 != null)
                {
                    tt1.IsOpen = false;
                    this.ToolTip = null;
                }
            }
            else
            {
                // With the last position at (100,100), a move to (125,140) exceeds 30 on Y and
                // re-shows the tooltip, storing (125,140); a move to (120,120) leaves the open
                // tooltip as it is.
                if (((Math.Abs(e.X - this.lastMousePosition.X) > 30d) || (Math.Abs(e.Y - this.lastMousePosition.Y) > 30d)))
                {
                    // Show again when the mouse moved more than 30 pixels
                    ToolTip tt1 = this.ToolTip as ToolTip;
                    if (tt1 != null)
                    {
                        tt1.IsOpen = false;
                    }

                    // A new ToolTip is created for each re-show so it opens at the current cursor
                    // location with the current text.
                    ToolTip tt = new ToolTip();
                    tt.Content = FloatingTooltip;
                    tt.IsOpen = true;
                    this.ToolTip = tt;
                    lastMousePosition = new Point(e.X, e.Y);
                }
            }

            if (sender is IViewport vp)
            {
                int entityIndex = -1;

                // In Normal and Select modes the selection is cleared on every move, so at most
                // the hovered entity and its children stay highlighted.
                if (vp.ViewActionMode == ViewActionMode.Normal || vp.ViewActionMode == ViewActionMode.Select)
                {
                    vp.Entities.ClearSelection();

                    if (SelectionPriority != null)
                    {
                        int[] entities = SelectionPriority.EntityUnderMouseCursor(vp, new Point(e.X, e.Y));
                        entityIndex = entities.Length != 0 ? entities[0] : -1;
                    }
                    else
                    {
                        entityIndex = vp.GetEntityUnderMouseCursor(new Point(e.X, e.Y));
                    }

                    // we can use GetEntityUnderMouseCursor() method of the viewport but it gives topmost entity
                    // not the highest according to our SelectionPriority
                    if ((entityIndex > -1) && (entityIndex < vp.EntitiesCount))
                    {
                        IEntity entity = vp.GetEntity(entityIndex);
                        if (entity != null)
                        {
                            if (entity.Selectable)
                            {
                                // For draw entities, the selectable child entities are highlighted
                                // together with the picked entity so the whole element lights up.
                                if (entity.EntityData is IDrawEntity drawEntity)
                                {                               
                                    foreach(var item in drawEntity.Entities)
                                    {
                                        if (item.Selectable)
                                        {
                                            item.Selected = true;
                                        }
                                    }
                                }
                                entity.Selected = true;
                                
                                // Repaints to show the highlight and records it so the next move
                                // off the entity triggers one more repaint to remove it.
                                vp.Invalidate();
                                needRedraw    = true;

                                // The viewport tooltip shows the element id once the lookup
                                // returns; the early return skips the unselect steps below.
                                GetEntityInfo(entity, (ret) =>
                                                      {
                                                          if (ret != null)
                                                              vp.FloatingTooltip = ret.Element_Id.ToString();
                                                      });
                                return;
                            }
                        }

                        // unselect connection
                        if (needRedraw)
                        {
                            // Reached when the index is in range but the entity is null or not
                            // selectable; the earlier ClearSelection is made visible and the
                            // tooltip is cleared.
                            vp.Invalidate();
                            needRedraw                = false;
                            vp.FloatingTooltip = string.Empty;
                        }
                    }

                    // unselect
                    if (needRedraw)
                    {
                        // Reached when nothing valid is under the cursor. For example, after
                        // hovering a member sets needRedraw, moving onto empty space repaints the
                        // viewport without the highlight and clears the tooltip once; further
                        // moves find needRedraw false and skip the repaint.
                        vp.Invalidate();
                        needRedraw = false;

                        vp.FloatingTooltip = string.Empty;
                    }
                }
                else if (vp.ViewActionMode == ViewActionMode.ClusterSelect)
                {
                    // Cluster-select mode neither clears nor sets the selection; it only tracks
                    // the hovered entity for the tooltip and the later repaint.
                    int entityIndex1 = -1;

                    if (SelectionPriority != null)
                    {
                        int[] entities = SelectionPriority.EntityUnderMouseCursor(vp, new Point(e.X, e.Y));
                        entityIndex1 = entities.Length != 0 ? entities[0] : -1;
                    }
                    else
                    {
                        entityIndex1 = vp.GetEntityUnderMouseCursor(new Point(e.X, e.Y));
                    }

                    // we can use GetEntityUnderMouseCursor() method of the viewport but it gives topmost entity
                    // not the highest according to our SelectionPriority
                    if ((entityIndex1 > -1) && (entityIndex1 < vp.EntitiesCount))
                    {
                        IEntity entity = vp.GetEntity(entityIndex1);
                        if (entity != null)
                        {
                            if (entity.Selectable)
                            {
                                // Marks the state so that leaving the entity invalidates the
                                // viewport and clears the tooltip once.
                                needRedraw = true;

                                GetEntityInfo(entity, (ret) =>
                                                      {
                                                          if (ret != null)
                                                              vp.FloatingTooltip = ret.Idea_GlobalId;
                                                      });
                                return;
                            }
                        }
                        // unselect connection
                        if (needRedraw)
                        {
                            vp.Invalidate();
                            needRedraw                = false;
                            vp.FloatingTooltip        = string.Empty;
                        }
                    }
                    else if (needRedraw)
                    {
                        // Nothing valid is under the cursor, so any earlier hover state is cleared
                        // with a single repaint.
                        vp.Invalidate();
                        needRedraw                = false;
                        vp.FloatingTooltip        = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// On right-button release, an entity under the cursor opens the context menu with its
        /// info; empty space opens it with no parameter. A non-selectable entity, or one whose info
        /// lookup gives no result, opens no menu.
        /// </summary>
        private void OnViewportMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (sender is IViewport vp)
                {
                    int entityIndex = -1;

                    if (SelectionPriority != null)
                    {
                        int[] entities = SelectionPriority.EntityUnderMouseCursor(vp, new Point(e.X, e.Y));
                        entityIndex = entities.Length != 0 ? entities[0] : -1;
                    }
                    else
                    {
                        entityIndex = vp.GetEntityUnderMouseCursor(new Point(e.X, e.Y));
                    }

                    // Unlike the hover path, only the lower bound is checked before asking the
                    // viewport for the entity.
                    if (entityIndex > -1)
                    {
                        IEntity entity = vp.GetEntity(entityIndex);
                        if (entity != null)
                        {
                            if (entity.Selectable)
                            {
                                GetEntityInfo(entity, ret => showContextMenu(ret));
                            }
                        }
                    }
                    else
                    {
                        ICommand cmd = this.ShowContextMenu;
                        if (cmd == null)
                        {
                            return;
                        }
                        // A null parameter lets the command tell a click on empty space from one
                        // on an entity.
                        cmd.Execute(null);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the bound ShowContextMenu command with the looked-up entity info, doing nothing
        /// when no command is bound.
        /// </summary>
        private void showContextMenu(EntityInfo ret)
        {
            ICommand cmd = ShowContextMenu;
            if (cmd == null) {
                return;
            }
            cmd.Execute(ret);
        }
    }
}
