namespace SyneLin.ProjectStorage.Service
{
    /// <summary>Helpers over a stored project's record.</summary>
    public static class ProjectSimpleHelpers
    {
        /// <summary>The type name of the project's model, which names its data file (".ws" + name).</summary>
        public static string GetProjTypeName(ProjectSimple project)
        {
            return project.ModelTypeName;
        }
    }
}
