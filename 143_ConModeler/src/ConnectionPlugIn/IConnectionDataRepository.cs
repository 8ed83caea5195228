/*
 * Declares reads of connection data for drawing and checks: a model built from a filter of
 * operation ids and a drawing setup, load cases by id, the analysis model with its results, and
 * check results, either computed or saved. It also writes records under a contract id.
 */
using System.Collections.Generic;
using AnalysisModel;
using GALVENO.Results.Presenter;
using SyneLin.Common;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;
using SyneLin.LibCss;
using GALVENO.Results;


namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionDataRepository
    {
        IConnectionOperations ConnectionOperations { get; }

        IConnectionModel CreateConnectionModel(List<int> operationsfilter, ConnectionDrawingSetup drawSetup);

        ConnectionCalcCase GetLoadCase(int lcid);

        ConnectionDataContract DataWs { get; }

        IAnalysisModel AnalysisModel { get; }
        IResultsData ResultsData { get; }

        void SetCalcCaseData(ConnectionDrawingSetup drawSetup);
        ISolverResultManager ResultManagerFEM { get; }

        void LoadResults(ConnectionDrawingSetup drawSetup, CheckSetupData setup);
        CheckResultsData GetCheckResultsData(CheckSetupData setup);
        /// <summary>
        /// Takes the same input as GetCheckResultsData but has a separate name for the saved
        /// results.
        /// </summary>
        CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup);

        void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data);
    }
}
