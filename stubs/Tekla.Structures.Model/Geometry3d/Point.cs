// Stand-in for Tekla Structures' Geometry3d.Point (host API, not served): the point a pick gives; the link
// reads none of its coordinates.
namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
    }
}
