using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// To work by nodes bar results, need to make new object
    /// </summary>
    public class BarResultsInNodes : BarResultsBase
    {
        internal List<BarNodeResults> resultPoints;

        /// <summary>
        /// Constructor of class to create results in nodes of bar. 
        /// </summary>
        /// <param name="resultPoints">This container contains bar nodes coordinates in global coordinate system.
        /// Number of nodes and their coordinates is the same for all strength cases (different strength cases
        /// should have the same calculation points and their coordinates).</param>
        public BarResultsInNodes(IEnumerable<BarNodeResults> resultPoints)
        {
            // Copies the sequence, so later changes to the caller's collection do not affect this
            // object. A null argument throws ArgumentNullException.
            this.resultPoints = new List<BarNodeResults>(resultPoints);
        }
    }
}
