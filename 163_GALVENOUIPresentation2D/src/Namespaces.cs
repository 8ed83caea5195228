// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Expression
{
}

namespace CI.SceneDrw2D.Hatch
{
}

namespace CI.Variables
{
}

namespace GALVENO.ExtendedCore
{
}

namespace GALVENO.External.STL
{
}

namespace GALVENO.Services.Present.Presentation2D
{
}

namespace GALVENO.Services.PresentationInterfaceServices
{
}

namespace GALVENO.StructModel.Entities.Measurements
{
}

namespace GALVENO.StructModel.Entities.Products
{
}

namespace GALVENO.StructModel.Entities.SectionMeasures
{
}

namespace GALVENO.StructModel.Section.Presentation
{
}

namespace GALVENO.StructModel.Utils.Presentation
{
}

namespace GALVENO.UI.Presentation2D.CrossSection.Helpers
{
}

namespace GALVENO.UI.Presentation2D.Css
{
}

namespace GraphicModel.Strategy.RegionStrategy
{
}

namespace PrideZa.CrossSectionPresenterServices
{
}

namespace PrideZa.MathHelpers
{
}

namespace PrideZa.SceneBuilder
{
}

namespace PrideZa.SceneBuilder.CrossSectionBrushes
{
}


namespace DrawingTools
{
}

namespace GraphicModel.Strategy.RegionStrategy
{
}
