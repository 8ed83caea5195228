/*
 * Holds a cross-section as a list of components plus a map from node ids to integer values, and
 * makes copies, transformed copies and interpolated sections of it. Each operation walks the
 * components in order with one shared nextID counter and one nodeMap, so new vertex ids are unique
 * across the whole section. It then re-keys NodeToFemComponentsMap from old node ids to new ones
 * through that nodeMap and keeps the values.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO;
using CI.Geometry3D;
using CI.DataModel;

namespace PrideZa.Structure.Results
{
    public class CrossSection3D
    {
        public CrossSection3D()
        {
            Components = new List<CrossSectionComponent3D>();
            NodeToFemComponentsMap = new Dictionary<int, int>();
		}

        public IList<CrossSectionComponent3D> Components { get; }

        /// <summary>
        /// Keys are vertex ids of the section's component lines. Every key must be present in the
        /// nodeMap built during a copy, or the re-keying throws KeyNotFoundException.
        /// </summary>
        public IDictionary<int, int> NodeToFemComponentsMap { get; }

        /// <summary>
        /// Gives the same result as Clone(matrix, ref nextID): every point passes through the
        /// matrix, and fresh ids start at nextID.
        /// </summary>
        public CrossSection3D TransformToGCS(IMatrix44 matrix, ref int nextID)
		{
			CrossSection3D clone = new CrossSection3D();
			IDictionary<int, int> nodeMap = new Dictionary<int, int>();
			for (int i = 0; i < this.Components.Count; i++)
			{
				clone.Components.Add(this.Components[i].Clone(matrix, ref nextID, nodeMap));
			}

			var dTemp = this.NodeToFemComponentsMap;
			clone.NodeToFemComponentsMap.Clear();
			foreach (var d in dTemp)
			{
				// For example, if node 7 was copied as node 100, the entry 7 -> 2 becomes 100 ->
				// 2.
				clone.NodeToFemComponentsMap.Add(nodeMap[d.Key], d.Value);
			}

			return clone;
		}

		public CrossSection3D Clone(ref int nextID)
        {
            CrossSection3D clone = new CrossSection3D();
            IDictionary<int, int> nodeMap = new Dictionary<int, int>();
            for (int i = 0; i < this.Components.Count; i++)
            {
                clone.Components.Add(this.Components[i].Clone(ref nextID, nodeMap));
            }

            var dTemp = this.NodeToFemComponentsMap;
            clone.NodeToFemComponentsMap.Clear();
            foreach (var d in dTemp)
            {
                clone.NodeToFemComponentsMap.Add(nodeMap[d.Key], d.Value);
            }

            return clone;
        }

        public CrossSection3D Clone(IMatrix44 matrix, ref int nextID)
        {
            CrossSection3D clone = new CrossSection3D();
            IDictionary<int, int> nodeMap = new Dictionary<int, int>();
            for (int i = 0; i < this.Components.Count; i++)
            {
                clone.Components.Add(this.Components[i].Clone(matrix, ref nextID, nodeMap));
            }

            var dTemp = this.NodeToFemComponentsMap;
            clone.NodeToFemComponentsMap.Clear();
            foreach (var d in dTemp)
            {
                clone.NodeToFemComponentsMap.Add(nodeMap[d.Key], d.Value);
            }

            return clone;
        }

        /// <summary>
        /// Concatenates each component's points in component order, so a point shared by two
        /// components appears once per component.
        /// </summary>
        public IList<CI.Geometry3D.IPoint3D> Points()
        {
            IList<CI.Geometry3D.IPoint3D> points = new List<CI.Geometry3D.IPoint3D>();
            for (int i = 0; i < Components.Count; i++)
            {
                points.AddRange(Components[i].Points());
            }
            return points;
        }

        /// <summary>
        /// At relPosition 0 or 1 a whole section is cloned with its own map. Otherwise components
        /// pair by index, so crossSection2 needs at least as many components. The map is then taken
        /// from crossSection1, because the interpolated nodeMap is keyed by crossSection1's vertex
        /// ids.
        /// </summary>
        public static CrossSection3D Interpolate(CrossSection3D crossSection1, CrossSection3D crossSection2, double relPosition, ref int nextID)
        {
            if (GALVENO.Extension.IsZero(relPosition))
            {
                return crossSection1.Clone(ref nextID);
            }
            if (GALVENO.Extension.IsEqual(relPosition, 1))
            {
                return crossSection2.Clone(ref nextID);
            }
            CrossSection3D clone = new CrossSection3D();
            IDictionary<int, int> nodeMap = new Dictionary<int, int>();
            for (int i = 0; i < crossSection1.Components.Count; i++)
            {
                clone.Components.Add(CrossSectionComponent3D.Interpolate(crossSection1.Components[i], crossSection2.Components[i], relPosition, ref nextID, nodeMap));
            }

            var dTemp = crossSection1.NodeToFemComponentsMap;
            clone.NodeToFemComponentsMap.Clear();
            foreach (var d in dTemp)
            {
                clone.NodeToFemComponentsMap.Add(nodeMap[d.Key], d.Value);
            }

            return clone;
        }

        /// <summary>
        /// Works the same as the other overload, with every resulting point passed through the
        /// matrix.
        /// </summary>
        public static CrossSection3D Interpolate(CrossSection3D crossSection1, CrossSection3D crossSection2, double relPosition, IMatrix44 matrix, ref int nextID)
        {
            if (GALVENO.Extension.IsZero(relPosition))
            {
                return crossSection1.Clone(matrix, ref nextID);
            }
            if (GALVENO.Extension.IsEqual(relPosition, 1))
            {
                return crossSection2.Clone(matrix, ref nextID);
            }
            CrossSection3D clone = new CrossSection3D();
            IDictionary<int, int> nodeMap = new Dictionary<int, int>();
            for (int i = 0; i < crossSection1.Components.Count; i++)
            {
                clone.Components.Add(CrossSectionComponent3D.Interpolate(crossSection1.Components[i], crossSection2.Components[i], relPosition, matrix, ref nextID, nodeMap));
            }

            var dTemp = crossSection1.NodeToFemComponentsMap;
            clone.NodeToFemComponentsMap.Clear();
            foreach (var d in dTemp)
            {
                clone.NodeToFemComponentsMap.Add(nodeMap[d.Key], d.Value);
            }

            return clone;
        }
	}
}
