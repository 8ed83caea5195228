/*
 * Represents one part of a cross-section as an outer line plus a list of opening lines, and
 * forwards copying and interpolation to each line. The outline goes first and the openings follow
 * in list order. All of them draw on the same nextID counter and write into the same nodeMap, so
 * the ids a component's vertices receive depend on that order. Points gathers the distinct
 * vertices of all lines.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry3D;
using CI.DataModel;

namespace PrideZa.Structure.Results
{
    public class CrossSectionComponent3D
    {
        public CrossSectionComponent3D(ComponentLine3D outline)
        {
            Outline = outline;
            // Starts empty; copies and interpolations fill it after construction.
            Opennings = new List<ComponentLine3D>();
        }

        public ComponentLine3D Outline { get; }

        public IList<ComponentLine3D> Opennings { get; }

        public CrossSectionComponent3D Clone(ref int nextID, IDictionary<int, int> nodeMap)
        {
            // The outline is cloned before the openings, so its vertices take the first ids from
            // nextID.
            CrossSectionComponent3D clone = new CrossSectionComponent3D(Outline.Clone(ref nextID, nodeMap));
            for (int j = 0; j < this.Opennings.Count; j++)
            {
                clone.Opennings.Add(this.Opennings[j].Clone(ref nextID, nodeMap));
            }
            return clone;
        }

        public CrossSectionComponent3D Clone(IMatrix44 matrix, ref int nextID, IDictionary<int, int> nodeMap)
        {
            CrossSectionComponent3D clone = new CrossSectionComponent3D(Outline.Clone(matrix, ref nextID, nodeMap));
            for (int j = 0; j < this.Opennings.Count; j++)
            {
                clone.Opennings.Add(this.Opennings[j].Clone(matrix, ref nextID, nodeMap));
            }
            return clone;
        }

        public IList<CI.Geometry3D.IPoint3D> Points()
        {
            // Distinct drops the repeated closing point of a closed ring, which is the same object
            // as its first point. Distinctness is per line, so a point on two lines is listed
            // twice.
            IList<CI.Geometry3D.IPoint3D> points = new List<CI.Geometry3D.IPoint3D>(Outline.Line.Distinct());
            for (int j = 0; j < this.Opennings.Count; j++)
            {
                points.AddRange(Opennings[j].Line.Distinct());
            }
            return points;
        }

        /// <summary>
        /// At relPosition 0 or 1 one component is cloned whole. Otherwise outlines and openings
        /// pair by index, so the second component needs at least as many openings, and any extra
        /// openings it has are ignored.
        /// </summary>
        public static CrossSectionComponent3D Interpolate(CrossSectionComponent3D crossSectionComponent1, CrossSectionComponent3D crossSectionComponent2, double relPosition, ref int nextID, IDictionary<int, int> nodeMap)
        {
            if (GALVENO.Extension.IsZero(relPosition))
            {
                return crossSectionComponent1.Clone(ref nextID, nodeMap);
            }
            if (GALVENO.Extension.IsEqual(relPosition, 1))
            {
                return crossSectionComponent2.Clone(ref nextID, nodeMap);
            }
            CrossSectionComponent3D clone = new CrossSectionComponent3D(ComponentLine3D.Interpolate(crossSectionComponent1.Outline, crossSectionComponent2.Outline, relPosition, ref nextID, nodeMap));
            for (int j = 0; j < crossSectionComponent1.Opennings.Count; j++)
            {
                clone.Opennings.Add(ComponentLine3D.Interpolate(crossSectionComponent1.Opennings[j], crossSectionComponent2.Opennings[j], relPosition, ref nextID, nodeMap));
            }
            return clone;
        }

        /// <summary>
        /// Uses the same pairing as the other overload, with each resulting point passed through
        /// the matrix.
        /// </summary>
        public static CrossSectionComponent3D Interpolate(CrossSectionComponent3D crossSectionComponent1, CrossSectionComponent3D crossSectionComponent2, double relPosition, IMatrix44 matrix, ref int nextID, IDictionary<int, int> nodeMap)
        {
            if (GALVENO.Extension.IsZero(relPosition))
            {
                return crossSectionComponent1.Clone(matrix, ref nextID, nodeMap);
            }
            if (GALVENO.Extension.IsEqual(relPosition, 1))
            {
                return crossSectionComponent2.Clone(matrix, ref nextID, nodeMap);
            }
            CrossSectionComponent3D clone = new CrossSectionComponent3D(ComponentLine3D.Interpolate(crossSectionComponent1.Outline, crossSectionComponent2.Outline, relPosition, matrix, ref nextID, nodeMap));
            for (int j = 0; j < crossSectionComponent1.Opennings.Count; j++)
            {
                clone.Opennings.Add(ComponentLine3D.Interpolate(crossSectionComponent1.Opennings[j], crossSectionComponent2.Opennings[j], relPosition, matrix, ref nextID, nodeMap));
            }
            return clone;
        }
    }
}
