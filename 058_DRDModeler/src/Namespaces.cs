// Namespaces that the DRD service's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.ControlLibrary
{
}

namespace CI.WpfApp.BasicUtilities
{
}

namespace SyneLin.WsBase.UI
{
}

namespace GALVENO.Services.PlugIn
{
}

namespace SyneLin.Common.Translation
{
}

namespace SyneLin.WsBase.Data
{
}
