// Ignore Spelling: Viewport

using CI.GraphicModel;
using GALVENO.HandlerBase;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace GALVENO.CommonController
{
    /// <summary>
    /// Control responsible for obtain picked object and user input
    /// </summary>
    public class SelectionManagerBase
    {
        /// <summary>
        /// Key value of the last key pressed, reset to 0 on key up. Only one key is tracked, so
        /// pressing a second key while Shift is held ends inverted selection.
        /// </summary>
        int keyCode;

        /// <summary>
        /// Control responsible for obtain picked object and user input
        /// </summary>
        public SelectionManagerBase(IHandlerController handlerController)
        {
            HandlerController = handlerController;
            // Initialize must run before Subscribe, because a viewport event could otherwise reach
            // HighlightObjects while the highlight list is still null.
            Initialize();
            Subscribe();
        }

        #region  Properties
        /// <summary>
        /// get or set the value handler controller.
        /// </summary>
        /// <value>
        /// The handler controller.
        /// </value>
        protected IHandlerController HandlerController { get; private set; }

        /// <summary>
        /// Storage of current highlighted drawing entity in viewport
        /// </summary>
        protected List<IDrawEntity> HightlightDrawingEntityList { get; private set; }
        #endregion

        #region Interface
        /// <summary>
        /// Methode for obtain all crossing entities
        /// </summary>
        /// <param name="mouseLocation">Mouse location</param>
        /// <param name="objectPriority">check before returning entity if priority is needed. Find priorized linked object</param>
        public List<IDrawEntity> GetAllCrossingEntities(Point mouseLocation,
            bool objectPriority = true)
        {
            List<IDrawEntity> res = new List<IDrawEntity>();

            // Width and height of the pick area around the cursor, in device units, handed to the
            // viewport hit test.
            int test = 15;

            int[] arr = HandlerController.Viewport.GetAllCrossingEntities(mouseLocation, test, test);
            // An empty hit test returns an empty list, never null, so callers can check Count
            // alone.
            if (arr.Length < 1) {
                return res;
            }

            res = HandlerController.Viewport.GetAllDrawEntity(arr);
            // Without priority, every hit is returned, each swapped for its linked entity when one
            // exists. The result has the same count and order as the viewport hits.
            if (objectPriority == false) {
                List<IDrawEntity> imprecise = new List<IDrawEntity>();
                // Mouse location in parameter is relative to Control In Device units
                foreach (IDrawEntity entPick in res) {
                    // Obtain linked entity in selected point
                    IDrawEntity mappedEntity = GetLinkedEntity(mouseLocation, entPick);
                    if (mappedEntity == null) {
                        imprecise.Add(entPick);
                    } else {
                        imprecise.Add(mappedEntity);
                    }
                }
                return imprecise;
            }

            return GetPrioritizedEntities(mouseLocation, res);
        }

        /// <summary>
        /// Process obtain linked entites
        /// </summary>
        /// <param name="mouseLocation">Mouse Location</param>
        /// <param name="selectedEntity">Selected entity</param>
        /// <returns>Linked entity</returns>
        protected virtual IDrawEntity GetLinkedEntity(Point mouseLocation,
            IDrawEntity selectedEntity)
        {
            // Default has no linkage. Overrides map a picked entity to a related one at the mouse
            // point, and returning null keeps the picked entity.
            return null;
        }
        #endregion

        #region EventMethode
        /// <summary>
        /// Occurs when viewport key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewportKeyDown(object sender, KeyEventArgs e)
        {
            keyCode = e.KeyValue;
            // 27 is the Escape key value.
            if (e.KeyValue == 27) // escape key
            {
                UnselectAll();
            }
        }

        /// <summary>
        /// Occurs when viewport mouse move.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewportMouseMove(object sender, MouseEventArgs e)
        {
            // Hover highlighting is suspended while a context menu is open or a view action such
            // as navigation is active.
            if (HandlerController.Viewport.ViewState == ViewportState.ContextMenu ||
                HandlerController.Viewport.ViewActionMode != ViewActionMode.None) {
                return;
            }
            HighlightObjects(new Point(e.Location.X, e.Location.Y));
        }

        /// <summary>
        /// Occurs when viewport mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewportMouseDown(object sender, MouseEventArgs e)
        {
            // Unlike mouse move, this tests the ContextMenu flag bitwise, so clicks are ignored
            // whenever that flag is set, even if other state flags are set too.
            if ((HandlerController.Viewport.ViewState & ViewportState.ContextMenu) != ViewportState.ContextMenu) {
                SelectPickedObjects(new Point(e.Location.X, e.Location.Y));
            }
        }

        /// <summary>
        /// Occurs when viewport key up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewportKeyUp(object sender, KeyEventArgs e)
        {
            keyCode = 0;
        }
        #endregion EventMethode

        #region Protected methodes
        /// <summary>
        /// Intializes this instance.
        /// </summary>
        private void Initialize()
        {
            keyCode = 0;
            HightlightDrawingEntityList = new List<IDrawEntity>();
        }

        /// <summary>
        /// Subscribes this  instance.
        /// </summary>
        private void Subscribe()
        {
            // Unsubscribing first keeps a handler from being attached twice if Subscribe runs
            // again.
            Unsubscribe();
            HandlerController.Viewport.OnViewportKeyDown += OnViewportKeyDown;
            HandlerController.Viewport.OnViewportKeyUp += OnViewportKeyUp;
            HandlerController.Viewport.OnViewportMouseMove += OnViewportMouseMove;
            HandlerController.Viewport.OnViewportMouseDown += OnViewportMouseDown;
        }

        /// <summary>
        /// Unsubscribes the instance from all viewport events.
        /// </summary>
        private void Unsubscribe()
        {
            HandlerController.Viewport.OnViewportKeyDown -= OnViewportKeyDown;
            HandlerController.Viewport.OnViewportKeyUp -= OnViewportKeyUp;
            HandlerController.Viewport.OnViewportMouseMove -= OnViewportMouseMove;
            HandlerController.Viewport.OnViewportMouseDown -= OnViewportMouseDown;
        }
        #endregion Protected methodes

        #region Selection methodes

        /// <summary>
        /// Selects the picked objects.
        /// </summary>
        private void SelectPickedObjects(Point mouseLocation)
        {
            List<IDrawEntity> lstPickDrawingEntity =
               GetAllCrossingEntities(mouseLocation, true);

            // Shift held toggles the picked entities in the current selection. Otherwise they
            // replace it. An empty pick list is passed on as is.
            if (keyCode == (int)Keys.ShiftKey) {
                HandlerController.GetActivePresenter().
                     InvertSelection(lstPickDrawingEntity);
            } else {
                HandlerController.GetActivePresenter().
                    SetToSelection(lstPickDrawingEntity);
            }
        }

        /// <summary>
        /// Highlights the objects.
        /// </summary>
        private void HighlightObjects(Point mouseLocation)
        {
            bool refreshScreen = false;
            // Clearing the previous highlight on every move keeps only entities under the cursor
            // highlighted. Any clearing forces a redraw.
            if (HightlightDrawingEntityList.Count > 0) // last hightlight ... clean
            {
                foreach (IDrawEntity drEnt in HightlightDrawingEntityList) {
                    drEnt.EntityHighlighted = false;
                }
                HightlightDrawingEntityList.Clear();
                refreshScreen = true;
            }

            List<IDrawEntity> drPickEntity = GetAllCrossingEntities(mouseLocation,
                true);
            if (drPickEntity.Count > 0) {
                foreach (IDrawEntity drEnt in drPickEntity) {
                    drEnt.EntityHighlighted = true;
                    HightlightDrawingEntityList.Add(drEnt);
                }
                refreshScreen = true;
            }

            if (refreshScreen) {
                // Set full for refresh
                HandlerController.Viewport.Invalidate();
            }
        }

        /// <summary>
        /// Unselects all.
        /// </summary>
        private void UnselectAll()
        {
            HandlerController.GetActivePresenter().UnSelectAll();
            HandlerController.Viewport.Invalidate();
        }

        /// <summary>
        /// Obtains prioritized entities
        /// </summary>
        /// <param name="mouseLocation">Mouse Location</param>
        /// <param name="drawEntityList">Data model entities</param>
        private List<IDrawEntity> GetPrioritizedEntities(Point mouseLocation,
            List<IDrawEntity> drawEntityList)
        {
            // Obtain entity according to priority
            IDrawEntity selectEntity = null;
            // Starting at the number of priority entries, an entity is chosen only if its priority
            // is lower. With priorities 0 to 2 and three entries, a type with priority 3 or more
            // is never chosen.
            int prior = HandlerController.SelectionPriority.Keys.Count;
            foreach (IDrawEntity drEntity in drawEntityList) {
                // Entities with no data element cannot be ranked and are skipped.
                if (drEntity == null || drEntity.DataElement == null) {
                    continue;
                }

                int tmpPrior = -1;
                // Types missing from the priority table are never selected. If no picked entity
                // has a listed type, the result is empty.
                if (HandlerController.SelectionPriority.ContainsKey(
                    drEntity.DataElement.GetType())) {
                    HandlerController.SelectionPriority.TryGetValue(
                        drEntity.DataElement.GetType(),
                        out tmpPrior);
                    // Strict comparison keeps the first entity found among equal priorities. A
                    // lower value means a higher priority.
                    if (tmpPrior < prior) {
                        selectEntity = drEntity;
                        prior = tmpPrior;
                    }
                }
            }

            List<IDrawEntity> res =
                new List<IDrawEntity>();
            if (selectEntity == null) {
                return res;
            }
            // Only the single winning entity is checked for a linked entity. The result never
            // holds more than one entity.
            IDrawEntity linkedEntity =
                GetLinkedEntity(mouseLocation, selectEntity);
            if (linkedEntity != null) {
                selectEntity = linkedEntity;
            }
            res.Add(selectEntity);
            return res;
        }



        #endregion

    }
}
