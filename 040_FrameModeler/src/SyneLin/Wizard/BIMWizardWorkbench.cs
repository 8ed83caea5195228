namespace SyneLin.Wizard
{
    /// <summary>
    /// Where a BIM import wizard puts its result: the project file it writes.
    /// </summary>
    public class BIMWizardWorkbench
    {
        public string NewProjectFileName { get; set; }
    }
}
