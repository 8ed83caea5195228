/*
 * Builds 2D result diagrams for weld lines and for stress-versus-position data, then writes their
 * value labels into Scene2D scenes. The weld path runs in three steps. GetGraphWeldDiagrams
 * appends one (scene, total length, draw data) tuple per requested component.
 * CalcScaleWeldDiagrams sets a common scale from those tuples, and FillSceneGetGraphWeldDiagrams
 * draws each tuple into its own scene. Stress diagrams follow the same build, scale and draw steps
 * through GetGrapStressDiagram, CalcScaleStressDiagrams and FillSceneGrapStressDiagrams. Every
 * step shares the results settings of the wrapped FEM item: each build step overwrites the active
 * result property, and scaling, drawing and AddText read it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.Results;
using CI.SceneDrw2D;
using CI.Geometry3D;
using System.Windows;
using CI.GiCL2D;
using CI.Common.UnitConverters;
using CI.Math;
using CI.DataModel;
using System.Windows.Media;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Keeps no state besides the FEM item, so node coordinates, the analysis model and the results
	/// settings are read from it at the time of each call.
	/// </summary>
	public class ConItemWeldPresentation : IConItemWeldPresentation
    {
        /// <summary>
        /// Supplies the analysis model, with its nodes and their mapped coordinates, and the
        /// results settings that every method reads and the build methods overwrite.
        /// </summary>
        private IConItemFEM conItemFem;

        public ConItemWeldPresentation(IConItemFEM conItemFem)
		{
            this.conItemFem = conItemFem;
        }

        /// <summary>
        /// Draws one value label and reports whether it did. It returns false for a missing label
        /// or transform, and for a value that the active unit converter turns into zero within
        /// 1e-10; in those cases nothing is drawn.
        /// </summary>
        public static bool AddText(Scene2D ret, TextLocation txt, IResultsSettings myResultsSettings, Color ColorPen, double height)
        {
            if (txt == null || txt.lastmm44 == null) return false;

            bool ret2 = true;
            if (txt != null)
            {
                // The zero test uses the value as converted by the active property's unit, not the
                // raw value, so labels whose converted value is zero are left out.
                if (Extension.IsEqual((double)myResultsSettings.ActResultsProp.Unit.Convert(txt.Val, typeof(double), "double", null), 0, 1e-10))
                {
                    ret2 = false;
                }
            }
            else
            {
                return false;
            }

            // The anchor is moved from the label's local frame into global coordinates. The
            // drawing plane then uses global X as horizontal and global Z as vertical.
            IPoint3D pt1 = ((Matrix44)txt.lastmm44).TransformToGCS(txt.pt);
            System.Windows.Point ptg = new System.Windows.Point(pt1.X, pt1.Z);
            Scene2D.Pen pen = new Scene2D.Pen(ColorPen, -0.0001);
            Scene2D.TextAlign textAlign = Scene2D.TextAlign.bottom;

            // The sign is taken after the active property's multiplier, and the factor of 1 below
            // leaves it as is. A positive product aligns the text by its bottom; zero or negative
            // aligns it by its top.
            double val = txt.Val * myResultsSettings.ActResultsProp.Multiple;

            double yaxis = 1;

            if (val * yaxis > 0) textAlign = Scene2D.TextAlign.bottom;
            else textAlign = Scene2D.TextAlign.top;

            // Labels past 60 percent of the member length are right-aligned and the rest
            // left-aligned. For example, with memberLength 10, dx 7 exceeds 6 and is
            // right-aligned, while dx 6 is left-aligned.
            if (txt.dx > 0.6 * txt.memberLength) textAlign |= Scene2D.TextAlign.right;
            else textAlign |= Scene2D.TextAlign.left;

            bool ret3 = false;
            if (ret2)
            {
                // The text is formatted by the same converter, but with the label's own converter
                // name instead of the plain double format used for the zero test.
                string strValue = (string)myResultsSettings.ActResultsProp.Unit.Convert(txt.Val, typeof(string), txt.NameForConverter, null);
                ret.AddText(strValue, height, ptg, txt.Angle, textAlign, null, null);
                ret3 = true;
            }


            return ret3;
        }

        /// <summary>
        /// Metoda pro vykresleni diagramu svarových švů
        /// </summary>
		public void FillSceneGetGraphWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components)
        {
            // Draws each tuple into its own scene in list order, passing the tuple's stored weld
            // length as the start position of the diagram.
            for (int idx = 0; idx < listGraph.Count; idx++)
			{
                FillSceneGetGraphWeldDiagram(resWeldData, listGraph[idx].Item1, listGraph[idx].Item2, listGraph[idx].Item3);
            }
        }

        /// <summary>
        /// Metoda pro získání diagramů vnitřních sil pro svarové švy
        /// </summary>
        public void GetGraphWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components)
        {
            // Appends one tuple to listGraph per entry of components, in the same order. Once the
            // loop ends, the results settings hold the property of the last component.
            for (int idx = 0; idx < components.Count; idx++)
            {
                GetGraphWeldDiagram(resWeldData, listGraph, components[idx]);
            }
        }

        /// <summary>
        /// Metoda pro spočítání měřítka diagramů vn. síl pro svarové švy
        /// </summary>
        public void CalcScaleWeldDiagrams(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, List<int> components)
        {
            // Gathers the draw data of every tuple into one group so a single scale is computed
            // across all weld diagrams, with the first tuple's length as the reference length.
            // listGraph must not be empty, because reading its first element throws on an empty
            // list.
            IList<ICollection<IResultsBeamDrawData3D>> Diagram3DList = new List<ICollection<IResultsBeamDrawData3D>>();
            IList<IResultsBeamDrawData3D> list = new List<IResultsBeamDrawData3D>();
            for (int idx = 0; idx < listGraph.Count; idx++)
            {
                list.Add(listGraph[idx].Item3);
            }
            Diagram3DList.Add(list);

            ResultsGraph2D.CalcMinMaxFromMidlelength(listGraph[0].Item2, Diagram3DList, conItemFem.ResultsData.ResultsSettings);
        }

        /// <summary>
        /// Metoda pro získání "W přímek" reprezetující SW šev
        /// </summary>
        private ResultsBeamDrawData3D GetWeldDiagram(WeldCheckResData resWeldData, IResultsProperty rp, ref double possition, int component)
		{
            // Builds draw data for one weld component along the polyline from GetWeldLine3D, or
            // returns null when the analysis model has no nodes. possition is reset here and comes
            // back holding the running length across all weld items.
            if (conItemFem.AnalysisModel.Nodes.Any())
            {
                //cesta pro vykresleni vn sil -------------------------
                ResultsBeamDrawData3D rbd3 = new ResultsBeamDrawData3D(GetWeldLine3D(resWeldData), conItemFem.AnalysisModel, conItemFem.ResultsData, rp, false);

                rbd3.ColorLine = Colors.Black;
                rbd3.ColorFill = Colors.LightSkyBlue;


                possition = 0;
                foreach (var itemFe in resWeldData.ForcesAllItems)
                {
                    IDictionary<int, float[]> forceByPoint = itemFe.Value;
                    IDictionary<int, double> posByPoints = new Dictionary<int, double>();
                    IList<int> nodeIds = forceByPoint.Keys.ToList();
                    if (nodeIds.Any())
                    {
                        // A node's position is the running sum of straight distances between
                        // consecutive node ids in the dictionary's enumeration order. Segment
                        // lengths 2 and 3 give positions 0, 2 and 5. The sum is not reset between
                        // weld items, so the next item's first node takes the previous item's end
                        // position, and the gap between items adds no length.
                        for (int i = 0; i < nodeIds.Count - 1; i++)
                        {
                            int nodeId = nodeIds[i];
                            posByPoints.Add(nodeId, possition);
                            int nextNodeId = nodeIds[i + 1];

                            IPoint3D first = conItemFem.AnalysisModel.MapedNodes[nodeId];
                            IPoint3D second = conItemFem.AnalysisModel.MapedNodes[nextNodeId];
                            double distance = GeomOperation.Distance(first, second);

                            possition += distance;
                        }
                        //pridani posledniho bodu 
                        posByPoints.Add(nodeIds[nodeIds.Count - 1], possition);
                    }


                    foreach (KeyValuePair<int, float[]> forceAtPointData in forceByPoint)
                    {
                        int nodeId = forceAtPointData.Key;
                        double[] values = new double[1];
                        double[] values2 = new double[1];

                        double poseValue = 0;
                        // Every key of forceByPoint was given a position above, so this lookup
                        // finds each node of the current item.
                        if (posByPoints.TryGetValue(nodeId, out poseValue))
                        {
                            // Component 3 adds two points at the same position, element 4 first
                            // and then element 3, so its diagram holds two values per node. Every
                            // other component reads the single element whose index equals the
                            // component.
                            if (component == 3)
                            {
                                //VM
                                values[0] = forceAtPointData.Value[4];
                                rbd3.AddDx(poseValue); 
                                rbd3.AddPoint(0, values);

                                //Main_smax1 a Main_smax2
                                values2[0] = forceAtPointData.Value[3];
                                rbd3.AddDx(poseValue);
                                rbd3.AddPoint(0, values2);
                            }
                            else
                            {
                                values[0] = forceAtPointData.Value[component];
                                rbd3.AddDx(poseValue);  //aktualni pozice uzlu
                                rbd3.AddPoint(0, values); //aktualni hodnota v bode
                            }
                        }
                    }
                }
                return rbd3;
            }
            return null;
		}

        /// <summary>
        /// Chains the mapped coordinates of all weld nodes, item after item in enumeration order,
        /// into one polyline. A point equal to the one added just before it, such as a node ending
        /// one item and starting the next, is kept only once.
        /// </summary>
        private IPolyLine3D GetWeldLine3D(WeldCheckResData resWeldData)
		{
            IList<IPoint3D> pnts = new List<IPoint3D>();
            foreach(var itemFe in resWeldData.ForcesAllItems)
			{
                IDictionary<int, float[]> forceByPoint = itemFe.Value;
                IDictionary<int, double> posByPoints = new Dictionary<int, double>();
                IList<int> nodeIds = forceByPoint.Keys.ToList();

                if (nodeIds.Any())
                {
                    foreach (int nodeId in nodeIds)
                    {
                        IPoint3D point3D = conItemFem.AnalysisModel.MapedNodes[nodeId];
                        if (pnts.Any())
                        {
                            if (!point3D.Equals(pnts.Last()))
                            {
                                pnts.Add(point3D);
                            }                          
                        }
                        else
                        {
                            pnts.Add(point3D);
                        }  
                    }
                }                       
            }
            IPolyLine3D line3D = new PolyLine3D();
            // Each pair of neighbouring points becomes a straight segment. The first segment
            // starts the polyline and later ones are appended to it; with fewer than two points
            // the polyline has no segments.
            for (int i = 0; i < pnts.Count - 1; i++)
            {
                IPoint3D first = pnts[i];
                IPoint3D second = pnts[i + 1];

                ISegment3D seg = new LineSegment3D(first, second);
                if (line3D.Segments.Any())
                {
                    GeomOperation.Append(line3D, seg);
                }
                else
                {
                    line3D.Add(seg);
                }
            }

            return line3D;
        }

        /// <summary>
        /// Metoda pro vykresleni diagramů svarových švů do scény...
        /// </summary>
        private void FillSceneGetGraphWeldDiagram(WeldCheckResData resWeldData, Scene2D weldDiagram, double possition,
            IResultsBeamDrawData3D internalForcesBeamDrawData3D)
        {
            // This negative value is passed to AddText as the text height of every label in the
            // weld diagram; the stress diagram uses -0.003 instead.
            double scale = -0.0025;

            var textMin = new SortedList<ComparePair, TextLocation>();
            var textMax = new SortedList<ComparePair, TextLocation>();
            Result2DDrawingSettings drawSettings = new Result2DDrawingSettings()
            {
                UncoiledView = true,
                ScaleOfGraph = 5,
                Opacity = 0.7
            };

            // posCum is shared by reference between both draw calls below, so the second call
            // starts from whatever the first one leaves in it.
            double posCum = 0;
            // The diagram is drawn twice, once for each MinMaxMoon option, and each call collects
            // its labels into its own list, textMin first and then textMax.
            ResultsGraph2D.DrawOneBeamGraph(weldDiagram, conItemFem.AnalysisModel, conItemFem.ResultsData.ResultsSettings, internalForcesBeamDrawData3D, possition, 
                ref posCum, 0, MinMaxMoon.MaxPositive, TypeofColorsExtreme.All, textMin, drawSettings);
            
            ResultsGraph2D.DrawOneBeamGraph(weldDiagram, conItemFem.AnalysisModel, conItemFem.ResultsData.ResultsSettings, internalForcesBeamDrawData3D, possition,
                ref posCum, 0, MinMaxMoon.MaxNegative, TypeofColorsExtreme.All, textMax, drawSettings);

            var addedText = new List<TextLocation>();
            var maxExtreme = conItemFem.ResultsData.ResultsSettings.ResultsSettingsGlobal.Extreme;

            TextLocation locTextMin = null;
            TextLocation locTextMax = null;
            TextLocation locTextZero = null;

            // Picks single minimum, maximum and zero label locations out of both lists; each one
            // is checked for null before use.
            ResultsGraph2D.GetMinMaxTextLocation(conItemFem.ResultsData.ResultsSettings, textMin, textMax, out locTextMin, out locTextMax, out locTextZero);

            // In MinMax mode only those three labels are drawn. Both lists are then rebuilt to
            // hold just them, with the zero label stored in textMax under key (0,1) so it does not
            // collide with the maximum's (0,0) key, since SortedList throws on a duplicate key.
            if (conItemFem.ResultsData.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.MinMax)
            {
                bool vyp = false;
                textMin.Clear();
                textMax.Clear();

                if (locTextMin != null)
                {
                    vyp = AddText(weldDiagram, locTextMin, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale) ? true : vyp;
                }

                if (locTextMax != null)
                {
                    vyp = AddText(weldDiagram, locTextMax, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale) ? true : vyp;
                }

                if (locTextZero != null)
                {
                    vyp = AddText(weldDiagram, locTextZero, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale) ? true : vyp;
                }

                if (locTextMin != null)
                    textMin.Add(new ComparePair(0, 0), locTextMin);

                if (locTextMax != null)
                    textMax.Add(new ComparePair(0, 0), locTextMax);

                if (locTextZero != null)
                    textMax.Add(new ComparePair(0, 1), locTextZero);
            }
            else
            {
                // In other modes every collected label is drawn, except one whose (Id, dx) pair
                // has already been drawn. Minimum labels get quadrant 3 and maximum labels get
                // quadrant 1.
                var addedText2 = new SortedList<ComparePairD, TextLocation>();
                foreach (var text in textMin.Values)
                {
                    if (text != null)
                    {
                        text.quadrant = 3;
                            var key = new ComparePairD(text.Id, text.dx);
                            if (!addedText2.ContainsKey(key))
                            {
                                AddText(weldDiagram, text, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale);
                                addedText2.Add(key, text);
                            }
                    }
                }

                // With the All setting, the record of drawn labels is cleared, so a maximum label
                // at the same Id and dx as a minimum label is still drawn. Under any other setting
                // it is skipped.
                if (conItemFem.ResultsData.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.All)
                {
                    addedText2.Clear();
                }

                foreach (var text in textMax.Values)
                {
                    if (text != null)
                    {
                        text.quadrant = 1;
                            var key = new ComparePairD(text.Id, text.dx);
                            if (!addedText2.ContainsKey(key))
                            {
                                AddText(weldDiagram, text, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale);
                                addedText2.Add(key, text);
                            }
                    }
                }


            }
        }

        /// <summary>
        /// Builds the weld diagram for one component and appends it with an empty scene and the
        /// total weld length. Its draw data is null when the analysis model has no nodes.
        /// </summary>
        private void GetGraphWeldDiagram(WeldCheckResData resWeldData, List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> listGraph, 
            int component)
        {
            LengthConverter converter = new CI.Common.UnitConverters.F_LConverter();
            IResultsProperty rp = new ResultsProperty("Vz", "Vz", 2, converter, 1, GraphDirection.Z); //vlastnost, kterou vykreslí do prutu

            // Component 3 replaces the F_LConverter property with one that uses a StressConverter;
            // every other component keeps the default.
            if (component == 3)
            {
                StressConverter converterVM = new StressConverter();
                rp = new ResultsProperty("Vz", "Vz", 3, converterVM, 1, GraphDirection.Z); //vlastnost, kterou vykreslí do prutu
            }

            // Stored as the active property, so later scaling, drawing and AddText labels use its
            // unit and multiplier.
            conItemFem.ResultsData.ResultsSettings.ActResultsProp = rp;

            double possition = 0;

            ResultsBeamDrawData3D weldSW = this.GetWeldDiagram(resWeldData, rp, ref possition, component);

            Scene2D weldDiagram = new Scene2D();
            

            listGraph.Add(new Tuple<Scene2D, double, IResultsBeamDrawData3D>(weldDiagram, possition, weldSW));
        }

        /// <summary>
        /// Metoda pro ziskani 3D vykresleni vnitrni udskokovosti
        /// </summary>
        public IResultsBeamDrawData3D GetGrapStressDiagram(List<double[]> resData, int component)
        {
            // Each resData entry holds a position at index 0 and a value at index 1. The entries
            // become the points of one diagram along a straight line on the X axis.
            LengthConverter converter = new CI.Common.UnitConverters.F_LConverter();
            IResultsProperty rp = new ResultsProperty("Vz", "Vz", 2, converter, 1, GraphDirection.Z); //vlastnost, kterou vykreslí do prutu
            // As in the weld path, component 3 uses a StressConverter property, and the choice is
            // stored as the active property for scaling and labelling.
            if (component == 3)
            {
                StressConverter converterVM = new StressConverter();
                rp = new ResultsProperty("Vz", "Vz", 3, converterVM, 1, GraphDirection.Z); //vlastnost, kterou vykreslí do prutu
            }

            conItemFem.ResultsData.ResultsSettings.ActResultsProp = rp;
            ResultsBeamDrawData3D stressResult = new ResultsBeamDrawData3D(GetStressLine3D(resData), conItemFem.AnalysisModel, conItemFem.ResultsData, rp, false);

            stressResult.ColorLine = Colors.Black;
            stressResult.ColorFill = Colors.LightSkyBlue;

            // Adds one point per entry in list order: its position first, then its single value.
            for (int idx = 0; idx < resData.Count; idx++)
            {
                double pose = resData[idx][0];
                double[] values = new double[1] { resData[idx][1] };

                stressResult.AddDx(pose);
                stressResult.AddPoint(0, values);
            }

            return stressResult;
        }

        /// <summary>
        /// Places each position on the global X axis at (pos, 0, 0), so the polyline runs through
        /// the positions of resData in list order.
        /// </summary>
        private IPolyLine3D GetStressLine3D(List<double[]> resData)
        {
            List<IPoint3D> pnts = new List<IPoint3D>();
            for (int i = 0; i < resData.Count; i++)
            {
                IPoint3D point3D = new Point3D(resData[i][0], 0, 0);
                pnts.Add(point3D);
            }

            return GeomOperation.GetPolylineFromPointList(pnts);
        }
        
        /// <summary>
        /// Metoda pro vykresleni diagramu napatí do scény
        /// </summary>
        public void FillSceneGrapStressDiagrams(IResultsBeamDrawData3D stressDiagram, Scene2D scene, List<int> components)
        {
            // Draws a stress diagram starting at position 0 and labels it the way the non-MinMax
            // branch of the weld drawing does: every label, with duplicates by (Id, dx) drawn
            // once.
            var textMin = new SortedList<ComparePair, TextLocation>();
            var textMax = new SortedList<ComparePair, TextLocation>();
            Result2DDrawingSettings drawSettings = new Result2DDrawingSettings()
            {
                UncoiledView = true,
                ScaleOfGraph = 5,
                Opacity = 0.7
            };

            double possition = 0;
            double posCum = 0;
            ResultsGraph2D.DrawOneBeamGraph(scene, conItemFem.AnalysisModel, conItemFem.ResultsData.ResultsSettings, stressDiagram, possition,
                ref posCum, 0, MinMaxMoon.MaxPositive, TypeofColorsExtreme.All, textMin, drawSettings);

            ResultsGraph2D.DrawOneBeamGraph(scene, conItemFem.AnalysisModel, conItemFem.ResultsData.ResultsSettings, stressDiagram, possition,
                ref posCum, 0, MinMaxMoon.MaxNegative, TypeofColorsExtreme.All, textMax, drawSettings);

            double scale = -0.003;

            TextLocation locTextMin = null;
            TextLocation locTextMax = null;
            TextLocation locTextZero = null;

            ResultsGraph2D.GetMinMaxTextLocation(conItemFem.ResultsData.ResultsSettings, textMin, textMax, out locTextMin, out locTextMax, out locTextZero);

            var addedText2 = new SortedList<ComparePairD, TextLocation>();
            foreach (var text in textMin.Values)
            {
                if (text != null)
                {
                    text.quadrant = 3;
                    var key = new ComparePairD(text.Id, text.dx);
                    if (!addedText2.ContainsKey(key))
                    {
                        AddText(scene, text, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale);
                        addedText2.Add(key, text); 
                    }
                }
            }
            
            // With the All setting, a maximum label that shares Id and dx with an already drawn
            // minimum label is still drawn; under any other setting it is skipped.
            if (conItemFem.ResultsData.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.All)
            {
                addedText2.Clear();
            }
            foreach (var text in textMax.Values)
            {
                if (text != null)
                {
                    text.quadrant = 1;
                    var key = new ComparePairD(text.Id, text.dx);
                    if (!addedText2.ContainsKey(key))
                    {
                        AddText(scene, text, conItemFem.ResultsData.ResultsSettings, Colors.Black, scale);
                        addedText2.Add(key, text);
                    }
                }
            }
        }

        /// <summary>
        /// Metoda pro výpočet merika (scale) vnitřní odskokovosti
        /// </summary>
        public void CalcScaleStressDiagrams(List<double[]> resData, IResultsBeamDrawData3D stressData)
        {
            // An empty resData leaves the scale untouched. Otherwise the last entry's position is
            // the reference length: entries at 0, 0.1 and 0.25 give 0.25.
            if (resData.Count > 0)
            {
                IList<ICollection<IResultsBeamDrawData3D>> Diagram3DList = new List<ICollection<IResultsBeamDrawData3D>>();
                IList<IResultsBeamDrawData3D> list = new List<IResultsBeamDrawData3D>();
                list.Add(stressData);
                Diagram3DList.Add(list);

                double length = resData.Last()[0];

                ResultsGraph2D.CalcMinMaxFromMidlelength(length, Diagram3DList, conItemFem.ResultsData.ResultsSettings);

            }
        }    
	}
}
