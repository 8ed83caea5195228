/*
 * Draws the deformed shape of a 2D nonlinear result at one load increment and builds a matching
 * colour legend. Displacement nodes are gathered for the selected member parts, and their
 * magnitude range sets a scale factor. Model points and mesh vertices are then shifted by the
 * scaled displacements and optionally transformed by a matrix. Per-element node values are
 * collected for the mesh and passed, with the final range, to the overload that does the drawing.
 * The legend is built last from that same range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        public static void DrawDeformedDeformation(Scene2D scene, IDRModel2D model, IDRDResultNonLinear result, IList<MemberPart2D> parts, double coeff, Matrix matrix, int increment, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // The legend stays null on every early return, so callers must handle a null legend.
            sceneLegend = null;
            if (scene == null)
            {
                return;
            }
            if (model == null || parts == null)
            {
                return;
            }
            if (result == null)
            {
                return;
            }

            IEnumerable<MemberPart2D> parts1 = parts;
            if (onlyCheckedParts)
            {
                // The filtered parts are materialised once because they are enumerated three more
                // times below.
                parts1 = parts.Where(x => x.IsChecked == true).ToList();
            }

            // This list merges standard and polygon-element result nodes for the requested
            // increment; later lookups by Index search it front to back and take the first match.
            List<ResultNode> resultNodes = new List<ResultNode>();
            foreach (MemberPart2D part in parts1)
            {
                IEnumerable<ResultNode> nodes = result.GetNodesOfMemberPart(part, increment);
                IEnumerable<ResultNode> nodes2 = result.GetNodesPolyOfMemberPart(part, increment);
                if (nodes != null)
                {
                    resultNodes.AddRange(nodes);
                }
                if (nodes2 != null)
                {
                    resultNodes.AddRange(nodes2);
                }
            }

            // The bounds start at opposite infinities so the first magnitude replaces both; with
            // no nodes they stay infinite.
            double minDeformation = double.PositiveInfinity;
            double maxDeformation = double.NegativeInfinity;
            foreach (ResultNode node in resultNodes)
            {
                // Only the first two components, the in-plane X and Y displacements, form the
                // magnitude.
                Vector vector = new Vector(node[0], node[1]);
                minDeformation = Math.Min(vector.Length, minDeformation);
                maxDeformation = Math.Max(vector.Length, maxDeformation);
            }

            // When an earlier increment is drawn, the last increment's magnitudes are also folded
            // into the range. The scale factor and legend then cover the final state too; for the
            // last increment itself this pass is skipped.
            if (increment < result.AllIncrementCount - 1)
            {
                foreach (MemberPart2D part in parts1)
                {
                    IEnumerable<ResultNode> nodes = result.GetNodesOfMemberPart(part, result.AllIncrementCount - 1);
                    if (nodes != null)
                    {
                        foreach (ResultNode node in nodes)
                        {
                            Vector vector = new Vector(node[0], node[1]);
                            minDeformation = Math.Min(vector.Length, minDeformation);
                            maxDeformation = Math.Max(vector.Length, maxDeformation);
                        }
                    }

                    IEnumerable<ResultNode> nodes2 = result.GetNodesPolyOfMemberPart(part, result.AllIncrementCount - 1);
                    if (nodes2 != null)
                    {
                        foreach (ResultNode node in nodes2)
                        {
                            Vector vector = new Vector(node[0], node[1]);
                            minDeformation = Math.Min(vector.Length, minDeformation);
                            maxDeformation = Math.Max(vector.Length, maxDeformation);
                        }
                    }
                }
            }

            // The bounding rectangle spans both model points and mesh vertices. The first point
            // seeds it and later points extend it; with no points at all it keeps its default
            // value.
            Rect2D rect = new Rect2D();
            bool isFirst = true;
            foreach (IPoint3D p in result.FemModel.ModelPoints)
            {
                if (isFirst)
                {
                    rect = new Rect2D(new Point(p.CoordinateX, p.CoordinateY), new Point(p.CoordinateX, p.CoordinateY));
                    isFirst = false;
                    continue;
                }

                rect.Extend(new Point(p.CoordinateX, p.CoordinateY));
            }

            foreach (IVertex p in result.FemModel.ModelVertexes)
            {
                if (isFirst)
                {
                    rect = new Rect2D(new Point(p.CoordinateX, p.CoordinateY), new Point(p.CoordinateX, p.CoordinateY));
                    isFirst = false;
                    continue;
                }

                rect.Extend(new Point(p.CoordinateX, p.CoordinateY));
            }

            // One twentieth of the longer model side is the target drawn size of the largest
            // displacement.
            double maxSide = Math.Max(rect.Height, rect.Width);
            maxSide /= 20;

            double delta = Math.Max(Math.Abs(minDeformation), Math.Abs(maxDeformation));
            // Near-zero displacements (an unloaded increment) leave coeff unscaled.
            if (delta > 1e-9)
            {
                // For example, a model 10 wide gives maxSide 0.5, and with a largest displacement
                // of 0.01 and coeff 1 the new coeff is 50. If no result nodes were found, delta is
                // infinite and coeff becomes zero.
                coeff = maxSide / delta * coeff;
            }

            // The transform step is skipped for an identity matrix, so untransformed model
            // coordinates are kept as they are.
            bool transformPoints = !matrix.IsIdentity;

            // Deformed Post-Nodes
            Dictionary<int, IPoint3D> nodesPointsDictionary = new Dictionary<int, IPoint3D>();
            foreach (IPoint3D p in result.FemModel.ModelPoints)
            {
                // Each model point must be a DRDesign.ModelPoint3D, or the cast throws; its Index
                // links it to a result node.
                DRDesign.ModelPoint3D pnt = (DRDesign.ModelPoint3D)p;
                ResultNode res = resultNodes.FirstOrDefault(
                        x => x.Index == pnt.Index);

                if (res != null)
                {
                    // Scaled displacement is added in model coordinates before the matrix is
                    // applied, so the matrix maps the already deformed point.
                    Point pnt2 = new Point(pnt.CoordinateX + res[0] * coeff, pnt.CoordinateY + res[1] * coeff);
                    if (transformPoints)
                    {
                        pnt2 = matrix.Transform(pnt2);
                    }

                    // Z is dropped to 0 for the 2D scene. Dictionary.Add throws if two model
                    // points share an Index; points without a result node are left out.
                    nodesPointsDictionary.Add(res.Index, new ModelPoint3D(pnt2.X, pnt2.Y, 0));
                }
            }

            // Deformed Nodes
            Dictionary<int, IPoint3D> nodesVertexDictionary = new Dictionary<int, IPoint3D>();
            // Vertices are kept in a separate dictionary, so a vertex and a model point may share
            // an Index without clashing.
            foreach (IVertex p in result.FemModel.ModelVertexes)
            {
                FemNode2D nd = (FemNode2D)p;


                ResultNode res = resultNodes.FirstOrDefault(
                        x => x.Index == nd.Index);

                if (res != null)
                {
                    Point nd2 = new Point(nd.CoordinateX + res[0] * coeff, nd.CoordinateY + res[1] * coeff);
                    if (transformPoints)
                    {
                        nd2 = matrix.Transform(nd2);
                    }

                    nodesVertexDictionary.Add(res.Index, new ModelPoint3D(nd2.X, nd2.Y, 0));
                }
            }

            // This block fills a value set for each FEM element, keyed by element name, and
            // collects the elements to draw. It runs only for parts that have standard result
            // nodes.
            Dictionary<int, ElementValuesBase> meshDictionaryFirst = new Dictionary<int, ElementValuesBase>();
            List<IAnalysisElemBase> femElements1D = new List<IAnalysisElemBase>();
            foreach (MemberPart2D part in parts1)
            {
                IEnumerable<ResultNode> nodes1 = result.GetNodesOfMemberPart(part, increment);
                IEnumerable<ResultNode> nodes2 = result.GetNodesPolyOfMemberPart(part, increment);

                if (nodes1 != null)
                {
                    IList<IFemElement2D> elements;
                    if (result.FemModel.MemberPartElements.TryGetValue(part.Id, out elements))
                    {
                        // Both standard and polygon elements go into one list of the shared base
                        // type for the drawing overload.
                        femElements1D.AddRange(elements);
                        foreach (IFemElement2D el in elements)
                        {
                            ElementValues values2 = new ElementValues();
                            Vector deformation2 = default(Vector);
                            // Each element corner node is looked up by name among the part's
                            // standard result nodes and must be present there.
                            ResultNode node2 = nodes1.FirstOrDefault(x => x.Index == el.Node1.Name);
                            deformation2.X = node2[0];
                            deformation2.Y = node2[1];
                            // The magnitude is passed through GetDeformationValue with its node.
                            // The rounded outcome widens the range already built from raw
                            // magnitudes, so the legend covers both.
                            values2[0] = GetDeformationValue(el.Node1, deformation2.Length);

                            minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2[0]));
                            maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2[0]));
                            node2 = nodes1.FirstOrDefault(x => x.Index == el.Node2.Name);
                            deformation2.X = node2[0];
                            deformation2.Y = node2[1];
                            values2[1] = GetDeformationValue(el.Node2, deformation2.Length);
                            minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2[1]));
                            maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2[1]));
                            node2 = nodes1.FirstOrDefault(x => x.Index == el.Node3.Name);
                            deformation2.X = node2[0];
                            deformation2.Y = node2[1];
                            values2[2] = GetDeformationValue(el.Node3, deformation2.Length);
                            minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2[2]));
                            maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2[2]));

                            // Only beam elements fill a fourth node value; other elements keep
                            // three.
                            if (el.IsBeam)
                            {
                                node2 = nodes1.FirstOrDefault(x => x.Index == el.Node4.Name);
                                deformation2.X = node2[0];
                                deformation2.Y = node2[1];
                                values2[3] = GetDeformationValue(el.Node4, deformation2.Length);
                                minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2[3]));
                                maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2[3]));
                            }

                            // Element names must be unique across all parts, since Add throws on a
                            // repeated key.
                            meshDictionaryFirst.Add(el.Name, values2);
                        }
                    }

                    // Polygon elements are handled only when the part also has polygon result
                    // nodes.
                    if (result.FemModel.MemberPartElementsPoly.TryGetValue(part.Id, out IList<IFemElement2DPoly> elementsPoly) && nodes2 != null)
                    {
                        femElements1D.AddRange(elementsPoly);
                        foreach (IFemElement2DPoly el in elementsPoly)
                        {
                            // The value set is sized to the perimeter node count, so index i
                            // matches el.Nodes[i].
                            ElementPolyValues values2 = new ElementPolyValues(el.Nodes.Count);
                            Vector deformation = default(Vector);
                            // The centre node comes from the standard result nodes, while the
                            // perimeter nodes below come from the polygon result nodes.
                            ResultNode node = nodes1.FirstOrDefault(x => x.Index == el.CenterNode.Name);
                            deformation.X = node[0];
                            deformation.Y = node[1];
                            values2.CenterValue = GetDeformationValue(el.CenterNode, deformation.Length);
                            minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2.CenterValue));
                            maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2.CenterValue));

                            {
                                for (int i = 0; i < el.Nodes.Count; i++)
                                {
                                    ResultNode node2 = nodes2.FirstOrDefault(x => x.Index == el.Nodes[i].Name);
                                    deformation.X = node2[0];
                                    deformation.Y = node2[1];
                                    values2[i] = GetDeformationValue(el.Nodes[i], deformation.Length);
                                    minDeformation = Math.Min(minDeformation, GALVENO.MathInterop.Round(values2[i]));
                                    maxDeformation = Math.Max(maxDeformation, GALVENO.MathInterop.Round(values2[i]));
                                }
                            }

                            meshDictionaryFirst.Add(el.Name, values2);
                        }
                    }
                }
            }

            // Points are already deformed and scaled, so the drawing overload receives a factor of
            // 1 along with the merged range.
            DrawDeformedDeformation(scene, nodesPointsDictionary, nodesVertexDictionary, femElements1D, meshDictionaryFirst, minDeformation, maxDeformation, 1d);
            DeflectConverter converter = DeflectConverter.Instance;
            StringsT s = ServiceStrings.StringsT;
            // The legend uses the same min and max as the mesh colours. Its unit text comes from
            // converting 1 through the deflection converter with two decimals.
            sceneLegend = DrawerPalette.DrawDeformationLegend(minDeformation, maxDeformation, converter, s.DX, string.Concat(s.MemberL, converter.Convert(1d, typeof(string), "F2", null)), LegendOffset, 18);
        }
    }
}
