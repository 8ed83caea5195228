// Namespaces of the 2D geometry family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.Geometry2D.Geom2DDebug
{
}

namespace CI.Geometry2D.PrimitiveShape.Collections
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

namespace GALVENO.Geometry2DBasicTypes.Data
{
}

namespace CI.Geometry2D.Shapes.Extensions
{
}

namespace CI.Geometry2D.Algorithms
{
}

namespace CI.Geometry2D.BuildingBlocks
{
}

namespace CI.Geometry2D.Combinatorics
{
}

namespace CI.Geometry2D.Contact
{
}

namespace CI.Geometry2D.Coverage
{
}

namespace CI.Geometry2D.Experimental
{
}

namespace CI.Geometry2D.ForLibrary
{
}

namespace CI.Geometry2D.ForProject
{
}

namespace CI.Geometry2D.GeometryEditor
{
}

namespace CI.Geometry2D.Injection
{
}

namespace CI.Geometry2D.Polygons
{
}

namespace CI.Geometry2D.Providers
{
}

namespace CI.Geometry2D.Toolkit
{
}

namespace CI.Geometry2D.Utils
{
}

namespace CI.Geometry2DInterop
{
}

namespace CI.Geometry2D.Area
{
}

namespace CI.Geometry2D.Extensions
{
}

namespace CI.Geometry2D.Factory
{
}

namespace CI.Geometry2D.Fastener
{
}

namespace CI.Geometry2D.General
{
}

namespace CI.Geometry2D.Geometry
{
}

namespace CI.Geometry2D.Helpers
{
}

namespace CI.Geometry2D.IIdea.Geometry2D
{
}

namespace CI.Geometry2D.Libraries.Presentation2D
{
}

namespace CI.Geometry2D.Load
{
}

namespace CI.Geometry2D.Primitives
{
}

namespace CI.Geometry2DCommon.Math
{
}

namespace CI.Geometry2DTypes
{
}

namespace CI.GeometryDrw2D
{
}

namespace CI.GeometryPresenter
{
}

namespace CI.Geometry2D.GeometricObjects2D
{
}

namespace CI.Geometry2D.GraphicPrimitives
{
}
