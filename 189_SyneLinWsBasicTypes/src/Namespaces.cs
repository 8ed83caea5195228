// Namespaces of the web service basic types that the parts import (using lines) but from which
// no type is written yet. Declaring them lets a file that uses no type from them compile as it is
// written; a type that a file does use from them shows in gaps.py under its own name.
namespace SyneLin.WsBasicTypes.Common
{
}

namespace SyneLin.WsBasicTypes.DataMembers
{
}

namespace SyneLin.WsBasicTypes.File
{
}

namespace SyneLin.WsBasicTypes.Geometry
{
}

namespace SyneLin.WsBasicTypes.Load
{
}

namespace SyneLin.WsBasicTypes.Msg
{
}

namespace SyneLin.WsBasicTypes.TemplateOperations
{
}

namespace SyneLin.WsBasicTypes.Utilities
{
}
