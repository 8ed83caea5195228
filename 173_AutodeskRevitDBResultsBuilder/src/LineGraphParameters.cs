using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// A parameter class to request LineGraph results. It is used when the request base units is specified.
    /// </summary>
    public class LineGraphParameters
    {
        UnitsSystem unitsSystem;
        /// <summary>
        /// Creates a default LineGraphParameters. The UnitsSystem will be set to Unknown.
        /// </summary>
        public LineGraphParameters()
        {
            // Unknown is the default whenever no units system is given.
            this.unitsSystem = UnitsSystem.Unknown;
        }
        /// <summary>
        /// Creates a LineGraphParameters with the desired unit system.
        /// </summary>
        /// <param name="unitsSystem">The base UnitsSystem for the results.</param>
        public LineGraphParameters(UnitsSystem unitsSystem)
        {
            this.unitsSystem = unitsSystem;
        }
        /// <summary>
        /// The base UnitsSystem for the results.
        /// </summary>
        public UnitsSystem UnitsSystem
        {
            get { return unitsSystem; }
            set { unitsSystem = value; }
        }
    }
    /// <summary>
    /// A parameter to provide a way to get a LineGraph corresponding to different coordinate systems. 
    /// Default coordinate is Relative.
    /// </summary>
    public class LineGraphByCoordinatesParameters : LineGraphParameters
    {
        List<double> relativeCoordinates;
        /// <summary>
        /// Creates a LineGraphByCoordinatesParameters. This method will generate this LineGraph based on the input relativeCoordinates (value from 0.0 to 1.0).
        /// </summary>
        /// <param name="relativeCoordinates">The relative coordinates.</param>
        public LineGraphByCoordinatesParameters(IEnumerable<double> relativeCoordinates)
            : this(relativeCoordinates, UnitsSystem.Unknown)
        {
        }
        /// <summary>
        /// Creates a LineGraphByCoordinatesParameters. This method will generate this LineGraph based on the input relativeCoordinates (value from 0.0 to 1.0). 
        /// </summary>
        /// <param name="relativeCoordinates">The relative coordinates.</param>
        /// <param name="unitSystem">The base UnitsSystem for the results.</param>
        public LineGraphByCoordinatesParameters(IEnumerable<double> relativeCoordinates, UnitsSystem unitSystem)
            : base(unitSystem)
        {
            // The coordinates are copied as given. The 0.0 to 1.0 range is not checked here, and
            // order and duplicates are kept. A null sequence throws.
            this.relativeCoordinates = new List<double>(relativeCoordinates);
        }
        /// <summary>
        /// The relative coordinate.
        /// </summary>
        public ReadOnlyCollection<double> RelativeCoordinates
        {
            get
            {
                // Each read returns a new read-only view over the private copy.
                return new ReadOnlyCollection<double>(relativeCoordinates);
            }
        }
    }
    /// <summary>
    /// A parameter to request a particular division (default division method). Internally will use the relative coordinates method.
    /// </summary>
    public class LineGraphByDivisionParameters : LineGraphParameters
    {
        int numberOfDivisionPoints;
        /// <summary>
        /// Creates a LineGraphByDivisionParameters, that allows the user to request to give a particular number of points. Internally will use the relative coordinates method.
        /// </summary>
        /// <param name="numberOfDivisionPoints">The provider should return a LineGraph with number of graph points equal. </param>
        public LineGraphByDivisionParameters(int numberOfDivisionPoints)
            : this(numberOfDivisionPoints, UnitsSystem.Unknown)
        {
        }
        /// <summary>
        /// Creates a LineGraphByDivisionParameters, that allows the user to request to give a particular number of points. Internally will use the relative coordinates method. 
        /// </summary>
        /// <param name="numberOfDivisionPoints">The provider should return a LineGraph with number of graph points equal. The default is -1, provider will calculate it.</param>
        /// <param name="unitSystem">The base UnitsSystem for the results.</param>
        public LineGraphByDivisionParameters(int numberOfDivisionPoints, UnitsSystem unitSystem)
            : base(unitSystem)
        {
            // The count is stored as given. Zero and negative values are not rejected here.
            this.numberOfDivisionPoints = numberOfDivisionPoints;
        }
        /// <summary>
        /// The number of division points.
        /// </summary>
        public int NumberOfDivisionPoints
        {
            get
            {
                return numberOfDivisionPoints;
            }
        }
    }
}
