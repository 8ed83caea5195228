/*
 * A connection part that lists the grid parts it joins and has a read-only local coordinate
 * system.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    public interface IContact : IConnectionPart
    {
        IList<IConnectorGridPart> ConnectedParts { get; set; }

        IMatrix44 LCS { get; }
    }
}
