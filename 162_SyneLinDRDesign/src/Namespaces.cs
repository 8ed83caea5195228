// Namespaces that the DR design's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace GALVENO.StructModel.ComStructures.Area
{
}

namespace GALVENO.StructModel.ComStructures.Generic
{
}

namespace CI.MeshEngine2D
{
}

namespace SyneLin.DRDesign.Commands.Support
{
}

namespace SyneLin.DRDesign.Model
{
}
