// Namespaces of the 2D geometry family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.Geometry2D.Geom2DDebug
{
}

namespace CI.Geometry2D.PrimitiveShape
{
}

namespace CI.Geometry2D.PrimitiveShape.Collections
{
}

namespace CI.Geometry2D.SetOfPolylines
{
}

namespace CI.Geometry2D.SetOfPolylines.Collections
{
}

namespace CI.Geometry2DUI.SceneObjectCreators
{
}

namespace CI.Geometry2DUI.SceneObjects
{
}

namespace GALVENO.Geometry2DBasicTypes
{
}

namespace GALVENO.Geometry2DBasicTypes.Data
{
}
