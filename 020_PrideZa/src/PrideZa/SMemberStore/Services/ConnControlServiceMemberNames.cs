namespace PrideZa.SMemberStore.Services;

/// <summary>
/// The names the member app's callers use for members of the connection control service.
/// </summary>
public static class ConnControlServiceMemberNames
{
    /// <summary>
    /// Releases the connection the service has loaded: closes the connection app's processes and
    /// gives back how many were closed.
    /// </summary>
    public static int UnloadConnectionFromMemory(this IConnControlServiceMember service)
    {
        return service.Close();
    }

    /// <summary>
    /// Brings the connection app's item in line with a state that undo or redo gave back (020's
    /// SMemberReducers): the connection of the connection point of that id is made again.
    /// </summary>
    public static void UpdateModel(this IConnControlServiceMember service, PrideZa.SMemberStore.States.SMemberState state, int connectionId)
    {
        var connectionPoint = System.Linq.Enumerable.FirstOrDefault(state.InputModel?.SubStructure?.Geometry?.ConnectionPoints ?? new GALVENO.StructModel.Structure.IConnectionPoint[0], cp => cp.Id == connectionId);
        if (connectionPoint != null)
        {
            service.InitItem(state.Project, connectionPoint, true);
        }
    }

    /// <summary>
    /// Shows the connection app's current item again (020's SMemberReducers, after undo or redo).
    /// </summary>
    public static void UpdateSelection(this IConnControlServiceMember service)
    {
        service.RefreshCurrentItem();
    }
}
