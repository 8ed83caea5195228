/*
 * Wraps a concrete block and builds, once at construction, a plate carrying its outline, depth,
 * material and name, so the block can be handled as a plate. Later changes to the block are not
 * reflected in Geometry.
 */
using System;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// View Model of <see cref="IConcreteBlock"/>
    /// </summary>
    public class ConcreteBlockVM : IModelItem
    {
        private IConcreteBlock subject;

        public ConcreteBlockVM(IConcreteBlock subject)
        {
            this.subject = subject;
            // Geometry is null when the block has no geometry.
            this.Geometry = CreateGeometry(subject);
        }

        /// <summary>
        /// Subject
        /// </summary>
        public IConcreteBlock Subject => subject;

        /// <summary>
        /// Geometry
        /// </summary>
        public IPlate Geometry { get; private set; }

        /// <summary>
        /// Creates geometry of <see cref="Plate"/>
        /// </summary>
        /// <param name="block">Subject</param>
        /// <returns>Object with geometry</returns>
        public static IPlate CreateGeometry(IConcreteBlock block)
        {
            if (block.Geometry == null)
                return null;

            var plate = new SyneLin.Connections.Model.Plate();
            var region = new Region3D(block.Geometry);
            // The region is shifted by half the depth against the block's local Z axis; a Depth of
            // 0.6 moves it 0.3 along -Z.
            var depthVector = block.LCS.AxisZ * (-block.Depth / 2);
            GeomOperation.Move(region, depthVector);
            // The shifted region becomes the plate's geometry, and its thickness is set to the
            // full depth.
            plate.ResetGeometry(region);
            plate.Thickness = block.Depth;
            plate.Material = block.Material;
            plate.Name = block.Name;
            return plate;

        }
        
        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => throw new NotImplementedException();

        /// <inheritdoc />
        public int Id
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the other IModelItem members this is a plain property, and the constructor does
        /// not fill it from the block, so it stays null until set.
        /// </summary>
        public string Name { get; set; }

        /// <inheritdoc />
        public void Modify()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void NotifyAllChanges()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
