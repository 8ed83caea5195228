using SyneLin.WsBasicTypes;
using PrideZa.AppAutomation;
using GALVENO.StructModel.Structure;
using SyneLin;

namespace PrideZa.SMemberStore.Services;

public interface IConnControlServiceMember : 
    ICheckModule<IConnectionPoint>
{

    /// <summary>
    /// Returns null when the state holds no updated design member connection.
    /// </summary>
    PrideZa.SMemberStore.States.Connection? FindUpdatedDesignMember(PrideZa.SMemberStore.States.SMemberState state);
    
    /// <summary>
    /// Applies the edited connections held in the state to the given substructure.
    /// </summary>
    void UpdateAllEditedConnInSubStructure(PrideZa.SMemberStore.States.SMemberState currentState, ISubStructure substructure);

    /// <summary>
    /// refreshInConApp controls whether the connection application is also refreshed after the
    /// write.
    /// </summary>
    void WriteEditedConToTemp(PrideZa.SMemberStore.States.SMemberState currentState, IConnectionPoint cp, bool refreshInConApp);

    /// <summary>
    /// Copies operations from one connection point to another within the same project.
    /// </summary>
    void CopyOperations(IIdeaProject project, IConnectionPoint from, IConnectionPoint to);

    /// <summary>
    /// Returns count of closed processes
    /// </summary>
    int Close();

    /// <summary>
    /// Releases the connection application; 020's CloseProjectAction calls it when an open project is closed.
    /// </summary>
    void Dispose();
}
