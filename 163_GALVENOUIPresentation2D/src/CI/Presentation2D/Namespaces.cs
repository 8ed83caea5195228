// Namespaces of the 2D presentation family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace CI.Presentation2D.Animations
{
}

namespace CI.Presentation2D.Base
{
}

namespace CI.Presentation2D.Clipper.Wrapper
{
}

namespace CI.Presentation2D.Concrete
{
}

namespace CI.Presentation2D.Construction
{
}

namespace CI.Presentation2D.CrossSection.Concrete.ReinforcedConcrete
{
}

namespace CI.Presentation2D.CrossSectionPresentation
{
}

namespace CI.Presentation2D.Data
{
}

namespace CI.Presentation2D.Decorations
{
}

namespace CI.Presentation2D.Draw
{
}

namespace CI.Presentation2D.DrawingItems.DrawFromData
{
}

namespace CI.Presentation2D.Extensions
{
}

namespace CI.Presentation2D.GraphWindow
{
}

namespace CI.Presentation2D.Grid2D.Elements
{
}

namespace CI.Presentation2D.Grids
{
}

namespace CI.Presentation2D.Helper
{
}

namespace CI.Presentation2D.Holders
{
}

namespace CI.Presentation2D.InteractionTools
{
}

namespace CI.Presentation2D.Mesh.Misc
{
}

namespace CI.Presentation2D.Presenters
{
}

namespace CI.Presentation2D.Primitives
{
}

namespace CI.Presentation2D.Result.Curves
{
}

namespace CI.Presentation2D.ResultPresenter2D
{
}

namespace CI.Presentation2D.SceneElements
{
}

namespace CI.Presentation2D.SelectStrategies
{
}

namespace CI.Presentation2D.Strategies.Scene.TwoDimensional.SceneView
{
}

namespace CI.Presentation2D.Widgets.ViewOptions.Diagrams
{
}
