// The analysis model's mesher (AnalysisModelMesher) and its surfaces and geometry: the builders import them
// (using lines). Declaring the namespaces lets the files that only import them compile.
namespace AnalysisModelMesher
{
}

namespace AnalysisModelMesher.Surfaces
{
}

namespace AnalysisModelMesher.Geometry
{
}
