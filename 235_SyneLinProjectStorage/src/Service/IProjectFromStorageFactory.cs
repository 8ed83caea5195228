namespace SyneLin.ProjectStorage.Service
{
    /// <summary>
    /// Opens projects kept in the project storage. The storage's host registers it in the
    /// program's container; a data provider uses the storage only when one is registered.
    /// </summary>
    public interface IProjectFromStorageFactory
    {
        /// <summary>The access check for a client's security token.</summary>
        IAccessValidationService CreateAccessValidationService(string token);

        /// <summary>Opens the stored project <paramref name="projectId"/> into the working folder <paramref name="projectDir"/>.</summary>
        IProjectFromStorage CreateFromExisting(string token, string projectId, string projectDir);
    }
}
