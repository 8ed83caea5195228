/*
 * Declares the finite element side of one connection item, which must be disposed. It holds
 * calculation cases keyed by int, paths keyed by int and four separate analysis models (base,
 * stability, total and stiffness), along with their result manager and data. Readiness checks work
 * per load case id or for all cases, with separate ones for buckling. Results are deleted per
 * kind, down to a single capacity direction.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using AnalysisModel;
using GALVENO.StructModel.Structure;
using CI.Common.Settings;
using CI.LibraryTypes;
using CI.MathLib;
using static ConModeler.ConnectionPlugIn.ConnectionEditorAnalysis;
using GALVENO.Results.Presenter;
using GALVENO.Results;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConItemFEM : IDisposable
    {
        /// <summary>
        /// CalcCases gives a concrete Dictionary, while GetCalcCases returns an IDictionary chosen
        /// by a check setup.
        /// </summary>
        Dictionary<int, ConnectionCalcCase> CalcCases { get; }
        IDictionary<int, string> NasPaths { get; set; }
        IAnalysisModel AnalysisModel { get; set; }
        IAnalysisModel AnalysisModelStability { get; set; }
        IAnalysisModel AnalysisModelTotal { get; set; }
        IAnalysisModel AnalysisModelStiffness { get; set; }
        ISolverResultManager ResultManagerFEM { get; }
        IResultsData ResultsData { get; }
        IList<IMember2D> StructMembers2D { get; set; }

        void Initialize();

        List<InternalForcesData> CalcResistances();

        void FullRegenerateCalcCases();

        double GetCapacityDesignPropertyMy();

        IConnectedBeam GetAnalysedMember();

        void DeleteResults();

        void DeleteResultsBuckling();

        void DeleteResultsTotal();

        /// <summary>
        /// Deletes results only for one capacity analysis direction (My, Mz, FN, Total)
        /// </summary>
        void DeleteResultsCapacity(CapacityLimit capacityLimit);

        bool IsStiffnessEvaluation();

        bool IsTotalCapacityEvaluation();

        bool IsMaxCapacityEvaluation();

        bool AnalysisResultsReady(int actualIdLoadCase);

        /// <summary>
        /// Answers per load case id, like AnalysisResultsReady, so both use the same case keys.
        /// </summary>
        bool AnalysisResultsSingularity(int actualIdLoadCase);

        bool AnalysisResultsReadyAll();

        bool BucklingAnalysisResultsReadyAll();

        bool BucklingAnalysisResultsReady(int actualIdLoadCase);

        /// <summary>
        /// Sets calcase names in <see cref="ResultsData"/>;
        /// </summary>
        void SetCalcCaseData(int actualIdLoadCase);

        IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup);

        ConnectionCalcCase GetLoadCase(int lcid);

        string GetLcname(int lcid);

        void FullRegenerateResults();
    }
}
