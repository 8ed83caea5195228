using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class represents the response of a surface.
    /// </summary>
    /// <remarks>
    /// In case of envelope results this represents minimum value for the requested result nature.
    /// </remarks>
    public class SurfaceGraph : BaseGraph
    {
        #region private class member vars
        /// <summary>
        /// These initial values are defaults only; the single constructor overwrites every field.
        /// </summary>
        private SurfaceResultType type = SurfaceResultType.Unknown;
        private List<XYZ> points = new List<XYZ>();
        private List<double> values = new List<double>();
        private Transform localCoordinateSystem = Transform.Identity;
        private DisplayUnitType domainDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        private DisplayUnitType valueDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        #endregion

        #region Constructors
        internal SurfaceGraph(IEnumerable<XYZ> points, IEnumerable<double> values, ElementId elementId, ElementId loadId, SurfaceResultType type, Transform localCoordinateSystem, DisplayUnitType domainDisplayUnitType, DisplayUnitType valueDisplayUnitType)
            : base(elementId, loadId)
        {
            this.type = type;
            this.points = new List<XYZ>(points);
            this.values = new List<double>(values);
            // The transform is copied, so later changes to the caller's Transform do not alter
            // this graph.
            this.localCoordinateSystem = new Transform(localCoordinateSystem);
            this.domainDisplayUnitType = domainDisplayUnitType;
            this.valueDisplayUnitType = valueDisplayUnitType;
        }
        #endregion

        #region Public/internal props & methods

        /// <summary>
        /// Scales every value by factor; points, coordinate system and units carry over, and the
        /// new graph takes the combination id in place of the load id.
        /// </summary>
        internal SurfaceGraph Multiply(double factor, ElementId loadCombinationId)
        {
            List<double> resultValues = new List<double>(values.Count);
            foreach (double v in values)
            {
                resultValues.Add(v * factor);
            }
            return new SurfaceGraph(points, resultValues, this.ElementId, loadCombinationId, type, localCoordinateSystem, domainDisplayUnitType, valueDisplayUnitType);
        }

        /// <summary>
        /// Adds factor times the other graph's values index by index; its points are ignored, and
        /// the result keeps this graph's LoadId. If the counts differ, the result is an unchanged
        /// copy of this graph.
        /// </summary>
        internal SurfaceGraph AddMultiplied(double factor, SurfaceGraph surfaceGraph)
        {
            List<double> resultValues = new List<double>(values.Count);

            int count = values.Count;
            // Values builds a read-only wrapper, so indexing it reads the other graph's list
            // directly.
            IList<double> values2 = surfaceGraph.Values;
            if (count == values2.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    double v1 = values[i];
                    resultValues.Add(v1 + values2[i] * factor);
                }
                return new SurfaceGraph(points, resultValues, this.ElementId, LoadId, type, localCoordinateSystem, domainDisplayUnitType, valueDisplayUnitType);
            }
            else
            {
                // length of graphs are different. Do not perform linear combination...
                return new SurfaceGraph(points, values, this.ElementId, LoadId, type, localCoordinateSystem, domainDisplayUnitType, valueDisplayUnitType);
            }
        }
        #endregion

        #region Public accessors
        /// <summary>
        /// The collection of points 3D points on surface defining of the graph.
        /// </summary>
        public ReadOnlyCollection<XYZ> Points
        {
            get { return new ReadOnlyCollection<XYZ>(points); }
        }

        /// <summary>
        /// The collection of values for result nature in requested points.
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
        /// Gets the unit direction vector of the beam of a surface, the BasisX vector of LocalCoordinateSystem.
        /// </summary>
        [Obsolete("Use LocalCoordinateSystem.BasisX")]
        public XYZ DirectionX
        {
            // Obsolete alias that returns the same vector as LocalCoordinateSystem.BasisX.
            get { return localCoordinateSystem.BasisX; }
        }

        /// <summary>
        /// Gets the local coordinate system of a surface.
        /// </summary>
        public Transform LocalCoordinateSystem
        {
            // Returns the stored Transform itself, not a copy.
            get { return localCoordinateSystem; }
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
        #endregion
    }
}
