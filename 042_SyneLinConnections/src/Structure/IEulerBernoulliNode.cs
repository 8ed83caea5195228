/*
 * A node at a 3D position that links a discontinuous connected-beam part to beam properties.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IEulerBernoulliNode
    {
        IConnectedBeam DiscontinuousPart { get; set; }

        IPoint3D Position { get; set; }

        IBeamProperties beamProperties { get; set; }
    }
}
