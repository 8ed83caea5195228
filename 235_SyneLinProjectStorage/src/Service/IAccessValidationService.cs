namespace SyneLin.ProjectStorage.Service
{
    /// <summary>
    /// Checks a client's access to the project storage for the security token it opened the
    /// service with. The storage's host hands it in through <see cref="IProjectFromStorageFactory"/>.
    /// </summary>
    public interface IAccessValidationService
    {
    }
}
