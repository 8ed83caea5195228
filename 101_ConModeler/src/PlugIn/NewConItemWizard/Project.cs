namespace ConModeler.PlugIn.NewConItemWizard
{
    public class Project : Thumbnail
    {
        public Project()
            : base()
        { }

        public string ProjectItemID { get; set; }
        public string ProjectFileName { get; set; }
        public string AnalysisType { get; set; }

        public string ProjectName
        {
            // Item ID and group are joined with no separator.
            get { return ProjectItemID + Group; }
        }
    }
}
