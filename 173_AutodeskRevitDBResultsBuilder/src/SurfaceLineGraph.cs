using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class represents computed result for a surface in the form of a graph (series of values for each point).
    /// </summary>
    public class SurfaceLineGraph : BaseGraph
    {
        #region Private class member variables
        /// <summary>
        /// Parallel lists: values[i] is the result at points[i]; the constructor keeps both counts
        /// exactly as given.
        /// </summary>
        private List<XYZ> points;
        private List<double> values;
        private SurfaceResultType type = SurfaceResultType.Unknown;
        private DisplayUnitType domainDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        private DisplayUnitType valueDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        #endregion

        #region Constructors
        internal SurfaceLineGraph(IEnumerable<XYZ> points, IEnumerable<double> values, ElementId elementId, ElementId loadId, SurfaceResultType type, DisplayUnitType domainDisplayUnitType, DisplayUnitType valueDisplayUnitType)
            : base(elementId, loadId)
        {
            this.type = type;
            // Copying into new lists means later changes to the caller's sequences do not reach
            // this graph.
            this.points = new List<XYZ>(points);
            this.values = new List<double>(values);
            this.domainDisplayUnitType = domainDisplayUnitType;
            this.valueDisplayUnitType = valueDisplayUnitType;
        }
        #endregion
        
        /// <summary>
        /// The collection of points on surface defining of the graph.
        /// </summary>
        public ReadOnlyCollection<XYZ> Points
        {
            // Each call wraps the live internal list in a new read-only view, so callers cannot
            // add or remove points but see the stored items, not a snapshot.
            get { return new ReadOnlyCollection<XYZ>(points); }
        }

        /// <summary>
        /// The collection of values in requested points.
        /// </summary>
        public ReadOnlyCollection<double> Values
        {
            get { return new ReadOnlyCollection<double>(values); }
        }

        /// <summary>
        /// The requested result type.
        /// </summary>
        public SurfaceResultType ResultType
        {
            get { return type; }
        }

        /// <summary>
        /// The DisplayUnitType of Point coordinates.
        /// </summary>
        public DisplayUnitType DomainDisplayUnitType
        {
            get { return domainDisplayUnitType; }
        }

        /// <summary>
        /// The DisplayUnitType of Value.
        /// </summary>
        public DisplayUnitType ValueDisplayUnitType
        {
            get { return valueDisplayUnitType; }
        }
    }
}
