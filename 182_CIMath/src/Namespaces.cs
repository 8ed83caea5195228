// Namespaces of the maths family that the parts import (using lines) but from which they use no
// type. Declaring them lets those files compile as they are written.
namespace CI.Math.Geometry
{
}

namespace CI.Math.Materials.Concrete.Ec2
{
}

namespace CI.Math.Matrix
{
}

namespace CI.MathTools
{
}

namespace CI.Math.FMath
{
}

namespace CI.Math.Interpolation
{
}

namespace CI.Math.Interpolators
{
}

namespace CI.Math.Linear
{
}

namespace CI.Math.LinearAlgebra
{
}

namespace CI.Math.MathExpressionNamespace
{
}

namespace CI.Math.MathFunc
{
}

namespace CI.Math.Numeric
{
}

namespace CI.Math.Numerics
{
}

namespace CI.Math.RCS
{
}

namespace CI.MathConstants
{
}

namespace CI.MathGeom3D
{
}

namespace CI.MathLib
{
}

namespace CI.MathTypes
{
}

namespace CI.SimpleMath
{
}

namespace CI.Math.Geom2d.Polygon
{
}

namespace CI.Math.Polygon2D
{
}

namespace CI.Math.Units
{
}

namespace CI.Math.Vector
{
}

namespace CI.Math._2D.Vector
{
}

namespace CI.MathSolver
{
}

namespace CI.MathSupport
{
}
