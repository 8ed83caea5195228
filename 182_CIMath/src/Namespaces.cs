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
