// Stand-in for Tekla Structures' ModelObject (host API, not served): an object of the stand-in model, with
// its id and its coordinate system.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Object
    {
        public Identifier Identifier { get; set; } = new Identifier();
    }

    public abstract class ModelObject : Object
    {
        public CoordinateSystem CoordinateSystem { get; set; } = new CoordinateSystem();

        public CoordinateSystem GetCoordinateSystem() => CoordinateSystem;
    }
}
