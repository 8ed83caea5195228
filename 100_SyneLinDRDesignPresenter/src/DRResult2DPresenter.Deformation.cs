/*
 * Draws a colour map of one nodal displacement or rotation component over the 2D finite-element
 * mesh of the given member parts for one load increment, and builds a matching legend scene.
 * DrawDeformation first picks a value index, value converter and title from the requested
 * component. It then maps every analysis point and vertex through the matrix when the matrix is
 * not identity. Next it walks each part's three- or four-node elements and polygonal elements,
 * pairing every vertex with its result value while tracking the overall minimum and maximum.
 * StrategyCommon2D.DrawScene and the legend both receive that same range.
 */
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.GraphicModel.Shape3D;
using GALVENO.Presenter;
using CI.ServiceTypes;
using CI.ServicesPresentTypes;
using CI.ServicesProcess2D;
using CI.ServicesProcessCross2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.Local;
using SyneLin.DRDesignCalculator.Result.Local.ForcesInner;
using SyneLin.DRDesignPresenterModel;
using SyneLin.DRDesignPresenterModel.Properties;
using SyneLin.DRDesignUtils.Material;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;
using AnalysisModel;
using CI.GraphicModel.Predefined;
using CI.ServicesPnS2D;
using System.Windows.Documents;
using SyneLin.DRDesignUtils.Section.Predefined;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.ServicesProcess.Triangulate2D;
using SyneLin.Controls;
using SyneLin.DRDesignCalculator.Model;
using SyneLin.DRDesignUtils.Cross;
using GALVENO.PresentationStrategy;
using System.Windows.Media.Media3D;
using CI.ServicesProcess;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        #region Общие методы по результатам расчета
        /// <summary>
        /// sceneLegend is only assigned a real scene when drawing reaches the end; every early exit
        /// leaves it null.
        /// </summary>
        public static void DrawDeformation(Scene2D scene, TypeValueDisplacement2D valueDisplacement, IDRModel2D model, IDRDResultNonLinear result, IList<MemberPart2D> parts, Matrix matrix, int increment, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // Assigned before the guard checks because an out parameter must be set on every
            // return path.
            sceneLegend = null;
            if (scene == null)
                return;
            if (model == null || parts == null)
                return;
            if (result == null)
                return;
            // Infinite seeds make the first Math.Min/Math.Max call take the real value, e.g.
            // values 0.2, -0.1, 0.5 end as min -0.1 and max 0.5. If no element yields a value,
            // both stay infinite and are passed on as such.
            double minValue = double.PositiveInfinity;
            double maxValue = double.NegativeInfinity;
            var vals = new List<IAnalysisElemBase>();
            // Keyed by element ID; Dictionary.Add throws if the same element ID is reached twice
            // across parts.
            var elems = new Dictionary<int, ElementValuesBase>();
            IValueConverter converter = null;
            string titleKey = string.Empty;
            int indexValue = 0;
            // indexValue is the single index later passed to GetValue for every node result, so
            // all colours and the range refer to one component.
            switch (valueDisplacement)
            {
            case TypeValueDisplacement2D.Ux:
                indexValue = 0;
                converter = new DisplacementXValueConverter();
                titleKey = Resources.TITLE_DISPLACEMENT_X;
                break;
            case TypeValueDisplacement2D.Uy:
                indexValue = 1;
                converter = new DisplacementXValueConverter();
                titleKey = Resources.TITLE_DISPLACEMENT_Y;
                break;
            case TypeValueDisplacement2D.Rz:
                indexValue = 5;
                converter = new RotationZValueConverter();
                titleKey = Resources.TITLE_ROTATION_Z;
                break;
            }
            IList<MemberPart2D> checkedParts = parts;
            if (onlyCheckedParts)
            {
                // With onlyCheckedParts set, parts whose RefObjectID is zero or negative are
                // dropped before any lookup.
                checkedParts = parts.Where(x => x.RefObjectID > 0).ToList();
            }
            IDictionary<int, IPoint3D> nodes = null;
            // With an identity matrix the analysis points are used as they are; otherwise each is
            // replaced by a new point whose X and Y are mapped and whose Z is kept. ToDictionary
            // throws on a duplicate Id.
            if (matrix.IsIdentity)
                nodes = result.AnalysisModel.Points.ToDictionary(_ => _.Id, _ => _);
            else
            {
                Func<IPoint3D, IPoint3D> transform = _ =>
                {
                    // Transforming a Point applies the matrix's translation as well as its linear
                    // part.
                    var pt = matrix.Transform(new System.Windows.Point(_.X, _.Y));
                    return new CI.Geometry3D.Point3D(pt.X, pt.Y, _.Z);
                };
                nodes = ((IEnumerable<IPoint3D>)result.AnalysisModel.Points).ToDictionary(_ => _.Id, transform);
            }
            IDictionary<int, IPoint3D> dofs = null;
            // Vertices get the same treatment as points, so both dictionaries given to DrawScene
            // share one coordinate frame.
            if (matrix.IsIdentity)
                dofs = result.AnalysisModel.Vertices.ToDictionary(_ => _.Id, _ => (IPoint3D)_);
            else
            {
                Func<IPoint3D, IPoint3D> transform = _ =>
                {
                    var pt = matrix.Transform(new System.Windows.Point(_.X, _.Y));
                    return new CI.Geometry3D.Point3D(pt.X, pt.Y, _.Z);
                };
                dofs = ((IEnumerable<IPoint3D>)result.AnalysisModel.Vertices).ToDictionary(_ => _.Id, transform);
            }
            foreach (var memberPart in checkedParts)
            {
                // Results are fetched per part for the chosen increment; a part with no node
                // results is skipped entirely, including its polygonal elements.
                var resultNodes = result.NodesByObjectID(memberPart, increment);
                var resultElements = result.ElementsByObjectID(memberPart, increment);
                if (resultNodes == null)
                    continue;
                IList<IFemElement2D> meshElems;
                // Elements are looked up by the part's RefObjectID, and all of them are added to
                // vals before their values are built.
                if (result.AnalysisModel.Elements2D.TryGetValue(memberPart.RefObjectID, out meshElems))
                {
                    vals.AddRange(meshElems);
                    foreach (var item in meshElems) 
                    {
                        var meshValues = new ElementValues();
                        // Each vertex value comes from the first node result whose PointID equals
                        // the vertex ID.
                        var result3 = resultNodes.FirstOrDefault(_ => _.PointID == item.IDFirstVertex);
                        meshValues.AssignVertexValue(0, new NodeValue(item.IDFirstVertex, result3.GetValue(indexValue)));
                        minValue = Math.Min(minValue, meshValues.VertexValue(0).Value);
                        maxValue = Math.Max(maxValue, meshValues.VertexValue(0).Value);
                        result3 = resultNodes.FirstOrDefault(_ => _.PointID == item.IDSecondVertex);
                        meshValues.AssignVertexValue(1, new NodeValue(item.IDSecondVertex, result3.GetValue(indexValue)));
                        minValue = Math.Min(minValue, meshValues.VertexValue(1).Value);
                        maxValue = Math.Max(maxValue, meshValues.VertexValue(1).Value);
                        result3 = resultNodes.FirstOrDefault(_ => _.PointID == item.IDThirdVertex);
                        meshValues.AssignVertexValue(2, new NodeValue(item.IDThirdVertex, result3.GetValue(indexValue)));
                        minValue = Math.Min(minValue, meshValues.VertexValue(2).Value);
                        maxValue = Math.Max(maxValue, meshValues.VertexValue(2).Value);
                        // Only four-node elements fill slot 3; three-node elements leave it
                        // unassigned.
                        if (item.Is4Nodes)
                        {
                            result3 = resultNodes.FirstOrDefault(_ => _.PointID == item.IDFourthVertex);
                            meshValues.AssignVertexValue(3, new NodeValue(item.IDFourthVertex, result3.GetValue(indexValue)));
                            minValue = Math.Min(minValue, meshValues.VertexValue(3).Value);
                            maxValue = Math.Max(maxValue, meshValues.VertexValue(3).Value);
                        }
                        elems.Add(item.ID, meshValues);
                    }
                }
                if (result.AnalysisModel.ElementsPoly.TryGetValue(memberPart.RefObjectID, out IList<IFemElement2DPoly> meshElem2Ds))
                {
                    vals.AddRange(meshElem2Ds);
                    // Polygonal elements are already in vals at this point, but without element
                    // results none of them gets an entry in elems.
                    if (resultElements != null)
                    {
                        foreach (var item in meshElem2Ds) 
                        {
                            // Sized to the polygon's vertex count. The centroid value comes from
                            // the node results, while each vertex value comes from the element
                            // results matched on IDVertex(i) and is stored under Vertices[i].
                            var meshPolyValues = new ElementPolyValues(item.Vertices.Count);
                            var result3 = resultNodes.FirstOrDefault(_ => _.PointID == item.CgPointID);
                            meshPolyValues.CgValue = new NodeValue(item.CgPointID, result3.GetValue(indexValue));
                            minValue = Math.Min(minValue, meshPolyValues.CgValue.Value);
                            maxValue = Math.Max(maxValue, meshPolyValues.CgValue.Value);
                            for (int i = 0; i < item.Vertices.Count; i++)
                            {
                                result3 = resultElements.FirstOrDefault(_ => _.PointID == item.IDVertex(i));
                                meshPolyValues.AssignVertexValue(i, new NodeValue(item.Vertices[i], result3.GetValue(indexValue)));
                                minValue = Math.Min(minValue, meshPolyValues.VertexValue(i).Value);
                                maxValue = Math.Max(maxValue, meshPolyValues.VertexValue(i).Value);
                            }
                            elems.Add(item.ID, meshPolyValues);
                        }
                    }
                }
            }

            // Receives the full element list, the per-element values and the global range, so the
            // colouring is scaled across all drawn parts together.
            DRDesignPresenterModel.Strategy.StrategyCommon2D.DrawScene(scene, nodes, dofs, vals, elems, minValue, maxValue, 1);
            // The units text is built by converting the value 1 through the converter, so the
            // legend label follows the same conversion as the legend values.
            sceneLegend = DesignPresenter2DCommon.CreateLegendScene(minValue, maxValue, converter, titleKey, string.Format(Resources.LEGEND_UNITS, converter.Convert(1d, typeof(string), null, null)), LegendOffset, 18);
        }

        #endregion
    }
}
