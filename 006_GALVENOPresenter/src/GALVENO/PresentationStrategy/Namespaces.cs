// Namespaces of the presentation strategy family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace GALVENO.PresentationStrategy.GraphicModel.IDAItems.Grids
{
}

namespace GALVENO.PresentationStrategy.GraphicModel.IDAItems.Polygons
{
}
