/*
 * Draws an envelope of topology-optimization compression/tension values over the 2D plate mesh of
 * the selected member parts. A first pass over the density indexes gathers each part's result
 * elements, turns each client node's three values into one signed value through the result type,
 * and keeps per node the value of largest magnitude. The first density index alone also supplies
 * threshold values. A second pass builds vertex values for each part's plate elements, zeroing
 * nodes below half the first-index peak and tracking the magnitude range. Node coordinates are
 * then transformed by the matrix when it is not identity, and everything goes to the layer drawing
 * call.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.Presentation2D;
using GALVENO.Presenter;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Results;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using RMACompAnalysisModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;


namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Класс для вывода сводной плотности материала конструкции
    /// </summary>
    public static partial class DRResult2DPresenter
    {

        /// <summary>
        /// Отрисовка сводной плотности материала конструкции
        /// </summary>
        /// <param name="scene">Сцена для отрисовки</param>
        /// <param name="model">Модель пользователя</param>
        /// <param name="result">Результаты расчета</param>
        /// <param name="parts">Строительные объекты выбранные для показа плотности</param>
        /// <param name="densityIndexes">Индексы плотности, которые необходимо отобразить на чертеже</param>
        public static void DrawDesignTopoDensityCompressionTensionEnvelope2(
            Scene2D scene, 
            IDRModel2D model, 
            DRDResultTopologyOptimization result, 
            IList<MemberPart2D> parts,
            Matrix matrix,      
            IList<int> densityIndexes,
            bool onlyCheckedParts, 
            TypeOfTopoResult resultType, 
            out Scene2D sceneLegend 
            )
        {
            // Assigned before any check because an out parameter must be set on every return path;
            // each guard below returns without drawing anything.
            sceneLegend = null;
            if (scene == null) return;
            if ((model == null) || (parts == null)) return;
            if (result == null) return;
            if ((densityIndexes == null) || (densityIndexes.Count == 0)) return;
            // Running min and max of absolute vertex values, updated in the second pass; if no
            // element gets values they reach the drawing call still at +infinity and -infinity.
            double MinMax = double.PositiveInfinity;
            double MaxMax = double.NegativeInfinity;
            Dictionary<int, ElementValuesBase> Values = new Dictionary<int, ElementValuesBase>();
            List<IAnalysisElemBase> ElemPresented = new List<IAnalysisElemBase>();
            // Without filtering this refers to the caller's list itself, not a copy.
            IList<MemberPart2D> CheckedParts = parts;
            if (onlyCheckedParts)
            {
                CheckedParts = parts.Where(p => p.IsChecked).ToList();
            }
            // Maps each result element id to its part's staining index; a later density index
            // overwrites an id already seen.
            Dictionary<int, int> mapComplex = new Dictionary<int, int>();
            // Built from the full part list, so every checked part is looked up in it; the indexer
            // below throws if a part has no entry.
            IDictionary<MemberPart2D, int> partsStainingAreaPlatesIndexes = DRDResultPartPresenter2.MakePartsStainingAreaPlatesIndexes(parts);
            List<ResultElement2D> allResultElement2D = new List<ResultElement2D>();
            // Node id to the signed value of largest magnitude found so far across the density
            // indexes.
            Dictionary<int, double> activeValues = new Dictionary<int, double>();
            // Filled only from the first density index: id to the first value of each result
            // entry, later looked up by vertex id against the threshold.
            Dictionary<int, double> weightedEnvelope = new Dictionary<int, double>();
            int i = 0;
            foreach (int nDensityIndex in densityIndexes)
            {
                foreach (MemberPart2D part in CheckedParts)
                {
                    var resultElements2D = result.GetResultElement2D(part, nDensityIndex);
                    if (resultElements2D != null)
                    {
                        var partIndex = partsStainingAreaPlatesIndexes[part];
                        foreach (ResultElement2D resultElement in resultElements2D)
                        {
                            mapComplex[resultElement.Element.Id] = partIndex;
                        }
                        // This list is never cleared, so each later index re-examines the elements
                        // of all earlier indexes too.
                        allResultElement2D.AddRange(resultElements2D);
                    }
                    if (i != 0) continue;
                    var resultElements = result.GetResultValues(part, densityIndexes[0]);
                    if (resultElements == null) continue;
                    foreach (var resultElement in resultElements)
                    {
                        weightedEnvelope[resultElement.Id] = resultElement.Values[0];
                    }
                }
                Geometry.MaxMinElem(allResultElement2D, mapComplex, out ResultElement2DNode min, out ResultElement2DNode max);

                // This branch runs while nothing is recorded yet and stores each node value
                // outright, so a node repeated within that pass keeps its last value.
                if (activeValues.Count == 0)
                {
                    foreach (var activeElem in allResultElement2D)
                    {
                        foreach (ResultElement2DNode clientNode in activeElem.ClientNodes)
                        {
                            var v = new MainValues(clientNode.Values[0], clientNode.Values[1], clientNode.Values[2]);
                            double d = resultType.CalculateTopoCompressionTensionValue(v);
                            activeValues[clientNode.Id] = d;
                        }
                    }
                }
                else
                {
                    foreach (var activeElem in allResultElement2D)
                    {
                        foreach (ResultElement2DNode clientNode in activeElem.ClientNodes)
                        {
                            var v = new MainValues(clientNode.Values[0], clientNode.Values[1], clientNode.Values[2]);
                            double d = resultType.CalculateTopoCompressionTensionValue(v);
                            if (activeValues.TryGetValue(clientNode.Id, out double nodeValue))
                            {
                                // The winner keeps its sign: with a stored -5, a new 3 is ignored
                                // while a new -7 replaces it.
                                if (Math.Abs(d) > Math.Abs(activeValues[clientNode.Id]))
                                    activeValues[clientNode.Id] = d;
                            }
                            else
                            {
                                activeValues[clientNode.Id] = d;
                            }
                        }
                    }
                }
                i++;
            }
            // Threshold is half of the largest first-case value (not its absolute value). It is 0
            // if weightedEnvelope is empty, for example when no checked part returned
            // result values for the first index. Example: a peak of 8 gives 4, so any node whose
            // first-case value is below 4 is drawn as zero.
            double maxAbsEnvelope = weightedEnvelope.Values.DefaultIfEmpty(0).Max() * 0.5;
            foreach (MemberPart2D part in CheckedParts)
            {
                IList<IFemElement2D> presentedElems = null;
                // Elements come from the result's own per-part mesh lookup, not from
                // allResultElement2D; a part missing there is skipped.
                bool isPresented = result.PlateTriangles.ElementsInParts.TryGetValue(part.Id, out presentedElems);
                bool isConcretePresented = result.PlateTriangles.ConcreteElementsInParts.TryGetValue(part.Id, out IList<IFemElement2DPoly> presentedConcreteElems);
                if (isPresented)
                {
                    // Every element of the part is drawn as geometry, even if it is later left out
                    // of Values.
                    ElemPresented.AddRange(presentedElems);
                    // Выводим точки
                    foreach (IFemElement2D tri in presentedElems)
                    {
                        ElementValues vals = new ElementValues();
                        double v = activeValues[tri.Vertex1.Id];
                        // A vertex whose first-index value is below the threshold gets 0 instead
                        // of its envelope value; both dictionary lookups throw if the vertex id is
                        // absent.
                        vals.SetValue(0, DRDResultPartPresenter2.GetNodeValue(tri.Vertex1.Id, weightedEnvelope[tri.Vertex1.Id] < maxAbsEnvelope ? 0 : v));
                        MinMax = Math.Min(MinMax, Math.Abs(vals.GetValue(0)));
                        MaxMax = Math.Max(MaxMax, Math.Abs(vals.GetValue(0)));
                        v = activeValues[tri.Vertex2.Id];
                        vals.SetValue(1, DRDResultPartPresenter2.GetNodeValue(tri.Vertex2.Id, weightedEnvelope[tri.Vertex2.Id] < maxAbsEnvelope ? 0 : v));
                        MinMax = Math.Min(MinMax, Math.Abs(vals.GetValue(1)));
                        MaxMax = Math.Max(MaxMax, Math.Abs(vals.GetValue(1)));
                        v = activeValues[tri.Vertex3.Id];
                        vals.SetValue(2, DRDResultPartPresenter2.GetNodeValue(tri.Vertex3.Id, weightedEnvelope[tri.Vertex3.Id] < maxAbsEnvelope ? 0 : v));
                        MinMax = Math.Min(MinMax, Math.Abs(vals.GetValue(2)));
                        MaxMax = Math.Max(MaxMax, Math.Abs(vals.GetValue(2)));
                        // A fourth vertex value is set only for quadrilaterals, read through the
                        // quad interface.
                        if (tri.IsQuadrilateral)
                        {
                            v = activeValues[(tri as IFemElement2DQuad).Vertex4.Id];
                            vals.SetValue(3, DRDResultPartPresenter2.GetNodeValue((tri as IFemElement2DQuad).Vertex4.Id, weightedEnvelope[(tri as IFemElement2DQuad).Vertex4.Id] < maxAbsEnvelope ? 0 : v));
                            MinMax = Math.Min(MinMax, Math.Abs(vals.GetValue(3)));
                            MaxMax = Math.Max(MaxMax, Math.Abs(vals.GetValue(3)));
                        }
                        // The element gets values only when some vertex magnitude reaches 1e-9;
                        // for a triangle the last term is false, so only three vertices count.
                        // Values.Add throws if the same element id comes up twice.
                        if (!(Math.Abs(vals.GetValue(0)) < 0.000000001) || !(Math.Abs(vals.GetValue(1)) < 0.000000001) || !(Math.Abs(vals.GetValue(2)) < 0.000000001) || !(tri.IsQuadrilateral ? Math.Abs(vals.GetValue(3)) < 0.000000001 : true))
                            Values.Add(tri.Id, vals);
                    }

                    // Concrete polygon elements are checked only for parts that also have plate
                    // elements, and their presence aborts the whole drawing.
                    if (isConcretePresented)
                        throw new NotSupportedException();
                }
            }
            IDictionary<int, IPoint3D> nodesP = null;
            IDictionary<int, IPoint3D> nodesS = null;
            // With an identity matrix points are used as stored and vertices are copied into new
            // Point3D objects; ToDictionary throws on repeated ids.
            if (matrix.IsIdentity)
            {
                nodesP = result.PlateTriangles.Points.ToDictionary(p => p.Id, p => p);
                nodesS = result.PlateTriangles.Vertices.ToDictionary<IVertex, int, IPoint3D>(p => p.Id, p => { return new Point3D(p.X, p.Y, p.Z); });
            }
            else
            {
                // Applies the full 2D affine transform to X and Y and keeps Z; a pure offset of
                // (10, 0) moves (1, 2, z) to (11, 2, z).
                Func<IPoint3D, IPoint3D> transformPoint = p => { System.Windows.Point pv = matrix.Transform(new System.Windows.Point(p.X, p.Y)); return new Point3D(pv.X, pv.Y, p.Z); };
                nodesP = result.PlateTriangles.Points.ToDictionary(p => p.Id, transformPoint);
                nodesS = result.PlateTriangles.Vertices.ToDictionary(p => p.Id, transformPoint);
            }

            // Receives both node maps, all presented elements, the per-element vertex values and
            // the magnitude range found above.
            DrawModelCompressionTensionLight.DrawLayerAsBackExtended(scene, nodesP, nodesS, ElemPresented, Values, MinMax, MaxMax, 1d, false, 16);
        }
    }
}
