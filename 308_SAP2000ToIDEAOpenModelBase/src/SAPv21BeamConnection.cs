namespace SAP2000ToIDEAOpenModelBase
{
    /// <summary>
    /// The SAP2000 v21 beam connection link, which the link creates before it opens its project
    /// manager. It keeps nothing: the project manager's view model and the importer do the work.
    /// </summary>
    public class SAPv21BeamConnection
    {
    }
}
