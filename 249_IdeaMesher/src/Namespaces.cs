// The mesher of the analysis model's surfaces (IdeaMesher): the builders import it (using lines). Its classes
// (the free load locator AnalysisFreeLoad, the refinement points) are not written yet; declaring the namespace
// lets the files that only import it compile.
namespace IdeaMesher
{
}
