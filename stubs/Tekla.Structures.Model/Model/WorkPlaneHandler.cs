// Stand-in for Tekla Structures' WorkPlaneHandler and TransformationPlane (host API, not served): the current
// work plane as a coordinate system.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class WorkPlaneHandler
    {
        private TransformationPlane current = new TransformationPlane();
        public TransformationPlane GetCurrentTransformationPlane() => current;
        public bool SetCurrentTransformationPlane(TransformationPlane plane) { current = plane ?? new TransformationPlane(); return true; }
    }

    public class TransformationPlane
    {
        public TransformationPlane() : this(new CoordinateSystem()) { }
        public TransformationPlane(CoordinateSystem cs) { CoordinateSystem = cs; }
        public TransformationPlane(Point origin, Vector axisX, Vector axisY) : this(new CoordinateSystem(origin, axisX, axisY)) { }
        public CoordinateSystem CoordinateSystem { get; }
    }
}
