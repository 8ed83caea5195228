/*
 * Declares the check stage of one connection item: readiness queries by load case id, filling and
 * reading check results keyed by load case, weld and beam pair tests, cost estimation and weld
 * force reading. ResultsFound and SetCheckResultAnalysis take the same filtered case dictionary.
 * GetCheckResultsData returns nothing and receives the object it works on, while
 * GetCheckResultsDataNonconformity and GetCheckResultsDataBuckling return one.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;
using PrideZa.FemSolverAbstraction.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.SupportingAreaCalculator;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConItemChecks
    {
        bool AnalysisResultsReady(int actualIdLoadCase);
        bool AnalysisResultsReadyAll();
        bool ResultsFound(IDictionary<int, ConnectionCalcCase> calcCasesFiltered);
        void SetCheckResultAnalysis(Dictionary<int, AnalysisCheckResData> analysis, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup);
        CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);
        void GetCheckResultsData(CheckSetupData setup, CheckResultsData checkData);
        bool AverageUncoiled(IConnectionSetup connectionSetup, IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs);
        bool IsColdFormed(IConnectedBeam edgeBeam);
        bool BeamUncoiled(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs);
        bool CanCollect(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs);
        CostEstimationResults GetCostEstimation();
        /// <summary>
        /// Weld forces come as two nested int keys over float arrays. ReadWeldForces builds the
        /// same shape from the analysis and connection models, and GetGlobalWeldForces takes that
        /// shape as input, so the output of either reader fits it directly.
        /// </summary>
        IDictionary<int, IDictionary<int, float[]>> GetWeldForces();
        IDictionary<int, IDictionary<int, float[]>> ReadWeldForces(AnalysisModel.IAnalysisModel analysisModel, SyneLin.Connections.Model.IConnectionModel connectionModel);
        double[] GetGlobalWeldForces(IDictionary<int, IDictionary<int, float[]>> weldForces);
        void EvaluateResults(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot);
        ISupportingAreaCalculator SupportingAreaCalculator();
        CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);
        IList<double> GetLoadFactors(AnalysisModel.IAnalysisModel analysisModel);
    }
}
