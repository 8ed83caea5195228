namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// BarResultsBase Class. Include basic containers for results by bars.
    /// </summary>
    public class BarResultsBase
    {
        /// <summary>
        /// BarResultsBase Constructor
        /// </summary>
        public BarResultsBase() { }
    }
}
