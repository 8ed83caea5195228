// Namespaces of the 2D block library service that 022 and 040 import (using lines) but from which
// no type is written. Declaring them lets a file that uses no type from them compile as it is
// written; a type that a file does use from them shows in gaps.py under its own name.
namespace SyneLin.WsLibBlock2DService.Lib
{
}

namespace SyneLin.WsLibBlock2DService.DxfSelector
{
}

namespace SyneLin.WsLibBlock2DService.Services
{
}

namespace SyneLin.WsLibBlock2DService.Block2D
{
}
