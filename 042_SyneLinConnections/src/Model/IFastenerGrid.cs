/*
 * A contact that also describes its fasteners: a direction, the fastener properties, current and
 * original connector lists, the inner shank length and a settable shear-plane-thread flag.
 */
using System.Collections.Generic;

using CI.Geometry3D;
using SyneLin.Connections.Data;

using System.Windows.Media.Media3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Model
{
    public interface IFastenerGrid : IContact
    {
        /// <summary>
        /// The alias above binds Vector3D to the WPF type.
        /// </summary>
        Vector3D ConnectorDirection { get; }

        IConnectorProperties FastenerProperties { get; }

        IList<IConnector> Fasteners { get; }

        double InnerLengthOfShank { get; }

        IList<IConnector> OriginalFasteners { get; }

        bool ShearPlaneThread { get; set; }
    }
}
