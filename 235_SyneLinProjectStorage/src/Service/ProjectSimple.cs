namespace SyneLin.ProjectStorage.Service
{
    /// <summary>A stored project's record: the type of its model.</summary>
    public class ProjectSimple
    {
        /// <summary>The model's type name, as the project was saved with (SaveAs).</summary>
        public string ModelTypeName { get; set; }
    }
}
