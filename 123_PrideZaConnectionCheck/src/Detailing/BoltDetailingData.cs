using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// Bolts detailing data. Not all parameters are necessary for all codes.
    /// </summary>
    public class BoltDetailingData
    {
        /// <summary>
        /// Gets or sets the connector.
        /// </summary>
        /// <value>
        /// The connector.
        /// </value>
        public SyneLin.Connections.Model.IConnector Connector { get; set; }

        /// <summary>
        /// Gets or sets the plate to which the bolt/anchor is connected to.
        /// </summary>
        /// <value>
        /// The connected plate.
        /// </value>
        public SyneLin.Connections.Model.IOpenPlate ConnectedPlate { get; set; }

        /// <summary>
        /// Gets or sets the direction of the detailing shear force.
        /// </summary>
        /// <value>
        /// The detailing shear force direction.
        /// </value>
        public DetailingShearForceDirection DetailingShearForceDistance { get; set; }

        /// <summary>
        /// Gets or sets the type of the shear force into the bolt/anchor.
        /// </summary>
        /// <value>
        /// The type of the shear.
        /// </value>
         public SyneLin.Connections.Data.BoltShearType BoltShearType { get; set; }

        /// <summary>
        /// Gets or sets the parameters of the connection.
        /// </summary>
        /// <value>
        /// The connection setup.
        /// </value>
        public IConnectionSetup ConnectionSetup { get; set; }
    }
}
