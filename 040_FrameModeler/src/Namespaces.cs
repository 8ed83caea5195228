// Namespaces of the frame modeler that its files import (using lines) but from which no type is
// written. Declaring them lets a file that uses no type from them compile as it is written; a type
// that a file does use from them shows in gaps.py under its own name.
namespace FrameModeler.GlobalSolution.DataModel
{
}

namespace FrameModeler.GlobalSolution.Icons
{
}

namespace FrameModeler.ResultDevice
{
}

namespace FrameModeler.DataModel.Holders
{
}

namespace FrameModeler.BLibrary
{
}
