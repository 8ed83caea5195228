// Namespaces of the geometry family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace CI.Geometry.Calculus
{
}

namespace CI.Geometry.D2
{
}

namespace CI.Geometry.D3.Processing
{
}

namespace CI.Geometry.D3.Simple
{
}

namespace CI.Geometry.Drw2D.Drws
{
}

namespace CI.Geometry.Drw2D.Interactive
{
}

namespace CI.Geometry.Drw2D.Selection
{
}

namespace CI.Geometry.Drw2D.View
{
}

namespace CI.Geometry.Load
{
}

namespace CI.Geometry.Persistence
{
}

namespace CI.Geometry.Presentation
{
}

namespace CI.Geometry3D.Extensions
{
}

namespace CI.Geometry3D.Concrete
{
}

namespace CI.Geometry3D.CssGeometry
{
}

namespace CI.Geometry3D.Databag
{
}

namespace CI.Geometry3D.Exceptions
{
}

namespace CI.Geometry3D.ForLibrary
{
}

namespace CI.Geometry3D.ForProject
{
}

namespace CI.Geometry3D.Gts
{
}

namespace CI.Geometry3D.IAMath
{
}

namespace CI.Geometry3D.Ifc4
{
}

namespace CI.Geometry3D.Loads
{
}

namespace CI.Geometry3D.Repository
{
}

namespace CI.Geometry3D.Tessalation
{
}

namespace CI.Geometry3D.Vector3DService
{
}

namespace CI.Geometry3DToSceneDrw2DConverters
{
}

namespace CI.Geometry3D.BasicTypes.Const
{
}

namespace CI.Geometry3D.Load
{
}

namespace CI.Geometry3D.Primitives
{
}

namespace CI.Geometry3D.Vector
{
}
