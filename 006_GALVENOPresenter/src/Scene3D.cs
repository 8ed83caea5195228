 using CI.GraphicModel;
 using System;
using System.Collections.Generic;

namespace GALVENO.Presenter
{
    /// <summary>
    /// class for scene3d.
    /// </summary>
    public class Scene3D : IScene3D
    {
        /// <summary>
        /// Committed entities, each paired with the layer it was added on; DrawEntities fills this
        /// list and RemoveEntities drains it.
        /// </summary>
        private List<Tuple<IDrawEntity, ILayer>> drawEntityWithLayerList = new List<Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Entities queued by AddEntity but not yet committed; DrawEntities moves them all into the
        /// committed list.
        /// </summary>
        private List<Tuple<IDrawEntity, ILayer>> newDrawEntityList = new List<Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Entries chosen by RemoveEntity; they stay in the committed list until RemoveEntities
        /// runs.
        /// </summary>
        private List<Tuple<IDrawEntity, ILayer>> removeDrawEntityList = new List<Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Scene3D" /> class.
        /// </summary>
        public Scene3D()
        {
            Visible = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IScene3D" /> is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible { get; set; }

        /// <summary>
        /// Adds the entity.
        /// </summary>
        /// <param name="drawEntity">Draw entity.</param>
        /// <param name="layer">Layer on which entity should be rendered.</param>
        public void AddEntity(IDrawEntity drawEntity, ILayer layer)
        {
            // An entity whose DataElement is already committed or already queued is ignored, so
            // one data element maps to at most one entry. The match uses object.Equals on
            // DataElement, not on the entity itself.
            foreach (Tuple<IDrawEntity, ILayer> drawConatiner in drawEntityWithLayerList)
            {
                if (object.Equals(drawConatiner.Item1.DataElement, drawEntity.DataElement))
                {
                    return;
                }
            }

            foreach (Tuple<IDrawEntity, ILayer> drawConatiner in this.newDrawEntityList)
            {
                if (object.Equals(drawConatiner.Item1.DataElement, drawEntity.DataElement))
                {
                    return;
                }
            }

            // The layer is stored only on the first add; a later call for the same data element
            // with another layer has no effect.
            this.newDrawEntityList.Add(new Tuple<IDrawEntity, ILayer>(drawEntity, layer));
        }

        /// <summary>
        /// Draw the entities
        /// </summary>
        public void DrawEntities()
        {
            // Commits the queued entries in the order they were added, then empties the queue so
            // GetNewEntityWithLayer returns nothing until the next AddEntity.
            this.drawEntityWithLayerList.AddRange(this.newDrawEntityList);
            this.newDrawEntityList.Clear();
        }

        /// <summary>
        /// Removes the entities.
        /// </summary>
        public void RemoveEntities()
        {
            // Remove matches by tuple reference, which works because RemoveEntity queues the very
            // tuple taken from the committed list.
            foreach (Tuple<IDrawEntity, ILayer> drawConatiner in this.removeDrawEntityList)
            {
                this.drawEntityWithLayerList.Remove(drawConatiner);
            }

            this.removeDrawEntityList.Clear();
        }

        /// <summary>
        /// Removes the entity.
        /// </summary>
        /// <param name="dataElement">data element.</param>
        /// <returns>True if successfully removed.</returns>
        public bool RemoveEntity(Object dataElement)
        {
            // Only the committed list is searched, so an entity still waiting for DrawEntities is
            // not found and false is returned. Only the first match is queued; calling again
            // before RemoveEntities queues the same tuple twice.
            foreach (Tuple<IDrawEntity, ILayer> drawEntity in drawEntityWithLayerList)
            {
                if (object.Equals(drawEntity.Item1.DataElement, dataElement))
                {
                    this.removeDrawEntityList.Add(drawEntity);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the new entity.
        /// </summary>
        /// <returns>New draw entity.</returns>
        public IList<Tuple<IDrawEntity, ILayer>> GetNewEntityWithLayer()
        {
            // A copy is returned, so callers cannot change the pending queue through it.
            return new List<Tuple<IDrawEntity, ILayer>>(this.newDrawEntityList);
        }

        /// <summary>
        /// Gets the removable entity.
        /// </summary>
        /// <returns>Removable entities.</returns>
        public IList<IDrawEntity> GetRemovableEntity()
        {
            // Only the entities are returned; the layers of the queued removals are dropped.
            IList<IDrawEntity> tempEntityList = new List<IDrawEntity>();
            foreach (Tuple<IDrawEntity, ILayer> drawEntity in this.removeDrawEntityList)
            {
                tempEntityList.Add(drawEntity.Item1);
            }

            return tempEntityList;
        }

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <returns>List of drawentity with layer.</returns>
        public IList<Tuple<IDrawEntity, ILayer>> GetEntity()
        {
            // This is the live list, not a copy, so changes by the caller alter the scene.
            return this.drawEntityWithLayerList;
        }

        /// <summary>
        /// Clear scene3d
        /// </summary>
        public void Clear()
        {
            // Only the committed list is emptied; pending additions and removals survive, and a
            // later DrawEntities still commits the pending ones.
            this.drawEntityWithLayerList.Clear();
        }
    }
}
