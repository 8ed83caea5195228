/*
 * Wraps a bolt of a fastener grid and places its insertion point at the mid-thickness of the first
 * connected plate, on the negative side of the grid's local Z axis.
 */
using System.Windows;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Bolt view model
    /// </summary>
    public class BoltVM : ConnectorBaseVM
    {
        private IBolt bolt;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="bolt"></param>
        public BoltVM(IFastenerGrid grid, IBolt bolt)
            : base(grid, bolt)
        {
            this.bolt = bolt;
        }

        /// <summary>
        /// Bolt
        /// </summary>
        public IBolt Bolt
        {
            get => this.bolt;
            private set => this.bolt = value;
        }

        /// <inheritDoc/>
        public override IPoint3D GetInsertionPoint()
        {
            // A plate 0.02 thick gives z = -0.01; X and Y come from the bolt's position in the
            // grid before the local-to-global transform.
            var z = -this.Grid.ConnectedParts[0].Plate.Thickness * 0.5;

            var point = this.Connector.PositionInGrid;

            return this.Grid.LCS.TransformToGCS(new Point3D(point.X, point.Y, z));
        }
    }
}
