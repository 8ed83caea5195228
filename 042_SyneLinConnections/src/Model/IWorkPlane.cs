/*
 * A connection part that holds a plane and the input method that defines it.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    public interface IWorkPlane:IConnectionPart
    {
        WorkPlaneInputMethod Method { get; set; }

        Plane3D Plane { get; set; }
    }
}
