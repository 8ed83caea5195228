using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
#nullable enable
using System.Collections.Generic;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using SyneLin.Common;
using SyneLin.ConnectionService;
using SyneLin.Connections;
using GALVENO.StructModel.Structure;


namespace PrideZa.SMember.Services.Scene3D;

/// <summary>
/// Defines the <see cref="FakeRepository" />
/// </summary>
public class FakeRepository : IConnectionDataRepository
{
    /// <summary>
    /// Defines the _connectionData
    /// </summary>
    private readonly SyneLin.Connections.Model.IConnectionModel _connectionData;

    /// <summary>
    /// The operations object wraps the same connection model passed to the constructor, so both
    /// hand out one instance.
    /// </summary>
    private IConnectionOperations? _connectionOperations;

    private AnalysisModel.IAnalysisModel? _analysisModel;

    private IResultsData? _resultsData;

    private ISolverResultManager? _resultManagerFEM;

    private IList<IMember2D>? _structMembers2D;

    private int _id;

    /// <summary>
    /// The given model is kept as is and returned by every CreateConnectionModel call.
    /// </summary>
    public FakeRepository(IConnectionModel conModel)
    {
        this._connectionData = conModel;
        _connectionOperations = new FakeConnectionOperations(conModel);
    }

    public int Id
    {
        get => _id;
        set => _id = value;
    }

    public IConnectionOperations? ConnectionOperations
    {
        get => _connectionOperations;
        set => _connectionOperations = value;
    }

    /// <summary>
    /// Gets the DataWs
    /// </summary>
    public ConnectionDataContract DataWs => null;

    /// <summary>
    /// Gets or sets the AnalysisModel
    /// </summary>
    public AnalysisModel.IAnalysisModel AnalysisModel
    {
        // These getters return the nullable fields unchanged, so they give null until a value is
        // set.
        get => _analysisModel;
        set => _analysisModel = value;
    }

    /// <summary>
    /// Gets or sets the ResultsData
    /// </summary>
    public IResultsData ResultsData
    {
        get => _resultsData;
        set => _resultsData = value;
    }

    public ISolverResultManager ResultManagerFEM
    {
        get => _resultManagerFEM;
        set => _resultManagerFEM = value;
    }

    /// <summary>
    /// Gets or sets the StructMembers2D
    /// </summary>
    public IList<IMember2D> StructMembers2D
    {
        get => _structMembers2D;
        set => _structMembers2D = value;
    }

    /// <summary>
    /// The CreateConnectionModel
    /// </summary>
    /// <param name="operationsfilter">The operationsfilter<see cref="List{int}"/></param>
    /// <param name="drawSetup">The drawSetup<see cref="ConnectionDrawingSetup"/></param>
    /// <returns>The <see cref="SyneLin.Connections.Model.IConnectionModel"/></returns>
    public SyneLin.Connections.Model.IConnectionModel CreateConnectionModel(List<int> operationsfilter, ConnectionDrawingSetup drawSetup)
    {
        // The operations filter and drawing setup are ignored; the same stored model is returned
        // for any input.
        return _connectionData;
    }

    public CheckResultsData GetCheckResultsData(CheckSetupData setup)
    {
        // Check results are never produced here; callers get null and must handle it.
        return null;
    }

    public CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup)
    {
        return null;
    }

    public ConnectionCalcCase GetLoadCase(int lcid)
    {
        // No load case exists in this repository, so every id gives null.
        return null;
    }

    /// <summary>
    /// Loading results and setting calc case data do nothing, so results shown with this repository
    /// stay empty.
    /// </summary>
    public void LoadResults(ConnectionDrawingSetup drawSetup, CheckSetupData setup)
    {
    }

    public void SetCalcCaseData(ConnectionDrawingSetup drawSetup)
    {
    }

    /// <summary>
    /// The Write
    /// </summary>
    /// <param name="idContract">The idContract<see cref="string"/></param>
    /// <param name="type">The type<see cref="WsDataRecorder_WriteType"/></param>
    /// <param name="data">The data<see cref="List{WsDataRecord}"/></param>
    public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
    {
    }
}
