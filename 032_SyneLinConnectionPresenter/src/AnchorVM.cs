/*
 * Wraps an anchor of a fastener grid for display and computes where its drawn shape is inserted in
 * global coordinates, measuring from the first connected plate along the grid's local Z axis.
 */
using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// View model for anchor
    /// </summary>
    public class AnchorVM : ConnectorBaseVM
    {
        private IAnchor anchor;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="anchor"></param>
        public AnchorVM(IFastenerGrid grid, IAnchor anchor) : base(grid, anchor)
        {
            this.anchor = anchor;
            // Stays null when the grid is not an anchor grid, because the cast uses as.
            this.AnchorGrid = grid as IAnchorGrid;
        }

        /// <summary>
        /// Anchor
        /// </summary>
        public IAnchor Anchor
        {
            get => this.anchor;
            private set => this.anchor = value;
        }

        /// <summary>
        /// Anchor grid
        /// </summary>
        internal IAnchorGrid AnchorGrid { get; private set; }

        /// <inheritDoc/>
        public override IPoint3D GetInsertionPoint()
        {
            var plate = this.Grid.ConnectedParts[0].Plate;

            // For example, Length 0.3, plate Thickness 0.02 and InnerLengthOfShank 0.05 give z =
            // 0.3 - 0.01 + 0.05 = 0.34 in grid coordinates; the grid must have at least one
            // connected part.
            var z = this.Connector.Length - plate.Thickness / 2 + this.InnerLengthOfShank;
            var point = this.Connector.PositionInGrid;
            return this.Grid.LCS.TransformToGCS(new Point3D(point.X, point.Y, z));
        }
    }
}
