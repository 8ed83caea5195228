using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// A fatigue check's section line on a plate, drawn in the results scene.
    /// </summary>
    public class FatigueVM : IModelItem
    {
        /// <summary>The checked plate.</summary>
        public IPlate Plate { get; set; }

        /// <summary>The points of the checked section on the plate.</summary>
        public List<Point3D> SectionLine { get; set; }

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

    /// <summary>
    /// A fatigue sections check's section line on a plate, drawn in the results scene.
    /// </summary>
    public class FatigueSectionsVM : FatigueVM
    {
    }
}
