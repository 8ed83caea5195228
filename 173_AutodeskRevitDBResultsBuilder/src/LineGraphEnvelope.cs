using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Envelope of line graphs. Top keeps the largest V per point and bottom keeps the smallest,
    /// across all added components.
    /// </summary>
    public class LineGraphEnvelope : BaseGraph
    {
        List<UV> topPoints;
        List<UV> bottomPoints;

        LinearResultType type = LinearResultType.Unknown;

        DisplayUnitType domainDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        DisplayUnitType valueDisplayUnitType = DisplayUnitType.DUT_UNDEFINED; 

        /// <summary>
        /// Both sides start as copies of the first graph's points, so that graph is both top and
        /// bottom until others are added. The unit types are taken from it and never change.
        /// </summary>
        internal LineGraphEnvelope(LineGraph lineGraph)
            : base(lineGraph.ElementId, lineGraph.LoadId)
        {
            this.type = lineGraph.ResultType;
            this.topPoints = new List<UV>(lineGraph.Points);
            this.bottomPoints = new List<UV>(lineGraph.Points);
            this.domainDisplayUnitType = lineGraph.DomainDisplayUnitType;
            this.valueDisplayUnitType = lineGraph.ValueDisplayUnitType;
        }

        /// <summary>
        /// Points are matched by index, not by U. The envelope keeps its own U and takes only V
        /// from the component. Example: if top index 2 is (0.5, 3) and the component has V 5 there,
        /// it becomes (0.5, 5). A list of a different length is ignored for that side.
        /// </summary>
        internal void AddComponent(IList<UV> points)
        {
            int count = points.Count;
            // Top points.
            if (count == topPoints.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    if (points[i].V > topPoints[i].V)
                    {
                        // UV has read-only coordinates, so a new point replaces the old one.
                        topPoints[i] = new UV(topPoints[i].U, points[i].V);
                    }
                }
            }
            // Bottom points.
            if (count == bottomPoints.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    if (points[i].V < bottomPoints[i].V)
                    {
                        bottomPoints[i] = new UV(bottomPoints[i].U, points[i].V);
                    }
                }
            }
        }

        /// <summary>
        /// The top max graph points.
        /// </summary>
        public ReadOnlyCollection<UV> TopPoints
        {
            get
            {
                return new ReadOnlyCollection<UV>(topPoints);
            }
        }
        /// <summary>
        /// The bottom min graph points.
        /// </summary>
        public ReadOnlyCollection<UV> BottomPoints
        {
            get
            {
                return new ReadOnlyCollection<UV>(bottomPoints);
            }
        }
        /// <summary>
        /// The type of the result.
        /// </summary>
        public LinearResultType ResultType
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Value of the top points for the given u.
        /// </summary>
        /// <param name="u">In case Length Units = U then u is relative otherwise include units.</param>
        /// <returns>Value in application Units.</returns>
        public double GetTopValue(double u)
        {
            return LineGraph.GetValue(topPoints, u);
        }
        /// <summary>
        /// Value of the bottom points for the given u.
        /// </summary>
        /// <param name="u">In case Length Units = U then u is relative otherwise include units.</param>
        /// <returns>Value in application Units.</returns>
        public double GetBottomValue(double u)
        {
            return LineGraph.GetValue(bottomPoints, u);
        }

        /// <summary>
        /// It retunrns the maximum value of all points.
        /// </summary>
        /// <returns>The maximum value is application units.</returns>
        public double GetTopMaxValue()
        {
            return LineGraph.GetMaxValue(topPoints);
        }
        /// <summary>
        /// It retunrns the minimum value of all points.
        /// </summary>
        /// <returns>The minimum value is application units.</returns>
        public double GetBottomMinValue()
        {
            return LineGraph.GetMinValue(bottomPoints);
        }
        /// <summary>
        /// The LineGraph domain Unit type coordinates are format unit type formatted.
        /// </summary>
        public DisplayUnitType DomainDisplayUnitType
        {
            get { return domainDisplayUnitType; }
        }
        /// <summary>
        /// The LineGraph value Unit type values are format unit type formatted.
        /// </summary>
        public DisplayUnitType ValueDisplayUnitType
        {
            get { return valueDisplayUnitType; }
        }

    }
}
