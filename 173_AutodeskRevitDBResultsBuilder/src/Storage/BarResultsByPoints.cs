using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// To work by points bar results, need to make new object.
    /// </summary>
    public class BarResultsByPoints : BarResultsBase
    {
        internal List<BarPointResults> resultPoints;


        /// <summary>
        /// Constructor of class to create results in each calculation point of bar. 
        /// </summary>
        /// <param name="resultPoints">This container contains bar calculation points.
        /// Number of calculation points and their coordinates is the same for all
        /// bar strength cases (different strength cases should have the same calculation
        /// points and their coordinates).</param>
        public BarResultsByPoints(IEnumerable<BarPointResults> resultPoints)
        {
            // Copies the sequence, so later changes to the caller's collection do not affect this
            // object. A null argument throws ArgumentNullException.
            this.resultPoints = new List<BarPointResults>(resultPoints);
        }
    }
}
