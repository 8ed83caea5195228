// Stand-in for Tekla Structures' Geometry3d.GeometricPlane (host API, not served): the type of a beam's cut
// planes, which the link only holds.
namespace Tekla.Structures.Geometry3d
{
    public class GeometricPlane
    {
    }
}
