/*
 * Draws the design stresses of 2D members into a scene as a hybrid picture, with tension shown as
 * arrows and pressure shown as a colored element mesh. DrawDesignStressHybrid gathers element
 * stresses for every part and calculation case. For each element it picks the largest positive X
 * and the most negative Y over all nodes and cases, and keeps only those past the tension and
 * pressure limits. Pressure values feed a mesh presentation whose color range runs from the lowest
 * pressure to the highest tension, with a matching legend returned through sceneLegend. Tension
 * values feed a TenzorPresenter2D that is added to the scene.
 */
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.Presentation2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;

using SyneLin.DRDesign;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.DRDesignCalculator.Result;
using CI.BasicTypes.Operations;
using CI.Math;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {


        /// <summary>
        /// The limits are thresholds: an arrow needs tension X above limitTensionValue, and an
        /// element is colored when the magnitude of its pressure Y is not below limitPressureValue.
        /// sceneLegend stays null whenever the method returns early, and scale and transparency go
        /// straight to the presenters.
        /// </summary>
        public static void DrawDesignStressHybrid(Scene2D scene, IDRModel2D model, DRDResultLinear result,
            IList<MemberPart2D> parts, Matrix matrix,
            IList<DRCalcCase> calcCases,
            double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, double transparency, out Scene2D sceneLegend)
        {
            // Set first because an out parameter must be assigned before any of the early returns
            // below.
            sceneLegend = null;

            if (scene == null)
            {
                return;
            }
            IList<MemberPart2D> drawParts = parts;

            if (onlyCheckedParts)
            {
                drawParts = parts.Where(part => part.Check).ToList();
            }

            if (model == null || drawParts == null)
            {
                return;
            }

            if (result == null)
            {
                return;
            }

            // Vertices keyed by WebId, handed to GetElementVectorValue for placing arrows;
            // ToDictionary throws if two vertices share a WebId.
            Dictionary<int, IPoint3D> allPoints = result.Model.VerticesList().ToDictionary(x => x.WebId,
                x => (IPoint3D)x);


            // One list per calculation case, in calcCases order, each holding the elements of all
            // drawn parts for that case.
            List<List<ResultElement2D>> allElemValues = new List<List<ResultElement2D>>();
            // True only while the first part is processed, so exactly calcCases.Count lists are
            // created. With no cases no lists exist, and the element loop below never runs.
            bool isFirstCase = true;
            foreach (MemberPart2D part in drawParts)
            {
                var partValues = calcCases.Select(calcCase => result.AllElementStressesOnPart(part, calcCase.Id)).ToList();
                // A part is kept only if every case returned stresses, which keeps the per-case
                // lists aligned by index for the element loop below.
                bool allCasesHaveValues = partValues.All(values => values != null);
                for (int iCase = 0; iCase < calcCases.Count; ++iCase)
                {
                    if (isFirstCase)
                    {
                        allElemValues.Add(new List<ResultElement2D>());
                    }
                    var elemVal = partValues[iCase];
                    if (allCasesHaveValues)
                    {
                        allElemValues[iCase].AddRange(elemVal);
                    }
                }
                isFirstCase = false;
            }
            var arrows = new List<KeyValuePair<System.Windows.Point, IList<TenzorData>>>();
            var elements = new List<IAnalysisElemBase>();
            var elemValuesDict = new Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>();

            StressConverter stressConverter = new StressConverter();


            // Start at opposite infinities so the first accepted value sets them; they are reset
            // to 0 later if no element passed its limit.
            double maxAbsValue = Double.NegativeInfinity;
            double minAbsValue = Double.PositiveInfinity;

            // NaN marks that no arrow has been added yet; the presenter then gets 1 as its
            // maximum.
            double maxArrowValue = Double.NaN;

            System.Windows.Point arrowPoint = default(System.Windows.Point);

            // Walks the elements of case 0 and reads the same index in the other cases. This
            // relies on every case returning the same elements in the same order. A part whose
            // stresses came back null in any case is left out of every case.
            for (int iElem = 0; allElemValues.Count > 0 && iElem < allElemValues[0].Count; ++iElem)
            {
                ResultElement2D elemValues = allElemValues[0][iElem];
                MainValues arrowValues = null;
                MainValues tenzorValues = null;

                // Elements without ElemData get neither an arrow nor a color.
                if (elemValues.ElemData != null)
                {
                    for (int iCase = 0; iCase < allElemValues.Count; ++iCase)
                    {
                        IList<ResultElement2DNode> node2D = allElemValues[iCase][iElem].Nodes;


                        foreach (var nodeValues in node2D)
                        {
                            // X is treated as tension and Y as pressure. Example: over all nodes
                            // and cases, X values 0.5, 2.0 and -1.0 give arrowValues with X 2.0,
                            // and Y values -3.0 and -1.0 give tenzorValues with Y -3.0. Values
                            // within 1e-10 of zero, or of the current pick, do not count.
                            var mainValues = new MainValues(nodeValues[0], nodeValues[1], nodeValues[2]);
                            if (MathOperations.GreaterFloats(mainValues.X, 0, 1e-10f))
                            {
                                if (arrowValues == null || MathOperations.GreaterFloats(mainValues.X, arrowValues.X, 1e-10f))
                                {
                                    arrowValues = mainValues;
                                }
                            }
                            if (MathOperations.LessFloats(mainValues.Y, 0, 1e-10f))
                            {
                                if (tenzorValues == null || MathOperations.LessFloats(mainValues.Y, tenzorValues.Y, 1e-10f))
                                {
                                    tenzorValues = mainValues;
                                }
                            }
                        }
                    }
                    float tensorValuePressure = 0;

                    if (arrowValues != null)
                    {
                        double value = arrowValues.X;

                        // Strict comparison, so a tension equal to the limit draws no arrow.
                        if (value > limitTensionValue)
                        {
                            // arrowPoint is passed by ref, and the arrow is placed at the value it
                            // holds after this call. Item1 of the returned tuple feeds only the
                            // arrow scale, while the arrow length uses the absolute X.
                            var tuple = GetElementVector.GetElementVectorValue(elemValues.ElemData, result.Model.FemModel, allPoints, ref arrowPoint);
                            if (Double.IsNaN(maxArrowValue))
                            {
                                maxArrowValue = tuple.Item1;
                            }
                            else
                            {
                                maxArrowValue = Math.Max(maxArrowValue, tuple.Item1);
                            }
                            arrows.Add(new KeyValuePair<System.Windows.Point, IList<TenzorData>>(
                                arrowPoint, new List<TenzorData>() { new TenzorData(arrowValues.Angle, (double)Math.Abs(arrowValues.X)) }));

                            // The top of the mesh color range is the largest drawn tension, even
                            // though tension itself is drawn as arrows.
                            maxAbsValue = Math.Max(maxAbsValue, arrowValues.X);
                        }

                    }
                    if (tenzorValues != null)
                    {
                        tensorValuePressure = (float)tenzorValues.Y;


                        // Written as a negated less-than, so a NaN pressure also passes. Example:
                        // with a limit of 2, Y -3 gives magnitude 3, which is not below 2, so the
                        // element is colored; Y -1.5 is skipped.
                        if (!(Math.Abs(tensorValuePressure) < limitPressureValue))
                        {
                            // Pressure is negative, so the minimum is the strongest pressure and
                            // becomes the bottom of the color range.
                            minAbsValue = Math.Min(minAbsValue, tensorValuePressure);

                            elements.Add(elemValues.ElemData);
                            CI.GraphicModel.Mesh.ElementValuesBase elemValuesBase = null;

                            IFemElement2D elem2D = elemValues.ElemData as IFemElement2D;
                            if (elem2D != null)
                            {
                                elemValuesBase = new ElementValues();

                                // Each node goes into the corner slot whose vertex id matches, and
                                // a node matching none falls into slot 0. Every node gets the same
                                // pressure value, so the element is drawn in one color.
                                for (int i = 0; i < elemValues.Nodes.Count; i++)
                                {

                                    int vertexId = elemValues.Nodes[i].VertexId;

                                    int iIndex = 0;
                                    if (elem2D.Vertex1Id == vertexId)
                                    {
                                        iIndex = 0;
                                    }
                                    else if (elem2D.Vertex2Id == vertexId)
                                    {
                                        iIndex = 1;
                                    }
                                    else if (elem2D.Vertex3Id == vertexId)
                                    {
                                        iIndex = 2;
                                    }
                                    else if (elem2D.Vertex4Id == vertexId)
                                    {
                                        iIndex = 3;
                                    }

                                    elemValuesBase.Add(iIndex, new TenzorData(vertexId, tensorValuePressure));


                                }
                            }
                            else if (elemValues.ElemData is IFemElement2DPoly)
                            {
                                // The first node is the center node, so the remaining Count - 1
                                // nodes fill slots from 0 upward.
                                elemValuesBase = new ElementPolyValues(elemValues.Nodes.Count - 1);

                                for (int i = 0; i < elemValues.Nodes.Count; i++)
                                {

                                    int vertexId = elemValues.Nodes[i].VertexId;
                                    if (i == 0)
                                    {
                                        ((ElementPolyValues)elemValuesBase).AddCenterNodeTenzorData(new TenzorData(vertexId, tensorValuePressure));
                                    }
                                    else
                                    {
                                        elemValuesBase.Add(i - 1, new TenzorData(vertexId, tensorValuePressure));
                                    }
                                }
                            }



                            // Dictionary.Add throws if two accepted elements share an element Id.
                            elemValuesDict.Add(elemValues.ElemData.Id, elemValuesBase);
                        }
                    }
                }
            }

            Dictionary<int, IPoint3D> elem2D3DDict = null;
            Dictionary<int, IPoint3D> elem2DVertexDict = null;

            // With an identity matrix the points are used as they are. Otherwise X and Y go
            // through the matrix and Z is kept, all cast to float.
            if (MatrixTools.IsEye(ref matrix))
            {
                elem2D3DDict = result.Model.ElementVertices().ToDictionary(x => x.WebId, x => x);
                elem2DVertexDict = result.Model.VerticesList().ToDictionary(x => x.WebId, x => (IPoint3D)x);
            }
            else
            {
                Func<IPoint3D, IPoint3D> func = (IPoint3D pt) =>
                {
                    Point p = matrix.Transform(new Point(pt.X, pt.Y));
                    return new Point3D((float)p.X, (float)p.Y, (float)pt.Z);
                };
                elem2D3DDict = result.Model.ElementVertices().ToDictionary(x => x.WebId, func);
                elem2DVertexDict = result.Model.VerticesList().ToDictionary(x => x.WebId, func);
            }
            // No value passed its limit, so a zero bound keeps infinities away from the mesh and
            // legend.
            if (double.IsInfinity(maxAbsValue))
            {
                maxAbsValue = 0;
            }
            if (double.IsInfinity(minAbsValue))
            {
                minAbsValue = 0;
            }

            SceneMethods.ElementMesh2DPresentation(scene, elem2D3DDict, elem2DVertexDict, elements, elemValuesDict,
                minAbsValue, maxAbsValue, transparency, false, 16);

            // The legend title appends the unit text that the converter returns for the value 1.
            sceneLegend = EquipmentLegend.BuildRainbowLegend(minAbsValue, maxAbsValue, stressConverter,
                "Stress " + stressConverter.Convert(1d, typeof(string), "unit", null),
                String.Empty, false, -0.005, 16, false);

            var nPresentation = new TenzorPresenter2D(arrows, double.IsNaN(maxArrowValue) ? 1 : maxArrowValue,
                scale, TenzorPallete.PaletteBlueRed6, double.PositiveInfinity, double.NegativeInfinity, -3E-4,
                transparency);

            nPresentation._forceDefaultValue = true;
            scene.AddElement(nPresentation);

            // Member outlines and other scene elements are drawn only when the localizer
            // dictionary holds the img_Anchor key. This call gets the unfiltered parts together
            // with onlyCheckedParts.
            if (Localizer._dictionary.Contains("img_Anchor", StringComparer.InvariantCulture))
            {
                SceneMethods.Scene2DElements(scene, model, result, parts, true, true, matrix, onlyCheckedParts);
            }
        }

    }
}
