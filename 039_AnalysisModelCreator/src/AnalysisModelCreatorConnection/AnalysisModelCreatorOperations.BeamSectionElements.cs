/*
 * Groups helpers that build analysis-model data from a connection. One merges per-axis nodal
 * forces into a single record per bar. Another finds the 2D finite elements of a beam's plates
 * that a cross-section plane at distance dx cuts. A third lists plates that neither fastener grids
 * nor welds join to anything. The section search shifts a beam-local matrix to dx, transforms each
 * plate's nodes by its inverse, and tests every element's corner X coordinates against zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AnalysisModel;
using AnalysisModelCreator;
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using AnalysisModelMesher;
using CI.Geometry3D;
using CI.Material;

namespace AnalysisModelCreatorConnection
{
    public static partial class AnalysisModelCreatorOperations
    {
        #region Private methods

        /// <summary>
        /// Builds one ForceInNode per BarID, taking Fx from itemsX, Fy from itemsY and Fz from
        /// itemsZ; a bar missing from a list keeps the default value of that component. Example:
        /// itemsX holds bar 5 with Fx 10 and itemsZ holds bar 5 with Fz 3, so the result has one
        /// bar-5 record with Fx 10, Fz 3 and Fy at its default. ToDictionary throws if a list
        /// repeats a BarID.
        /// </summary>
        private static IList<ForceInNode> MergeForceInNodes(IList<ForceInNode> itemsX, IList<ForceInNode> itemsY, IList<ForceInNode> itemsZ)
        {
            IDictionary<int, ForceInNode> forces = new Dictionary<int, ForceInNode>();
            Dictionary<int, ForceInNode> fxByBarId = itemsX.ToDictionary(p => p.BarID, p => p);
            Dictionary<int, ForceInNode> fyByBarId = itemsY.ToDictionary(p => p.BarID, p => p);
            Dictionary<int, ForceInNode> fzByBarId = itemsZ.ToDictionary(p => p.BarID, p => p);

            foreach (KeyValuePair<int, ForceInNode> item in fxByBarId)
            {
                if (forces.TryGetValue(item.Value.BarID, out ForceInNode value))
                {
                    value.Fx = item.Value.Fx;
                }
                else
                {
                    ForceInNode f = new ForceInNode();
                    f.Fx = item.Value.Fx;
                    f.BarID = item.Value.BarID;
                    forces[item.Value.BarID] = f;
                }
            }

            foreach (KeyValuePair<int, ForceInNode> item in fyByBarId)
            {
                // Bars already added by the X loop get Fy written onto that same object, so
                // components from different lists end up in one record.
                if (forces.TryGetValue(item.Value.BarID, out ForceInNode value))
                {
                    value.Fy = item.Value.Fy;
                }
                else
                {
                    ForceInNode f = new ForceInNode();
                    f.Fy = item.Value.Fy;
                    f.BarID = item.Value.BarID;
                    forces[item.Value.BarID] = f;
                }
            }

            foreach (KeyValuePair<int, ForceInNode> item in fzByBarId)
            {
                if (forces.TryGetValue(item.Value.BarID, out ForceInNode value))
                {
                    value.Fz = item.Value.Fz;
                }
                else
                {
                    ForceInNode f = new ForceInNode();
                    f.Fz = item.Value.Fz;
                    f.BarID = item.Value.BarID;
                    forces[item.Value.BarID] = f;
                }
            }
            return forces.Values.ToList();
        }

        /// <summary>
        /// Returns the elements of the beam's plates that the plane x = dx in beam-local
        /// coordinates crosses or touches. Plates with no entry in analysisModel.Elements are
        /// skipped, and an empty list results when none has elements.
        /// </summary>
        public static IList<IFemElement2D> GetFemElementInBeamSection(IAnalysisModel analysisModel, IConnectedBeam beam, double dx)
        {
            List<IFemElement2D> sectionElements = new List<IFemElement2D>();
            // The origin is moved to the point dx along the beam's local x axis, and the section
            // test reads the X coordinate of nodes transformed by the inverse of this matrix.
            Matrix44 matrix = new Matrix44(beam.GetBeamTransformationMatrix());
            IPoint3D p1 = matrix.Multiply(new Point3D(dx, 0, 0));
            matrix.Origin = p1;

            var plateDic = beam.Plates;
            foreach (KeyValuePair<int, IPlate> item in plateDic)
            {
                if (analysisModel.Elements.TryGetValue(item.Value.Id, out IList<IFemElement2D> plateElements))
                {
                    // Nodes are transformed once per plate and looked up by node Id, so every node
                    // an element references must be among the nodes returned here, or the indexer
                    // in IsElementWithinSection throws.
                    IDictionary<int, IPoint3D> transformedPoints = TransformPoints(plateElements.GetNodes(analysisModel), matrix.GetInverse());
                    for (int i = 0; i < plateElements.Count; i++)
                    {
                        IFemElement2D element = plateElements[i];
                        if (IsElementWithinSection(element, transformedPoints))
                        {
                            sectionElements.Add(element);
                        }
                    }
                }
            }
            return sectionElements;
        }

        /// <summary>
        /// An element is in the section unless all its corners lie strictly on one side of the
        /// plane, that is, all X &lt; 0 or all X &gt; 0; a corner exactly at X = 0 keeps it. For a
        /// triangle the fourth corner repeats the third, so one test serves three and four nodes.
        /// Example: X values -1, -2, 0.5 give true because the element straddles the plane.
        /// </summary>
        private static bool IsElementWithinSection(IFemElement2D fe, IDictionary<int, IPoint3D> transformedPoints)
        {
            IPoint3D pp1 = transformedPoints[fe.NodeIds[0]];
            IPoint3D pp2 = transformedPoints[fe.NodeIds[1]];
            IPoint3D pp3 = transformedPoints[fe.NodeIds[2]];
            IPoint3D pp4 = transformedPoints[fe.NodeIds[2]];

            if (fe.Nodes.Count == 4) pp4 = transformedPoints[fe.NodeIds[3]];

            if (pp1.X < 0 && pp2.X < 0)
            {
                if (pp3.X < 0)
                {
                    if (pp4.X < 0)
                    {
                        return false;
                    }
                }
            }

            if (pp1.X > 0)
            {
                if (pp2.X > 0 && pp3.X > 0)
                {
                    if (pp4.X > 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static IDictionary<int, IPoint3D> TransformPoints(IList<IPoint3D> points, IMatrix44 inverse)
        {
            IDictionary<int, IPoint3D> dict = new Dictionary<int, IPoint3D>();
            for (int i = 0; i < points.Count; i++)
            {
                // The cast to Point3D is what gives access to Id, which keys the map; Add throws
                // if two points share an Id.
                Point3D point = points[i] as Point3D;
                IPoint3D pp = inverse.Multiply(point);
                dict.Add(point.Id, pp);
            }
            return dict;
        }
        #endregion

        /// <summary>
        /// Returns the Ids of plates that at most one counted fastener grid touches and that appear
        /// in no plate-to-plate weld. Connection parts that are not IPlate are ignored.
        /// </summary>
        public static IList<int> GetPlateNotConnected(IConnectionModel connectionModel)
        {
            IList<int> result = new List<int>();
            foreach (KeyValuePair<int, IConnectionPart> item in connectionModel.ConnectionParts)
            {
                if (!(item.Value is IPlate plate)) continue;

                IList<IFastenerGrid> countedGrids = new List<IFastenerGrid>();
                int gridCount = 0;
                foreach (IFastenerGrid grid in connectionModel.FastenerGrids.Values)
                {
                    for (int i = 0; i < grid.GetConnectedParts().Count; i++)
                    {
                        if (grid.GetConnectedParts()[i].Plate.Id == plate.Id)
                        {
                            // A grid joining exactly two parts and holding connectors sets gridCount to
                            // 2, which already keeps the plate out of the weld check.
                            if (grid.GetConnectedParts().Count == 2)
                            {
                                if (grid.Connectors.Any())
                                {
                                    gridCount = 2;
                                }
                            }
                            // A grid adds to the count only when HasConnectedFastenerGrid returns
                            // false for it against the grids counted so far for this plate. The
                            // first grid always counts because the list starts empty, so the total
                            // can depend on grid order.
                            if (!HasConnectedFastenerGrid(countedGrids, grid))
                            {
                                countedGrids.Add(grid);
                                gridCount++;
                            }
                        }
                    }
                }
                // Example: a plate touched only by one grid joining three parts gets count 1 and
                // goes on to the weld check. A two-part grid with connectors gives at least 2 and
                // skips it.
                if (gridCount <= 1)
                {
                    bool notWelded = true;
                    foreach (KeyValuePair<int, IWeld> pair in connectionModel.Welds)
                    {
                        if (pair.Value is IWeld weld)
                        {
                            // Only welds whose first two connected parts are both plates are
                            // checked, so a weld joining the plate to a non-plate part does not
                            // clear it.
                            if (weld.GetConnectedParts()[0] is IPlate plate1 && weld.GetConnectedParts()[1] is IPlate plate2)
                            {
                                if (plate1.Id == plate.Id || plate2.Id == plate.Id)
                                    notWelded = false;
                            }
                        }
                    }
                    if (notWelded)
                        result.Add(plate.Id);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when any grid in the list, other than grid itself, satisfies
        /// HasUnlinkedConnectors with grid; an empty list gives false. The loop does not stop at a
        /// match, but the result is the same as if it did.
        /// </summary>
        private static bool HasConnectedFastenerGrid(IList<IFastenerGrid> grids, IFastenerGrid grid)
        {
            bool result = false;
            foreach (IFastenerGrid g in grids)
            {
                if (g != grid)
                {
                    if (HasUnlinkedConnectors(g, grid))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }
    }
}
