/*
 * Draws 2D result contours, their mesh, value marks and axes into a Scene2D. Draw fixes one colour
 * range over every element group before drawing any of them, and builds a separate legend scene.
 * DrawExtremeMark uses TryGetPositionValue to find the node whose stored value equals the extreme.
 * Values in marks and the legend are divided by the unit's UnitToMeter factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Windows;
using System.Windows.Media;
using CI.BasicTypes.Geometry3D;
using CI.Drawing2D.DataInterface.Helper;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation2D.Draw;
using CI.GraphicModel.Mesh;
using CI.Presentation2D.Helper;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh;
using CssModeler.PlugIn.Presentation.BasicGraphicEntities;
using SyneLin.Common;
using SyneLin.WsLibCssService.Gcss.Service.Presenters;
using Presentation2D.Helper;
using AnalysisModel;

namespace CssModeler.PlugIn.Presentation
{
    public class ResultsPresenter
    {
        /// <summary>
        /// Both sizes are halved where an ExtremeMark is built.
        /// </summary>
        private static double DefaultTextSize = -6.0 / 1000;
        private static double DefaultMarkSize = -4.0 / 1000;

        public ResultsPresenter()
        {

        }

        /// <summary>
        /// Draws contur
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="nodes">dictionary of nodes and their coordinates in plane</param>
        /// <param name="values">list of triangles and rectangles from generateQuadrilaterals</param>
        public void Draw(Scene2D scene, IDictionary<int, IPoint3D> nodes, IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> values, 
            IUnitData unit, string title, string subtitle, out Scene2D legend)
        {
            // Starts from the infinities so any magnitude found replaces them; if values is empty,
            // they reach the legend unchanged.
            double mn = double.PositiveInfinity, mx = double.NegativeInfinity;
            int minel = -1;
            int maxel = -1;
            foreach (var q in values)
                Presenter2DHelper.GetMinMaxMags(q.Item2, q.Item2.Count() * 2, ref minel, ref mn, ref maxel, ref mx);

            // Each group is drawn against the shared mn and mx, so a colour means the same value
            // in every group.
            foreach (var q in values)
            {
                ResultsPresenter2D.Draw(scene, nodes, ResultsPresenter2D.GetStandardDrawPalette(), q.Item1, q.Item2, mn, mx, 1.0);
            }

            legend = ResultsPresenter2D.GetLegendScene2D(mn, mx, 1/unit.UnitToMeter(), 
                new HMI(4113).Title(title, unit.UnitFactor()), subtitle, 18);
        }

        public void DrawExtremeMark(Scene2D scene, IDictionary<int, IPoint3D> nodes, IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> values, IUnitData unit, int extremeElementId, double extremeValue, bool minimum)
        {                       

            // Draws only when the extreme can be placed at a node; otherwise the scene is left
            // unchanged.
            if (TryGetPositionValue(values.Select(x => x.Item2), nodes, extremeElementId, extremeValue, out var pt))
            {
                var color = System.Windows.Media.Colors.Red;

                if (minimum)
                {
                    color = System.Windows.Media.Colors.Blue;
                }
                var extremePt = new System.Windows.Point(pt.X, pt.Y);
                // Converts the stored value into the display unit before it is rounded for the
                // label.
                double scaled = extremeValue / unit.UnitToMeter();
                var extrema = new ExtremeMark(extremePt, scaled.Round(new HMI(4132)), DefaultMarkSize / 2, DefaultTextSize / 2, 0, color);
                scene.AddActor(extrema);
            }
        }

        public void DrawPointMark(Scene2D scene, Point pt, double value, IUnitData unit)
        {
            var pointPts = new System.Windows.Point(pt.X, pt.Y);
            double scaled = value / unit.UnitToMeter();
            // Unlike DrawExtremeMark, no colour is passed here.
            var point = new ExtremeMark(pointPts, scaled.Round(new HMI(4132)), DefaultMarkSize / 2, DefaultTextSize / 2, 0);
            scene.AddActor(point);
        }

        public void DrawMesh(Scene2D scene, IDictionary<int, IPoint3D> nodes, IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> values, double minMeshSize)
        {
            foreach (var e in values)
            {
                MeshPresenter2D pres = new MeshPresenter2D(nodes, e.Item1, minMeshSize);
                scene.AddActor(pres);
            }
        }

        /// <summary>
        /// Returns the plane X and Y of the node of element elemId whose stored value equals value.
        /// </summary>
        public static bool TryGetPositionValue(IEnumerable<IDictionary<int, ElementValuesBase>> values, IDictionary<int, IPoint3D> nodes, int elemId, double value, out Point pt)
        {
            IPoint3D p3 = null;
            ElementValuesBase elem = null;
            foreach (var kv in values)
            {
                // TryGetValue resets elem to null on a miss, so after the loop elem is non-null
                // only if some dictionary holds elemId, and the first such dictionary wins.
                if (kv.TryGetValue(elemId, out elem))
                    break;
            }
            if (elem != null){
                int nodeid = -1;
                // Compares the first four entity values by exact equality, in order, and takes the
                // first match. For values 1.5, 2.0, 2.0, 3.0 and a value of 2.0, the second
                // entity's ID is used. The value must be the same double that is stored, not a
                // recomputed one.
                if (elem.GetEntitiesValues()[0] == value)
                    nodeid = Convert.ToInt32(elem.GetEntitiesId()[0]);
                else if (elem.GetEntitiesValues()[1] == value)
                    nodeid = Convert.ToInt32(elem.GetEntitiesId()[1]);
                else if (elem.GetEntitiesValues()[2] == value)
                    nodeid = Convert.ToInt32(elem.GetEntitiesId()[2]);
                else if (elem.GetEntitiesValues()[3] == value)
                    nodeid = Convert.ToInt32(elem.GetEntitiesId()[3]);
                if (nodeid >= 0)
                {
                    if (nodes.TryGetValue(nodeid, out p3))
                    {
                        pt = new System.Windows.Point(p3.X, p3.Y);
                        return true;
                    }
                }
            }
            // On any failure, pt is the origin and the method returns false.
            pt = new Point();
            return false;
        }

        internal void DrawAxis(Scene2D sc, Rect bounds, ICssCharacteristics chars)
        {
            Presenter2DHelper.DrawAxis(sc, bounds, chars, true);
        }
    }
}
