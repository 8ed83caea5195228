using System;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// ViewModel of a node of the structure in the 3D scene (a point where members start or end),
    /// which the user picks to place a new connection point.
    /// </summary>
    public class StructureNodeVM : IModelItem
    {
        /// <summary>
        /// The node of the structure that the scene item shows.
        /// </summary>
        public IPoint3D Position { get; set; }

        #region IModelItem

        /// <summary>
        /// The scene item is kept in no container of the model.
        /// </summary>
        public Guid ContainerID => Guid.Empty;

        /// <inheritdoc />
        public int Id { get; set; }

        /// <inheritdoc />
        public string Name { get; set; }

        /// <summary>
        /// Orders the scene items by their ids.
        /// </summary>
        public int CompareTo(object obj)
        {
            return obj is IModelItem other ? this.Id.CompareTo(other.Id) : 1;
        }

        /// <summary>
        /// The scene item has no model data of its own to change.
        /// </summary>
        public void Modify()
        {
        }

        /// <summary>
        /// The scene item has no listeners of its own to tell.
        /// </summary>
        public void NotifyAllChanges()
        {
        }

        #endregion
    }
}
