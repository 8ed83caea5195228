// Namespaces that the frame modeler's data provider imports (using lines) but from which no type is
// written. Declaring them lets a file that uses no type from them compile as it is written; a type
// that a file does use from them shows in gaps.py under its own name.
namespace CI.LibrariesPresentation
{
}

namespace Idea.Math
{
}

namespace SyneLin.ConcreteBuilder
{
}

namespace SyneLin.MprlService
{
}
