/*
 * Builds colored result scenes for 2D finite elements and a matching color-bar legend. For each
 * element, each node's value of the chosen kind is clamped to [minValue, maxValue] and stored in
 * an ElementValuesBase, which is filed under every scene whose element list contains that element.
 * The same pass widens the minr/maxr range. Point and vertex coordinates come from the result
 * cache, transformed when the matrix isn't identity. ResultResource then draws each scene, and
 * Scene2DFactory creates the legend returned through resultScene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Data;
using CI.Geometry2D;
using CI.Geometry2D.IIdea.Geometry2D;
using CI.GM2Ext.Mesh;
using CI.GraphicModel.Mesh;
using CI.Presentation2D;
using GALVENO.Presenter;
using CI.SceneDrw2D;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign.Model;
using CI.Geometry3D;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {

        /// <summary>
        /// minr and maxr are the starting range and widen with each kept value: minr 0 with a
        /// clamped value of -2 gives -2. They are value parameters, so the caller's variables stay
        /// unchanged.
        /// </summary>
        internal static void BuildResultScene(
            IEnumerable<ResultElement2D> values, IDRDResult iedrdResult,
            int kind, string colorTitle, string unitTitle, IValueConverter converter,
            IDictionary<Scene2D, IList<IAnalysisElemBase>> nodeScenes, System.Windows.Media.Matrix transform,
            double minr, double maxr, double minValue, double maxValue,
            bool showLegend, bool showNode, bool transparency,
            out Scene2D resultScene)
        {
            // One dictionary per scene, keyed by element Id, so an element in several scenes gets
            // its values in each.
            var elementValues = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();
            foreach (var nodeScene in nodeScenes) {
                elementValues.Add(Tuple.Create(nodeScene.Key, new Dictionary<int, ElementValuesBase>()));
            }

            foreach (var value in values) {
                ElementValuesBase evbase = null;
                var element = value.Element;
                // For these elements, each value's slot (0 to 3) is found by matching the node
                // number against N1 to N4. A node matching none of them falls to slot 0.
                if (element is IFemElement2D)
                {
                    evbase = new ElementSquareValues();
                    for (int i = 0; i < value.Nodes.Count; ++i)
                    {
                        var no = value.Nodes[i].No;
                        var v = value.Nodes[i][kind];
                        if (!float.IsNaN(v))
                        {
                            // With minValue 0 and maxValue 10, a value of 12 becomes 10. NaN
                            // values were skipped above and leave their slot unset.
                            v = (float)Math.Max(minValue, Math.Min(v, maxValue));
                            minr = Math.Min(minr, v);
                            maxr = Math.Max(maxr, v);
                            var index = 0;
                            if (((IFemElement2D)element).N1 == no)
                            {
                                index = 0;
                            }
                            else if (((IFemElement2D)element).N2 == no)
                            {
                                index = 1;
                            }
                            else if (((IFemElement2D)element).N3 == no)
                            {
                                index = 2;
                            }
                            else if (((IFemElement2D)element).N4 == no)
                            {
                                index = 3;
                            }
                            evbase.Set(index, new OffsetValue(no, v));
                        }
                    }
                }
                else if (element is IFemElement2DPoly)
                {
                    // The first node's value goes to the parameterless Set and node i to slot i-1,
                    // which is why the capacity is Count-1.
                    evbase = new ElementPolyValues(value.Nodes.Count - 1);
                    for (int i = 0; i < value.Nodes.Count; ++i)
                    {
                        var no = value.Nodes[i].No;
                        var v = value.Nodes[i][kind];
                        if (!float.IsNaN(v))
                        {
                            v = (float)Math.Max(minValue, Math.Min(v, maxValue));
                            minr = Math.Min(minr, v);
                            maxr = Math.Max(maxr, v);
                            if (i == 0)
                            {
                                ((ElementPolyValues)evbase).Set(new OffsetValue(no, v));
                            }
                            else
                            {
                                var index = i - 1;
                                evbase.Set(index, new OffsetValue(no, v));
                            }
                        }
                    }
                }
                // An element of neither type stores a null evbase. A repeated element Id within
                // one scene makes Dictionary.Add throw.
                foreach (var item in elementValues)
                {
                    if (nodeScenes[item.Item1].Contains(element))
                    {
                        item.Item2.Add(element.Id, evbase);
                    }
                }
            }

            IDictionary<int, IPoint3D> inoeBfix = null;
            IDictionary<int, IPoint3D> inoeAfix = null;
            // With an identity matrix the cached PointsById dictionary is passed as is. Otherwise
            // each point is cloned and the clone is transformed.
            if (transform.IsIdentity)
            {
                inoeBfix = iedrdResult.Cache.PointsById;
                // Vertices are keyed by ParentId, so two vertices sharing a ParentId make
                // ToDictionary throw.
                inoeAfix = iedrdResult.Cache.Vertexes.ToDictionary(o => o.ParentId, o => (IPoint3D)o);
            }
            else
            {
                Func<IPoint3D, IPoint3D> convert = o =>
                {
                    var point = (IPoint3D)o.Clone();
                    point.Transform(transform);
                    return point;
                };
                inoeBfix = iedrdResult.Cache.Points.ToDictionary(o => o.Id, convert);
                inoeAfix = iedrdResult.Cache.Vertexes.ToDictionary(o => o.ParentId, o => convert(o));
            }

            foreach (var item in elementValues)
            {
                // The transparency path passes neither the range nor the legend and node flags to
                // ResultResource.
                if (transparency)
                {
                    ResultResource.ShowResultScene(item.Item1, inoeBfix, inoeAfix, nodeScenes[item.Item1], item.Item2, 1d);
                }
                else
                {
                    ResultResource.ShowResultColorContourScene(item.Item1, inoeBfix, inoeAfix, nodeScenes[item.Item1], item.Item2, minr, maxr, 1d, showLegend, showNode, 24);
                }
            }
            // The transparency legend gets only the titles. The contour legend also gets the
            // widened range, the converter and the legend flags.
            if (transparency)
            {
                resultScene = Scene2DFactory.CreateColorBarMaxValueSceneQ(colorTitle, unitTitle, LegendOffset);
                return;
            }
            resultScene = Scene2DFactory.CreateColorBarMaxValueScene(minr, maxr, converter, colorTitle, unitTitle, showLegend, showNode, LegendOffset, 24);
        }
    }
}
