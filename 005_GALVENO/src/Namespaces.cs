// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.SceneDrw2D.PrimitiveShapes
{
}

namespace CI.SceneDrw2D.PrimitiveShapes.Collections
{
}

namespace CI.SceneDrw2D.Scenery.Collections
{
}

namespace CI.SceneDrw2D.Scenery.Shapes
{
}

