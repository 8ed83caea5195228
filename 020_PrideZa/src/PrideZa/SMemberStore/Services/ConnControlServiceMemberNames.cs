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
}
