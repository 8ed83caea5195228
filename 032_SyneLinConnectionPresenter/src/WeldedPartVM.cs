using System;
using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// The plate that an edited weld or added part stands on, drawn in the 3D scene.
    /// </summary>
    public class WeldedPartVM : IModelItem
    {
        /// <summary>The welded plate.</summary>
        public IPlate WeldedPart { get; set; }

        /// <summary>Whether the plate's edges are numbered.</summary>
        public bool DrawEdgeNumbers { get; set; }

        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => Guid.Empty;

        /// <inheritdoc />
        public int Id { get; set; }

        /// <inheritdoc />
        public string Name { get; set; }

        /// <inheritdoc />
        public int CompareTo(object obj) => this.Id.CompareTo((obj as IModelItem)?.Id ?? 0);

        /// <inheritdoc />
        public void Modify()
        {
        }

        /// <inheritdoc />
        public void NotifyAllChanges()
        {
        }

        #endregion
    }
}
