using System;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// View model of one connector (bolt or anchor) of a fastener grid: the grid, the connector and
    /// where the connector is drawn.
    /// </summary>
    public abstract class ConnectorBaseVM : IModelItem
    {
        private string name;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid">The grid that holds the connector.</param>
        /// <param name="connector">The connector.</param>
        protected ConnectorBaseVM(IFastenerGrid grid, IConnector connector)
        {
            this.Grid = grid;
            this.Connector = connector;
            this.Id = connector.UniqueId;
        }

        /// <summary>
        /// The grid that holds the connector.
        /// </summary>
        public IFastenerGrid Grid { get; }

        /// <summary>
        /// The connector.
        /// </summary>
        public IConnector Connector { get; }

        /// <summary>
        /// Length of the shank inside the connected plates (the sum of their thicknesses).
        /// </summary>
        public double InnerLengthOfShank => this.Grid.InnerLengthOfShank;

        /// <summary>
        /// The point where the connector is drawn, in global coordinates.
        /// </summary>
        public abstract IPoint3D GetInsertionPoint();

        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => Guid.Empty;

        /// <inheritdoc />
        public int Id { get; set; }

        /// <inheritdoc />
        public string Name
        {
            get => this.name ?? this.Connector.Name;
            set => this.name = value;
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            return obj is IModelItem other ? this.Id.CompareTo(other.Id) : 1;
        }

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
