// Namespaces that 129's tendon service files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace PlugIn.TendonService.Design.DataModel
{
}

namespace PlugIn.TendonService.Lib
{
}

namespace PlugIn.TendonService.Main.Service
{
}

namespace CI.Core
{
}

namespace CI.Core.TopologyValidation
{
}

namespace CI.StructuralElements.Geometry
{
}
