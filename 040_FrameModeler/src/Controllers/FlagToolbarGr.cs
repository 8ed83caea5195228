/*
 * Toolbar group flags where each member is a distinct power of two, so groups combine with OR,
 * e.g. Results | Forces = 12.
 */
namespace FrameModeler.Controllers
{
    public enum FlagToolbarGr : int
    {
        Nothing = 0,
        Modeler = 1,
        AnalysisModel = 2,
        Results = 4,
        Forces = 8,
        Deformations = 16,
        Reactions = 32,
        Design = 64,
        Report = 128,
        Block2D = 256,
        CssDrawing = 512,
        Extreme = 1024,
        ResultsOutput = 2048,
        SolverDimensional = 4096,
    }
}
