// Namespaces of the Ws base that the parts import (using lines) but from which no type is written
// yet. Declaring them lets a file that uses no type from them compile as it is written; a type that
// a file does use from them shows in gaps.py under its own name.
namespace GALVENO.UI.Common.Config
{
}

namespace GALVENO.UI.Common.Converters
{
}

namespace CI.SceneDrw2D.Tools
{
}

namespace Common
{
}

namespace CI.MainAppResources
{
}

namespace SyneLin.Controls.ViewModel
{
}

namespace CI.DiagnosticsNamespace
{
}

namespace CI.GlobalizationNamespace
{
}

namespace GALVENO.UI.Common.Setups
{
}

namespace CI.LibraryProxy
{
}

namespace CI.SceneDrw2D.Pools
{
}
