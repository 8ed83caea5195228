// The 3D twin of GiCL2D that the parts import (using lines) but from which they use no type.
namespace CI.GiCL3D
{
}

namespace CI.GiCL
{
}

namespace CI.GiCLStruct2D
{
}
