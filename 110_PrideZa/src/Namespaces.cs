// Namespaces that 110's files import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written; a type that a file does use from them shows
// in gaps.py under its own name.
namespace ResultsReader
{
}

namespace PrideZa.ConnectionTools.ResultsDrawing
{
}

namespace GALVENO.Services.UIProjection.ResultsDrawing
{
}

namespace GALVENO.UI.Services.Concrete.Tools
{
}

namespace CI.StructuralAnalysis.ModelOutput
{
}
