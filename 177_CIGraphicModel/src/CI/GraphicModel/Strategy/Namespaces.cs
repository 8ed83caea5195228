// Namespaces of the graphic model's strategy family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace CI.GraphicModel.Strategy.IsolineStrategy
{
}

namespace CI.GraphicModel.Strategy.OrientationAndSizeStrategy
{
}

namespace CI.GraphicModel.Strategy.Strategies2D
{
}

namespace CI.GraphicModel.Strategy.TextureStrategy
{
}
