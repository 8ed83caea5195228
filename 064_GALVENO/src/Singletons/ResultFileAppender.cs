using AnalysisModel;
using GALVENO.Results;
using GALVENO.StructModel;

namespace Singletons
{
    /// <summary>
    /// The result readers' call that opens a model's solver files (SolverK2Files.OnOpen), under the two
    /// names its callers use.
    /// </summary>
    internal static class ResultFileAppender
    {
        internal static void Invoke(SolverK2Files files, long typeCalc, SolverAnalysisType solverAnalysisType, string nameFileBezExt, IResultsSettings resultSettings, IStructuralModel structuralModel, IResultsLocation resultsLocation, bool write, SolverK2Files source)
        {
            files.OnOpen(typeCalc, solverAnalysisType, nameFileBezExt, resultSettings, structuralModel, resultsLocation, write, source);
        }

        internal static void Open(SolverK2Files files, long typeCalc, SolverAnalysisType solverAnalysisType, string nameFileBezExt, IResultsSettings resultSettings, IStructuralModel structuralModel, IResultsLocation resultsLocation, bool write, SolverK2Files source)
        {
            Invoke(files, typeCalc, solverAnalysisType, nameFileBezExt, resultSettings, structuralModel, resultsLocation, write, source);
        }
    }
}
