namespace GALVENO.Presenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using CI.DataModel;
    using CI.GraphicModel;

    /// <summary>
    /// Abstract base class to map DataElements as DrawEntity
    /// </summary>
    public abstract class PresenterBase : IModelPresenter, IDisposable
    {
        /// <summary>
        /// Gets list of currently selected drawing entities
        /// </summary>
        public System.Collections.Generic.List<CI.GraphicModel.IDrawEntity> SelectedDrawingEntityList
        {
            get
            {
                // Returns the live list, not a copy. Changes made through it skip the
                // EntitySelected flags that the methods below keep in step.
                return this.selectedDrawingEntityList;
            }
        }

        /// <summary>
        /// Called again on each use rather than cached, so the scene, layers and per-item
        /// presenters are looked up fresh every time.
        /// </summary>
        public abstract IPresenterManager GetPresenterManager();

        /// <summary>
        /// Initializes a new instance of the PresenterBase class
        /// </summary>
        /// <param name="dataModel">Model provider instance</param>
        /// <param name="viewport">graphics viewport that this object will render on screen</param>
        public PresenterBase(IDataModel dataModel, CI.GraphicModel.IViewport viewport)
        {
            this.FloorModel = dataModel;
            this.Viewport = viewport;
            // Handlers are removed again in Dispose. Until then the model keeps this presenter
            // reachable.
            dataModel.DataModelUpdated += new EventHandler(this.OnDataModelChanged);
            dataModel.DataModelCreated += new EventHandler(this.OnDataModelCreated);
            dataModel.DataModelDeleted += new EventHandler(this.OnDataModelDeleted);
            dataModel.DataModelVisiblityChanged += new EventHandler(this.OnChangeDataModelVisibility);
            // Data2Draw maps an item to its main entity; dictDraw2DrawList maps an item to the
            // extra entities drawn along with it.
            this.Data2Draw = new Dictionary<IModelItem, IDrawEntity>();
            this.dictDraw2DrawList = new Dictionary<IModelItem, IList<IDrawEntity>>();
            this.selectedDrawingEntityList = new List<IDrawEntity>();
        }

        public PresenterBase(IDataModel dataModel, CI.GraphicModel.IViewport viewport, CI.DataModel.IContainerStorage storage) : this(dataModel, viewport)
        {
            // Only this overload sets ContainerStorage; otherwise it stays null.
            this.ContainerStorage = storage;
        }

        /// <summary>
        /// notifies when drawing of primitives are completed
        /// </summary>
        public event EventHandler FinishedDrawing;

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether it is allowed to render 3d scene
        /// </summary>
        public bool SceneCanBeShown
        {
            get
            {
                return this.sceneCanBeShown;
            }

            set
            {
                this.sceneCanBeShown = value;
                // Blocking hides the scene at once. Setting true again does not show it; ShowScene
                // must be called.
                if (!this.sceneCanBeShown)
                {
                    this.ShowScene(false);
                }
            }
        }

        protected IDataModel FloorModel { get; set; }
        protected IViewport Viewport { get; set; }
        protected Dictionary<IModelItem, IDrawEntity> Data2Draw { get; set; }
        protected IContainerStorage ContainerStorage { get; set; }

        #endregion

        #region IModelPresenter Implementation

        /// <summary>
        /// Mark each primitive in the list to selected and add them to list of selected elements.
        /// </summary>
        /// <param name="drawEntityList">list of primitives to be selected</param>
        public void SetToSelection(List<IDrawEntity> drawEntityList)
        {
            foreach (IDrawEntity entity in drawEntityList)
            {
                // Entities already in the list are skipped, so a duplicate in the input is added
                // only once.
                if (!this.IsEntityAvailable(entity))
                {
                    entity.EntitySelected = true;
                    this.selectedDrawingEntityList.Add(entity);
                }
            }
        }

        /// <summary>
        /// Set the Color for active member as Color3DMode
        /// this method also sets the associated entities to the same color
        /// </summary>
        /// <param name="element"></param>
        /// <param name="activeMemberColor"></param>
        public void SetToSelection3DColorMode(IModelItem element, Color activeMemberColor)
        {
            IDrawEntity entity = this.GetDrawEntity(element);
            if (entity == null)
                return;
            // The main entity and all its associated entities get the same colour, so they
            // highlight as one item.
            entity.Color3DMode = activeMemberColor;
            IList<IDrawEntity> assoc = this.GetAssociatedDrawEntity(element);
            if (assoc != null)
            {
                foreach (IDrawEntity diameterEntity in assoc)
                {
                    diameterEntity.Color3DMode = activeMemberColor;
                }
            }
            this.Viewport.Invalidate();
        }


        /// <summary>
        /// Set the Back color as original color
        /// this method also resets the associated entities
        /// </summary>
        /// <param name="element"></param>
        public void SetToSelectionEntityColorMode(IModelItem element)
        {
            IDrawEntity entity = this.GetDrawEntity(element);
            if (entity == null)
                return;
            entity.MakeEntityColorMode();
            IList<IDrawEntity> assoc = this.GetAssociatedDrawEntity(element);
            if (assoc != null)
            {
                foreach (IDrawEntity diameterEntity in assoc)
                {
                    diameterEntity.MakeEntityColorMode();
                }
            }
            this.Viewport.Invalidate();
        }

        /// <summary>
        /// Unselect all currently selected elements in selection list
        /// </summary>
        public void UnSelectAll()
        {
            foreach (IDrawEntity entity in this.selectedDrawingEntityList)
            {
                entity.EntitySelected = false;
            }

            this.selectedDrawingEntityList.Clear();
        }

        /// <summary>
        /// Inverts the selection for a given list of Primitives i.e toggles their selection state. 
        /// if they aren't currently in our 'selected Primitives' list then add them, if they are then 
        /// remove them.
        /// </summary>
        /// <param name="drawEntityList">list of primitives</param>
        public void InvertSelection(List<IDrawEntity> drawEntityList)
        {
            foreach (IDrawEntity entity in drawEntityList)
            {
                // An entity listed twice in the input is toggled twice and ends in its starting
                // state.
                if (this.IsEntityAvailable(entity))
                {
                    entity.EntitySelected = false;
                    this.selectedDrawingEntityList.Remove(entity);
                }
                else
                {
                    entity.EntitySelected = true;
                    this.selectedDrawingEntityList.Add(entity);
                }
            }
        }

        /// <summary>
        /// Zoom to the specific drawn element
        /// </summary>
        /// <param name="element">element to layout on the viewport</param>
        public void SetSelectedEntityZoomFit(IModelItem element)
        {
            IDrawEntity drawingEntity = null;
            if (this.Data2Draw == null || this.Viewport == null)
            {
                return;
            }

            if (!this.Data2Draw.ContainsKey(element))
            {
                return;
            }

            drawingEntity = this.GetDrawEntity(element);
            if (drawingEntity == null)
            {
                return;
            }

            // Only the main entity's shapes are fitted; associated entities are left out of the
            // zoom.
            this.Viewport.ZoomFit(drawingEntity.Entities, false);
            this.Viewport.Invalidate();
        }

        /// <summary>
        /// Show and hide 3d scene in the viewport
        /// </summary>
        /// <param name="showScene">true - to show the 3dscene :: false - to hide the scene</param>
        public virtual void ShowScene(bool showScene)
        {
            IScene3D scene = this.GetPresenterManager().GetScene();
            if (scene != null)
            {
                // Returns early when the scene already has the requested state, so the viewport is
                // not asked to show or hide it twice.
                if (scene.Visible == showScene)
                {
                    return;
                }

                // While blocked, a request to show becomes a request to hide.
                if (!this.SceneCanBeShown)
                {
                    showScene = false;
                }

                scene.Visible = showScene;
                if (showScene)
                {
                    this.Viewport.ShowScene(scene);
                }
                else
                {
                    this.Viewport.HideScene(scene);
                }

                this.Viewport.Invalidate();
            }
        }


        /// <summary>
        /// Clear 3DScene
        /// </summary>
        public void ClearScene()
        {
            IScene3D scene = this.GetPresenterManager().GetScene();
            if (scene != null)
            {
                // Hides before clearing so the viewport drops the scene first. Data2Draw,
                // dictDraw2DrawList and the selection are left as they are; Dispose clears them
                // separately.
                this.HideScene();
               scene.Clear();
            }
        }

        /// <summary>
        /// Hide the 3dScene successfully
        /// </summary>
        public virtual void HideScene()
        {
            IScene3D scene = this.GetPresenterManager().GetScene();
            if (scene != null)
            {
                // Unlike ShowScene, this does not check the current state and does not invalidate
                // the viewport.
                scene.Visible = false;
                this.Viewport.HideScene(scene);
            }
        }

        /// <summary>
        /// Renders a static data element as a drawing entity.
        /// If the DataElement is already available in rendered primitives 
        /// then update it or create it and invalidate the viewport.
        /// </summary>
        /// <param name="elementList">DataElement to render</param>
        public void RenderDataElement(List<IModelItem> elementList)
        {
            foreach (IModelItem element in elementList)
            {
                // Nothing is drawn here; the item is only added to or updated in the model, and
                // Notify is called once per element rather than once per list.
                if (this.FloorModel.DataCollection.Contains(element))
                {
                    this.FloorModel.UpdateDataElement(element);
                }
                else
                {
                    this.FloorModel.AddDataElement(element);
                }

                this.FloorModel.Notify();
            }
        }

        /// <summary>
        /// Call this method to toggle the flickering of selected primitives
        /// </summary>
        /// <param name="dataElement">dataelement to flick</param>
        /// <param name="canFlick">true - to flick :: false - not to flick</param>
        public void SetFlicker(IModelItem dataElement, bool canFlick)
        {
            // A null item, or an item with no drawn entity, is ignored without error.
            if (dataElement == null)
            {
                return;
            }

            IDrawEntity drawingEntity = this.GetDrawEntity(dataElement);
            if (drawingEntity == null)
            {
                return;
            }

            drawingEntity.CanFlick = canFlick;
        }

        /// <summary>
        /// Gets Drawing entity object which maps to given model object.
        /// </summary>
        /// <param name="dataElement">model object</param>
        /// <returns>valid IDrawEntity object if model object is found in primitives; else returns null</returns>
        public virtual IDrawEntity GetDrawEntity(IModelItem dataElement)
        {
            // Checked first because Dictionary.TryGetValue throws ArgumentNullException on a null
            // key.
            if (dataElement == null)
            {
                return null;
            }

            IDrawEntity drawEntity = null;
            if (this.Data2Draw.TryGetValue(dataElement, out drawEntity))
            {
                return drawEntity;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the item is null or has no associated entities, so callers must check
        /// for null.
        /// </summary>
        public virtual IList<IDrawEntity> GetAssociatedDrawEntity(IModelItem elementBase)
        {
            IList<IDrawEntity> associatedDrawList = null;
            if (elementBase != null)
            {
                this.dictDraw2DrawList.TryGetValue(elementBase, out associatedDrawList);
            }

            return associatedDrawList;
        }

        #endregion IModelPresenter Implementation
        
        protected void OnFinishedDrawing()
        {
            // Copied to a local so an unsubscribe between the check and the call cannot leave a
            // null handler.
            EventHandler handler = this.FinishedDrawing;
            if (handler != null)
            {
                // Sender and args are both null; subscribers must not rely on either.
                handler(null, null);
            }
        }
        
        /// <summary>
        /// Update Drawentity primitives on changes in data model
        /// </summary>
        /// <param name="sender">A list of IDataElement objects</param>
        /// <param name="args">unused always</param>
        protected virtual void OnDataModelChanged(object sender, EventArgs args)
        {
            // Changes that arrive while the scene is hidden are not drawn. Only a List of
            // IModelItem as sender is handled; any other sender is ignored.
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            List<IModelItem> listDataElement = sender as List<IModelItem>;
            if (listDataElement != null)
            {
                // Old entities must go first. AssociateDataElementWithDrawEntity skips items
                // already in Data2Draw, so without this the new entity would not be mapped.
                List<IDrawEntity> selectedBefore = listDataElement.Select(d => this.GetDrawEntity(d)).Where(d => d != null && this.IsEntityAvailable(d)).ToList();
                this.RemoveDrawEntitiesFromView(listDataElement);
                this.RenderDataElements(listDataElement);
                this.selectedDrawingEntityList.AddRange(selectedBefore);
                this.RefreshSelection(listDataElement);
            }
        }
        
        protected virtual void OnChangeDataModelVisibility(object sender, EventArgs e)
        {
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            List<IModelItem> listDataElement = sender as List<IModelItem>;
            // Requires e to be a DataModelEventArgs and sender a List of IModelItem; anything else
            // throws here.
            this.HideElements(listDataElement, (e as CI.DataModel.DataModelEventArgs).Visible);

            this.Viewport.Invalidate();
        }

        /// <summary>
        /// Generate and prepares list of primitives from given list of DataElement objects
        /// </summary>
        /// <param name="listDataElement">list of DataElement objects</param>
        /// <returns>list of primitives</returns>
        protected virtual List<IDrawEntity> PrepareDrawEntities(List<IModelItem> listDataElement)
        {
            List<IDrawEntity> listDrawEntity = new List<IDrawEntity>();
            // Returns an empty list while the scene is hidden, so nothing gets mapped or added.
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return listDrawEntity;
            }

            foreach (var dataElement in listDataElement)
            {
                // Items with no presenter, or whose presenter yields no entity, are skipped along
                // with any associated entities.
                IPresenter presenter = this.GetPresenterManager().GetPresenter(dataElement);
                if (presenter == null)
                {
                    continue;
                }

                IDrawEntity drawEntity = presenter.PrepareDrawEntity();
                if (drawEntity == null)
                {
                    continue;
                }

                // Set so that Data2Draw and the layer lookup can map the entity back to its item.
                drawEntity.DataElement = dataElement;
                listDrawEntity.Add(drawEntity);
                // Example: item A with main entity M and associated D1, D2 gives the list M, D1,
                // D2, and dictDraw2DrawList[A] holds D1, D2.
                var associateDrawList = presenter.PrepareAssociatedDrawEntities();
                if (associateDrawList != null && associateDrawList.Count > 0)
                {
                    listDrawEntity.AddRange(associateDrawList);
                    // Replaces any list stored earlier for the same item.
                    this.AssociateDrawEntityWithDrawEntityList(dataElement, associateDrawList);
                }
            }

            return listDrawEntity;
        }

        /// <summary>
        /// create new drawentity and invalidate the viewport
        /// </summary>
        /// <param name="sender">A list of IDataElement objects</param>
        /// <param name="e">unused always</param>
        protected virtual void OnDataModelCreated(object sender, EventArgs e)
        {
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            List<IModelItem> listDataElement = sender as List<IModelItem>;
            if (listDataElement != null)
            {
                this.RenderDataElements(listDataElement);
            }
        }

        /// <summary>
        /// delete corresponding drawingentity and invalidate viewport
        /// </summary>
        /// <param name="sender">A list of IDataElement objects</param>
        /// <param name="e">unused always</param>
        protected virtual void OnDataModelDeleted(object sender, EventArgs e)
        {
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            List<IModelItem> listDataElement = sender as List<IModelItem>;
            // The sender must be a List of IModelItem; RemoveDrawEntitiesFromView enumerates it
            // without a null check.
            this.RemoveDrawEntitiesFromView(listDataElement);
            this.Viewport.Invalidate();
        }
        
        /// <summary>
        /// Associate the data elements to drawentity
        /// </summary>
        /// <param name="listDrawEntity">A list of IDrawEntity objects</param> 
        protected virtual void AssociateDataElementWithDrawEntity(List<IDrawEntity> listDrawEntity)
        {
            for (int i = 0; i < listDrawEntity.Count(); i++)
            {
                // Associated entities are mapped here too when their DataElement is an IModelItem;
                // RemoveDrawEntitiesFromView undoes those mappings.
                var dataElement = listDrawEntity[i].DataElement as IModelItem;
                if (dataElement != null)
                {
                    // The first entity for an item wins; a later one for the same item is still
                    // added to the scene but is not mapped.
                    if (!this.Data2Draw.ContainsKey(dataElement))
                    {
                        this.Data2Draw.Add(dataElement, listDrawEntity[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Associate a associated drawEntity 
        /// </summary>
        /// <param name="listDrawEntity">associated drawList</param>
        /// <param name="elementBase">datamodel element</param>
        protected void AssociateDrawEntityWithDrawEntityList(IModelItem elementBase, IList<IDrawEntity> listDrawEntity)
        {
            this.dictDraw2DrawList[elementBase] = listDrawEntity;
        }
        
        /// <summary>
        /// create drawentity for a list of data model and update viewport
        /// </summary>
        /// <param name="listDataElement">A list of IDataElement objects</param>
        protected virtual void RenderDataElements(List<IModelItem> listDataElement)
        {
            if (listDataElement != null)
            {
                List<IDrawEntity> listDrawEntity = this.PrepareDrawEntities(listDataElement);
                this.AssociateDataElementWithDrawEntity(listDrawEntity);
                IScene3D scene = this.GetPresenterManager().GetScene();
                if (scene != null)
                {
                    foreach (IDrawEntity entity in listDrawEntity)
                    {
                        // Each entity is looked up by its own DataElement. An entity whose item
                        // has no layer stays out of the scene but keeps its Data2Draw mapping.
                        ILayer layer = this.GetPresenterManager().GetLayer(entity.DataElement as IModelItem);
                        if (layer != null)
                        {
                            scene.AddEntity(entity, layer);
                        }
                    }

                    this.Viewport.RefreshScene();
                    this.Viewport.Invalidate();
                }

                // Raised even when there is no scene and nothing was added.
                this.OnFinishedDrawing();
            }
        }

        /// <summary>
        /// remove the dataelement with corresponding drawentities from scene if exit
        /// </summary>
        /// <param name="listDataElement">A list of IDataElement objects</param>
        private void RemoveDrawEntitiesFromView(List<IModelItem> listDataElement)
        {
            IScene3D scene = this.GetPresenterManager().GetScene();
            if (scene == null)
            {
                return;
            }

            foreach (IModelItem dataElement in listDataElement)
            {
                IDrawEntity drawEntity = this.GetDrawEntity(dataElement);
                if (drawEntity != null)
                {
                    // The scene removes by data element, not by entity.
                    scene.RemoveEntity(drawEntity.DataElement);
                }

                // A null entity is allowed here and does nothing.
                this.RemoveSelectedDrawingEntityList(drawEntity);
                IList<IDrawEntity> listAssocDrawEntity = this.GetAssociatedDrawEntity(dataElement);
                if (listAssocDrawEntity != null && listAssocDrawEntity.Count > 0)
                {
                    foreach (IDrawEntity assocEntity in listAssocDrawEntity)
                    {
                        if (assocEntity.DataElement != null)
                        {
                            scene.RemoveEntity(assocEntity.DataElement);
                        }

                        this.RemoveSelectedDrawingEntityList(assocEntity);
                        // The associated list is the only path to these mappings, so they are
                        // removed before the list itself is dropped.
                        IModelItem modelElement = assocEntity.DataElement as IModelItem;
                        if (modelElement != null)
                        {
                            this.RemoveDrawEntityAssociation(modelElement);
                        }
                    }

                    this.RemoveAsscoiatedDrawEntities(dataElement);
                }

                // Done last. After this, GetDrawEntity returns null for the item.
                this.RemoveDrawEntityAssociation(dataElement);
            }

            // One refresh per batch. Invalidating is left to the caller.
            this.Viewport.RefreshScene();
        }

        /// <summary>
        /// Remove the drawEntity from the selection list
        /// </summary>
        /// <param name="drawElement">drawEntity</param>
        private void RemoveSelectedDrawingEntityList(IDrawEntity drawElement)
        {
            if (drawElement != null)
            {
                this.selectedDrawingEntityList.Remove(drawElement);
            }
        }

        /// <summary>
        /// Removes the association between a drawEntity and selected element from the dictionary
        /// </summary>
        /// <param name="dataElement">a selected element</param>
        private void RemoveDrawEntityAssociation(IModelItem dataElement)
        {
            if (dataElement != null && this.Data2Draw.ContainsKey(dataElement))
            {
                this.Data2Draw.Remove(dataElement);
            }
        }

        /// <summary>
        /// Removes Association of an associatedDrawEntity with a Selected element
        /// </summary>
        /// <param name="elementBase">a selected element</param>
        private void RemoveAsscoiatedDrawEntities(IModelItem elementBase)
        {
            if (this.dictDraw2DrawList.ContainsKey(elementBase))
            {
                this.dictDraw2DrawList.Remove(elementBase);
            }
        }

        /// <summary>
        /// Search the corresponding IDrawEntity elements which are been already selected and triggers event.
        /// </summary>
        /// <param name="listDataElement">list of datamodel</param>
        private void RefreshSelection(List<IModelItem> listDataElement)
        {
            // Example: if the old entity for item A is selected at index 2, that entry is removed
            // and A's new entity is marked and added again.
            List<IDrawEntity> selectEntityList = new List<IDrawEntity>();
            foreach (IModelItem dataElement in listDataElement)
            {
                // Only the first selected entry for each item is replaced.
                int availableAt = this.ElementEntityIndex(dataElement);
                if (availableAt > -1)
                {
                    IDrawEntity drawEntity = this.GetDrawEntity(dataElement);
                    if (drawEntity != null)
                    {
                        drawEntity.EntitySelected = true;
                        selectEntityList.Add(drawEntity);
                    }

                    // Removed even when the item now has no entity, so stale entries do not remain
                    // selected.
                    this.selectedDrawingEntityList.RemoveAt(availableAt);
                }
            }

            this.SetToSelection(selectEntityList);
        }

        /// <summary>
        /// Check whether an element was already selected by searching 
        /// in selected drawing entity list
        /// </summary>
        /// <param name="drawEntity">IDrawEntity object to check</param>
        /// <returns>true; if found matching object; false: if not found</returns>
        private bool IsEntityAvailable(IDrawEntity drawEntity)
        {
            foreach (IDrawEntity entity in this.selectedDrawingEntityList)
            {
                // Reference comparison; interfaces cannot overload ==.
                if (entity == drawEntity)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches index number of the data element contained in selected drawing elements list
        /// </summary>
        /// <param name="element">IDataElement to searh in list of selected objects</param>
        /// <returns>index if the object is found in list; else -1</returns>
        private int ElementEntityIndex(IModelItem element)
        {
            foreach (IDrawEntity entity in this.selectedDrawingEntityList)
            {
                if (entity.DataElement == element)
                {
                    // A second scan of the list, which returns the position of the first match.
                    return this.selectedDrawingEntityList.IndexOf(entity);
                }
            }

            return -1;
        }
        
        /// <summary>
        /// Set visibility of all associated drawentities for given list of datamodel
        /// </summary>
        /// <param name="listDataEl">Input List of DataElement objects</param>
        /// <param name="visible">visibility to set</param>
        private void HideElements(List<IModelItem> listDataEl, bool visible)
        { 
            // Sets Visible to the given value, so this both hides and shows. Associated entities
            // change only when the item has a main entity.
            foreach (IModelItem element in listDataEl)
            {
                var drawEntity = this.GetDrawEntity(element);
                if (drawEntity != null)
                {
                    drawEntity.Visible = visible;
                    IList<IDrawEntity> assoc = this.GetAssociatedDrawEntity(element);
                    if (assoc != null && assoc.Count > 0)
                    {
                        foreach (var diaEntity in assoc)
                        {
                            diaEntity.Visible = visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function is responsible for calling dispose on the dictionaries
        /// This is the implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            // Call the overloaded Dispose function with dispose = true.
            this.Dispose(true);
            // Prevent the finalizer from running as cleanup is done here.
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Overloaded implementation of GC.Dispose
        /// </summary>
        /// <param name="disposing">true indicated managed and unmanaged resources
        /// need to be released; false indicates that only unmanged resources will
        /// be released which happens when finalize is called</param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;

            // Releasing the drawing entities in viewport
            this.ClearScene();

            // ClearScene runs first while the presenter manager and Viewport are still in place.
            this.dictDraw2DrawList.Clear();

            this.Data2Draw.Clear();

            this.selectedDrawingEntityList.Clear();

            // Copies every item of DataCollection into the model's DeletedDataList; DataCollection
            // itself is left unchanged.
            this.FloorModel.DeletedDataList.AddRange(this.FloorModel.DataCollection);

            // Remove Event Handlers
            this.FloorModel.DataModelUpdated -= new EventHandler(this.OnDataModelChanged);
            // A new delegate still removes the earlier one, because delegates compare equal by
            // target and method.
            this.FloorModel.DataModelCreated -= new EventHandler(this.OnDataModelCreated);
            this.FloorModel.DataModelDeleted -= new EventHandler(this.OnDataModelDeleted);
            this.FloorModel.DataModelVisiblityChanged -= new EventHandler(this.OnChangeDataModelVisibility);

            // Clean up viewport
            if (this.Viewport != null)
            {
                this.Viewport.Clear();
                // Cleared last, since ClearScene above still needs it. SetSelectedEntityZoomFit
                // checks for null and returns when this is null.
                this.Viewport = null;
            }
        }

        #region Private member variables

        /// <summary>
        /// Dictionary that maps the DataElement with list of IDrawEntity 
        /// </summary>
        private Dictionary<IModelItem, IList<IDrawEntity>> dictDraw2DrawList;

        /// <summary>
        /// List of selected drawing entities
        /// </summary>
        private List<IDrawEntity> selectedDrawingEntityList;

        /// <summary>
        /// true = scene can be rendered; false = scene render is blocked
        /// </summary>
        private bool sceneCanBeShown = true;

        /// <summary>
        /// true once Dispose has run
        /// </summary>
        private bool disposed;

        #endregion
    }
}
