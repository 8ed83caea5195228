namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// The node results for a specific point and specific load case. 
    /// </summary>
    public class NodeResults : PointResults
    {
        // NodeResults is a class with all the necesary members for the result availability of certain point and certain loadCase.
        // All units are in internal/api units.

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public NodeResults()
        {
            
        }
    }
}
