// Namespaces of the services' presentation types family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace CI.ServicesPresentTypes.Common
{
}

namespace CI.ServicesPresentTypes.Concrete.Ribbon3D
{
}

namespace CI.ServicesPresentTypes.DRD
{
}

namespace CI.ServicesPresentTypes.DRDesign.Results
{
}

namespace CI.ServicesPresentTypes.DataServices.Contracts
{
}

namespace CI.ServicesPresentTypes.Details
{
}

namespace CI.ServicesPresentTypes.Drawing
{
}

namespace CI.ServicesPresentTypes.GeomItemPresentation2D.Geom2D
{
}

namespace CI.ServicesPresentTypes.ReinfSectPresentation2D
{
}

namespace CI.ServicesPresentTypes.Reinforcement
{
}

namespace CI.ServicesPresentTypes.RunnableContent
{
}

namespace CI.ServicesPresentTypes.Tests.Controls
{
}
