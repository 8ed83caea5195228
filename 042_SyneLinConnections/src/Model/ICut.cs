/*
 * Pairs a settable cutting plane with its cut-beam-by-beam parameter.
 */
using CI.Geometry3D;
using SyneLin.Connections;

namespace SyneLin.Connections.Model
{
    public interface ICut
    {
        Plane3D CuttingPlane { get; set; }

        ICutBeamByBeamParam Parameter { get; set; }
    }
}
