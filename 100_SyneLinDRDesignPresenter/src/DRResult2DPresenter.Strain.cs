/*
 * Builds the 2D strain and coefficient result views for a nonlinear design result and adds them to
 * the given scenes. DrawStrain gathers per-part element results for the chosen increment and
 * records, for each scene, which analysis elements belong to it. It then searches the extremes for
 * the chosen surface location, derives a palette range and hands everything to BuildResultScene,
 * which returns the legend scene. Component strains, principal strains, Eps2Eq, the Kc/Rfe/Rft
 * coefficients and equivalent strain each take their own branch that ends in a return, and any
 * other value kind throws NotSupportedException. When arrows are requested, principal strain
 * directions are turned into TenzorPresenter2D overlays, sized from the scene bounds and from mean
 * values of the last increment.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation2D.Extensions;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using CI.Wpf.Controls.Converters;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using AnalysisModel;
using SyneLin.DRDesignPresenter.Properties;

namespace SyneLin.DRDesignPresenter {
    /// <summary>
    /// The DR result2 d presenter.
    /// </summary>
    public static partial class DRResult2DPresenter {
        /// <summary>
        /// The draw strain.
        /// </summary>
        /// <param name="scenes">
        /// The scenes.
        /// </param>
        /// <param name="valueStrain">
        /// The value strain.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="arrows">
        /// The arrows.
        /// </param>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <param name="matrix">
        /// The matrix.
        /// </param>
        /// <param name="increment">
        /// The increment.
        /// </param>
        /// <param name="onlyCheckedParts">
        /// The only checked parts.
        /// </param>
        /// <param name="paletteType">
        /// The palette type.
        /// </param>
        /// <param name="useCSA">
        /// The use csa.
        /// </param>
        /// <param name="csaRadius">
        /// The csa radius.
        /// </param>
        /// <param name="csaMinRatioRadius">
        /// The csa min ratio radius.
        /// </param>
        /// <param name="sceneLegend">
        /// The scene legend.
        /// </param>
        public static void DrawStrain(
            IDictionary<Scene2D, IList<MemberPart2D>> scenes,
            TypeValueStrains2D valueStrain,
            TypeLocationResult2D location,
            bool arrows,
            IDRModel2D model,
            IDRDResultNonLinear result,
            Matrix matrix,
            int increment,
            bool onlyCheckedParts,
            PaletteType paletteType,
            bool useCSA,
            double csaRadius,
            double csaMinRatioRadius,
            out Scene2D sceneLegend) {
            // Assigned before any early return, so the out parameter is set on every exit and
            // callers get null when nothing was drawn.
            sceneLegend = null;
            if (scenes == null) {
                return;
            }

            // Flattens the part lists of all scenes and drops duplicates, so a part shown in
            // several scenes is queried for results only once.
            var parts = scenes.SelectMany(x => x.Value).Distinct();
            var analysisParts = parts;
            // With onlyCheckedParts, only parts whose IsChecked is true are analysed. The filter
            // is materialised with ToList, so the later loops and the palette and mean-value
            // queries all see one fixed set. Otherwise every distinct part is used.
            if (onlyCheckedParts) {
                analysisParts = parts.Where(x => x.IsChecked).ToList();
            }

            // A missing model, part set or result leaves every scene untouched and sceneLegend
            // null.
            if (model == null || analysisParts == null) {
                return;
            }

            if (result == null) {
                return;
            }

            // Maps each analysis vertex ID to its local coordinates. GetPointTransf uses this map
            // with the model points to place arrows, and the CSA extreme search receives it too.
            // ToDictionary throws if two vertices share an ID.
            var vertexesSpace = result.AnalysisModel.Vertices
                .ToDictionary(x => x.ID, x => x.LocalCoordinates);
            // Collects the result elements of all analysed parts in part order. Every branch fills
            // it before the extreme search and the scene build.
            var results = new List<ResultElement2D>();
            // For each scene, the analysis elements that belong to that scene's parts. It is
            // passed to BuildResultScene and decides which scene receives each arrow.
            var scenesCI = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();

            // Strain family: the three components, the two principal strains and Eps2Eq share the
            // strain-result gathering below, and each sub-branch returns on its own.
            if (valueStrain == TypeValueStrains2D.Epsx
                || valueStrain == TypeValueStrains2D.Epsy
                || valueStrain == TypeValueStrains2D.Epsxy
                || valueStrain == TypeValueStrains2D.Eps1
                || valueStrain == TypeValueStrains2D.Eps2
                || valueStrain == TypeValueStrains2D.Eps2Eq) {
                // Serves both as the value converter for scene building and as the source of the
                // unit text shown in the legend.
                var strainConverter = new StrainConverter();
                // Averaged mid-surface arrows are used only for principal strains at LayerCenter
                // with arrows on. Example: Eps1 at LayerCenter with arrows gives true. Eps1 at Top
                // with arrows gives false, and arrows are then placed by the per-node loop of the
                // principal branch instead.
                bool arrowsStrains = arrows
                                     && location == TypeLocationResult2D.LayerCenter
                                     && (valueStrain == TypeValueStrains2D.Eps1
                                         || valueStrain == TypeValueStrains2D.Eps2);

                // Left null unless arrowsStrains is set; it is only touched under that same flag.
                var resultsAux = arrowsStrains ? new List<ResultElement2D>() : null;
                // Every scene gets an entry, even one with no analysed parts, so the
                // scenesCI[scene.Key] lookups below always find a key.
                foreach (var scene in scenes) {
                    scenesCI.Add(scene.Key, new List<IAnalysisElemBase>());
                }

                // Maps element ID to the index of its part, for the layer-based extreme searches.
                // Dictionary.Add throws if the same element ID comes back for two parts.
                var mapPart = new Dictionary<int, int>();
                var memberParts = analysisParts.ToPartIndexMap();

                foreach (var part in analysisParts) {
                    // Strain results of the requested increment. Parts that return null are
                    // skipped and add neither elements nor scene entries.
                    var partResults = result.GetStrainResults(part, increment);
                    if (partResults == null) {
                        continue;
                    }
                    if (partResults != null) {
                        int partIndex = memberParts[part];
                        foreach (var element in partResults) {
                            mapPart.Add(element.Element.Id, partIndex);
                        }

                        // Elements are added as returned. The principal branches later overwrite
                        // value slots 0 and 1 of these same node objects.
                        results.AddRange(partResults);
                        if (arrowsStrains) {
                            // A parallel list holding a new ResultElement2D wrapper (ID, nodes,
                            // element type) for each result element, kept only for the averaged
                            // mid-surface arrows.
                            resultsAux.AddRange(
                                partResults.Select(x => new ResultElement2D(x.ID, x.Nodes, x.TypeElement())));
                        }
                    }

                    // A part can sit in several scenes, and each of them receives all of the
                    // part's elements, so one element may be listed in more than one scene.
                    var partScenes = scenes.Where(x => x.Value.Contains(part));
                    // partResults is known to be non-null here because of the continue above.
                    foreach (var element in partResults) {
                        foreach (var scene in partScenes) {
                            scenesCI[scene.Key].Add(element.Element);
                        }
                    }
                }

                ResultElement2DNode minValue;
                ResultElement2DNode maxValue;

                // Components Epsx, Epsy and Epsxy are drawn directly from the stored node values,
                // with no principal-value conversion.
                if (valueStrain == TypeValueStrains2D.Epsx
                    || valueStrain == TypeValueStrains2D.Epsy
                    || valueStrain == TypeValueStrains2D.Epsxy) {
                    // Extremes are searched for the requested surface location. The layer variants
                    // also receive mapPart (element ID to part index). Any other location,
                    // including Csa, falls to default and skips the search.
                    switch (location) {
                        case TypeLocationResult2D.LayerCenter:
                            results.FindMinMaxValuesLayer(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.MiddleSurface:
                            results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Top:
                            results.FindMinMaxValuesTop(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerTop:
                            results.FindMinMaxValuesLayerTop(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Bottom:
                            results.FindMinMaxValuesBottom(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerBottom:
                            results.FindMinMaxValuesLayerBottom(mapPart, out minValue, out maxValue);
                            break;
                        default:
                            break;
                    }

                    // Epsx maps to 5, Epsy to 6 and Epsxy to 7. These are the same node value
                    // indices that the principal-value calls further down read as their three
                    // inputs. The index goes to BuildResultScene together with the label.
                    int mode = 0;
                    string value = "";
                    switch (valueStrain) {
                        case TypeValueStrains2D.Epsx:
                            mode = 5;
                            value = Resources.Strains2D_epsx;
                            break;
                        case TypeValueStrains2D.Epsy:
                            mode = 6;
                            value = Resources.Strains2D_epsy;
                            break;
                        case TypeValueStrains2D.Epsxy:
                            mode = 7;
                            value = Resources.Strains2D_epsxy;
                            break;
                    }

                    // Starts as an inverted, empty range; ComputePaletteRange overwrites both
                    // bounds through its out parameters.
                    double maxValueL = double.NegativeInfinity;
                    double minValueL = Double.PositiveInfinity;

                    // The palette bounds depend on paletteType and on the element value and value
                    // type derived from valueStrain and location.
                    ComputePaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts, out minValueL, out maxValueL);

                    // The unit text is the generic unit resource formatted with the converter's
                    // text for 1. For strain components the clip limits stay infinite and all
                    // three flags are false.
                    BuildResultScene(results, result, mode, value, string.Format(Resources.Strains2D_genericUnit, strainConverter.Convert(1d, typeof(string), null, null)), strainConverter, scenesCI, matrix, minValueL, maxValueL, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
                    return;
                }

                if (valueStrain == TypeValueStrains2D.Eps1 || valueStrain == TypeValueStrains2D.Eps2) {
                    // Direction 0 selects Eps1 and Vector1, and 1 selects Eps2 and Vector2. The
                    // same number is the node slot that receives the matching principal value
                    // below and the mode passed to BuildResultScene.
                    int direction = 0;
                    string label = "";
                    switch (valueStrain) {
                        case TypeValueStrains2D.Eps1:
                            direction = 0;
                            label = Resources.Strains2D_eps1;
                            break;
                        case TypeValueStrains2D.Eps2:
                            direction = 1;
                            label = Resources.Strains2D_eps2;
                            break;
                    }

                    // One arrow list per scene, keyed exactly like scenesCI.
                    var vectors = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();

                    foreach (var scene in scenesCI) {
                        vectors.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Collects arrow points across all scenes. It is used only to find the largest
                    // arrow magnitude when scaling.
                    var addPoints = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    // Tracks nodes that are already converted. A node object reached again through
                    // another element is skipped, so its slots 0 and 1 are written once.
                    var lstMembersAdded = new HashSet<ResultElement2DNode>();

                    foreach (var dr2DResult in results) {
                        // Limits arrows to at most one per element: the first unseen node adds the
                        // arrow and then clears this flag.
                        bool add = true;
                        MainValues auxRes = null;
                        foreach (var node in dr2DResult.Nodes) {
                            if (lstMembersAdded.Contains(node)) {
                                continue;
                            }

                            // Principal values are computed from node value slots 5, 6 and 7.
                            auxRes = MainValues.GetStrainElementValuesOfNode(node.GetValue(5), node.GetValue(6),
                                node.GetValue(7));

                            // This per-element arrow path runs only when arrows are on but
                            // arrowsStrains is off, that is for every location except LayerCenter.
                            // The arrow strength is the absolute principal value at that first
                            // unseen node.
                            if (!arrowsStrains && arrows && add) {
                                var v = direction == 0 ? auxRes.Vector1 : auxRes.Vector2;
                                double module = direction == 0 ? Math.Abs(auxRes.Eps1) : Math.Abs(auxRes.Eps2);
                                // The element point is computed from the analysis points and
                                // vertex coordinates, then moved by the matrix unless the matrix
                                // is the identity.
                                Point p = dr2DResult.Element.GetPointTransf(result.AnalysisModel.Points, vertexesSpace);

                                if (!matrix.IsIdentity) {
                                    p = matrix.Transform(p);
                                }

                                var tensors = new List<TenzorData>();
                                tensors.Add(new TenzorData(v, module));
                                var addPoint = new KeyValuePair<Point, IList<TenzorData>>(p, tensors);
                                addPoints.Add(addPoint);
                                add = false;

                                // The arrow goes to every scene whose element list contains this
                                // element. The same KeyValuePair instance is shared between those
                                // scenes.
                                foreach (var scene in scenesCI) {
                                    if (scene.Value.Contains(dr2DResult.Element)) {
                                        vectors[scene.Key].Add(addPoint);
                                    }
                                }
                            }

                            // Slot 0 receives Eps1 and slot 1 receives Eps2, so slot `direction`
                            // holds the principal value that matches the mode passed to
                            // BuildResultScene below.
                            node.SetValue(0, auxRes.Eps1);
                            node.SetValue(1, auxRes.Eps2);
                            lstMembersAdded.Add(node);
                        }
                    }

                    // Same location switch as for the components; it runs after the principal
                    // values have been written into the nodes.
                    switch (location) {
                        case TypeLocationResult2D.LayerCenter:
                            results.FindMinMaxValuesLayer(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.MiddleSurface:
                            results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Top:
                            results.FindMinMaxValuesTop(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerTop:
                            results.FindMinMaxValuesLayerTop(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Bottom:
                            results.FindMinMaxValuesBottom(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerBottom:
                            results.FindMinMaxValuesLayerBottom(mapPart, out minValue, out maxValue);
                            break;
                        default:
                            break;
                    }

                    double maxValueL = double.NegativeInfinity;
                    double minValueL = Double.PositiveInfinity;

                    // Palette range for the principal value and location, computed as in the
                    // component branch.
                    ComputePaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts, out minValueL, out maxValueL);

                    // Unlike the components, the mode here is the direction, 0 or 1, that names
                    // the slot filled above.
                    BuildResultScene(results, result, direction, label, string.Format(Resources.Strains2D_genericUnit, strainConverter.Convert(1d, typeof(string), null, null)), strainConverter, scenesCI, matrix, minValueL, maxValueL, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);

                    if (arrows) {
                        if (arrowsStrains) {
                            // Extremes of the mid-surface copies; the averaged arrows below are
                            // built from these copies.
                            resultsAux.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                            foreach (var strainMax in resultsAux) {
                                // Elements without nodes are skipped, which also keeps the later
                                // 1/Count from dividing by zero.
                                var strain = strainMax.Nodes.FirstOrDefault();
                                if (strain != null) {
                                    // The accumulator starts at zero. Each node adds its
                                    // mid-surface principal values, computed from slots 5 to 7.
                                    var strainValues = new MainValues(0f, 0f, 0d);
                                    foreach (var node in strainMax.Nodes) {
                                        strainValues.AddMainValues(
                                            MainValues.GetStrainElementValuesOfNodeMidSurface(node.GetValue(5), node.GetValue(6),
                                                node.GetValue(7)));
                                    }

                                    // ConvertCase receives 1/Count, for example 0.25 for a
                                    // four-node element, and the result is applied to the summed
                                    // node values.
                                    strainValues.ConvertCase(1f / strainMax.Nodes.Count);
                                    var v = direction == 0 ? strainValues.Vector1 : strainValues.Vector2;
                                    double module = direction == 0 ? Math.Abs(strainValues.Eps1) : Math.Abs(strainValues.Eps2);
                                    Point p = strainMax.Element.GetPointTransf(result.AnalysisModel.Points, vertexesSpace);

                                    if (!matrix.IsIdentity) {
                                        p = matrix.Transform(p);
                                    }

                                    var tensors = new List<TenzorData>();
                                    tensors.Add(new TenzorData(v, module));
                                    var addPoint = new KeyValuePair<Point, IList<TenzorData>>(p, tensors);
                                    addPoints.Add(addPoint);
                                    foreach (var scene in scenesCI) {
                                        if (scene.Value.Contains(strainMax.Element)) {
                                            vectors[scene.Key].Add(addPoint);
                                        }
                                    }
                                }
                            }
                        }

                        // The base arrow length is 5 % of the longest side of any scene's element
                        // bounds. Example: bounds of 10 × 4 and 6 × 8 give max(0.5, 0.4) = 0.5.
                        double max = 0;
                        foreach (var scene in scenesCI) {
                            Rect bounds = scene.Value.GetBounds();
                            max = Math.Max(max, Math.Max(bounds.Width, bounds.Height) * 0.05);
                        }

                        // Mean values are read at MiddleSurface only when that location is chosen;
                        // every other location uses LayerCenter.
                        Element2DValueType elementType = location == TypeLocationResult2D.MiddleSurface
                            ? Element2DValueType.MiddleSurface
                            : Element2DValueType.LayerCenter;
                        // The default scaling reference is the local mean value of the last
                        // increment (IncrementsCount − 1), not the increment on display. Eps1 uses
                        // LocalMeanValue and Eps2 uses LocalMeanValue2.
                        IEnumerable<MinMaxValue2D> meanElementValues = result.GetMinMaxValues(valueStrain == TypeValueStrains2D.Eps1 ? Element2DValue.LocalMeanValue : Element2DValue.LocalMeanValue2, elementType, analysisParts, result.IncrementsCount - 1);

                        // Global and CaseGlobal palettes replace that reference with the global or
                        // last-increment extremes of the displayed value. Their first max and min
                        // entries then override the palette bounds handed to the arrow presenter.
                        if (paletteType == PaletteType.Global) {
                            meanElementValues = result.GetMinMaxValuesGlobal(valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts);
                            if (meanElementValues.Any(x => x.IsMax)) {
                                maxValueL = meanElementValues.First(x => x.IsMax).Value;
                            }

                            if (meanElementValues.Any(x => x.IsMin)) {
                                minValueL = meanElementValues.First(x => x.IsMin).Value;
                            }
                        } else if (paletteType == PaletteType.CaseGlobal) {
                            meanElementValues = result.GetMinMaxValues(valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts, result.IncrementsCount - 1);
                            if (meanElementValues.Any(x => x.IsMax)) {
                                maxValueL = meanElementValues.First(x => x.IsMax).Value;
                            }

                            if (meanElementValues.Any(x => x.IsMin)) {
                                minValueL = meanElementValues.First(x => x.IsMin).Value;
                            }
                        }

                        // Scales the arrows by max *= maxValueL / meanValues, where meanValues is
                        // the largest ValueMax. Example: base 0.5, maxValueL 0.002 and meanValues
                        // 0.004 give 0.25. The base length is kept when there are no mean values,
                        // no arrows, or meanValues is within 1e-9 of zero.
                        if (meanElementValues.Any()) {
                            double meanValues = meanElementValues.Max(x => x.ValueMax);
                            if (addPoints.Count > 0) {
                                if (!GALVENO.NumericLibrary.Comparer.IsZero(meanValues, 1e-9)) {
                                    // Max value of vector if local minMaxValues does not have any max
                                    if (double.IsInfinity(maxValueL)) {
                                        // If the palette maximum is still infinite, the largest
                                        // arrow magnitude over all points becomes the maximum.
                                        maxValueL = addPoints.Max(x => x.Value.Max(y => y.Value));
                                    }

                                    max *= maxValueL / meanValues;
                                }
                            }
                        }

                        // One TenzorPresenter2D per scene, built from that scene's arrows, the
                        // scaled length and the palette bounds; the other constructor arguments
                        // are fixed.
                        foreach (var scene in vectors) {
                            var converter = new TenzorPresenter2D(scene.Value, max, 1, TenzorPallete.Palete25, minValueL,
                                maxValueL, -0.0004, 1);
                            scene.Key.Add(converter);
                        }
                    }

                    return;
                }

                if (valueStrain == TypeValueStrains2D.Eps2Eq) {
                    // Fixed to slot 1, where Eps2 is written below, and passed as the mode.
                    int direction = 1;
                    string label = Resources.Strains2D_eps2Eq;

                    // With useCSA, ApplyCsa runs over all results with the radius and minimum
                    // ratio. Otherwise every node gets Eps1 and Eps2, computed from slots 5 to 7,
                    // in slots 0 and 1. Nodes are not de-duplicated here as they are in the
                    // principal branch.
                    if (useCSA) {
                        results.ApplyCsa(result, csaRadius, csaMinRatioRadius);
                    } else {
                        foreach (var strain in results) {
                            foreach (var node in strain.Nodes) {
                                var strainValues = MainValues.GetStrainElementValuesOfNode(node.GetValue(5), node.GetValue(6), node.GetValue(7));
                                node.SetValue(0, strainValues.Eps1);
                                node.SetValue(1, strainValues.Eps2);
                            }
                        }
                    }

                    // Extreme search on the values just prepared, by location, as in the other
                    // strain branches.
                    switch (location) {
                        case TypeLocationResult2D.LayerCenter:
                            results.FindMinMaxValuesLayer(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.MiddleSurface:
                            results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Top:
                            results.FindMinMaxValuesTop(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerTop:
                            results.FindMinMaxValuesLayerTop(mapPart, out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.Bottom:
                            results.FindMinMaxValuesBottom(out minValue, out maxValue);
                            break;
                        case TypeLocationResult2D.LayerBottom:
                            results.FindMinMaxValuesLayerBottom(mapPart, out minValue, out maxValue);
                            break;
                        default:
                            break;
                    }

                    // No ComputePaletteRange call here, so infinite bounds are passed whatever
                    // paletteType is.
                    double maxValueL = double.NegativeInfinity;
                    double minValueL = Double.PositiveInfinity;
                    BuildResultScene(results, result, direction, label, string.Format(Resources.Strains2D_genericUnit, strainConverter.Convert(1d, typeof(string), null, null)), strainConverter, scenesCI, matrix, minValueL, maxValueL, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
                }

                return;
            }

            // Coefficient family: results come from GetCoefficientResults, and arrows, when
            // requested, still show strain directions.
            if (valueStrain == TypeValueStrains2D.Kc
                || valueStrain == TypeValueStrains2D.Rfe
                || valueStrain == TypeValueStrains2D.Rft) {
                // RatioConverter is used for Rfe and Rft, CoefficientConverter for Kc. The
                // converter also supplies the unit text.
                IValueConverter converter = new RatioConverter();
                if (valueStrain == TypeValueStrains2D.Kc) {
                    converter = new CoefficientConverter();
                }

                // Every scene gets an entry so the per-part scene lookups below always find a key.
                foreach (var scene in scenes) {
                    scenesCI.Add(scene.Key, new List<IAnalysisElemBase>());
                }

                var mapPart = new Dictionary<int, int>();
                var memberParts = analysisParts.ToPartIndexMap();

                foreach (var part in analysisParts) {
                    // Coefficient results for the increment, mapped into mapPart and scenesCI just
                    // like the strain results.
                    var partResults = result.GetCoefficientResults(part, increment);
                    if (partResults == null) {
                        continue;
                    }
                    if (partResults != null) {
                        int partIndex = memberParts[part];
                        foreach (var element in partResults) {
                            mapPart.Add(element.Element.Id, partIndex);
                        }

                        results.AddRange(partResults);
                    }

                    var partScenes = scenes.Where(x => x.Value.Contains(part));
                    // partResults is non-null here because of the continue above.
                    foreach (var element in partResults) {
                        foreach (var scene in partScenes) {
                            scenesCI[scene.Key].Add(element.Element);
                        }
                    }
                }

                string label = string.Empty;
                int mode = 0;
                // The clip limits stay unbounded for Kc. Rfe and Rft are bounded to 0..10 below,
                // and the limits are passed to BuildResultScene.
                double limitMin = double.NegativeInfinity;
                double limitMax = double.PositiveInfinity;
                switch (valueStrain) {
                    case TypeValueStrains2D.Kc:
                        label = Resources.Strains2D_kc;
                        mode = 0;
                        // For Kc, Top and Bottom swap, and LayerTop and LayerBottom swap, before
                        // the extreme search and the palette call. Center and middle-surface
                        // locations are unchanged. Example: Top becomes Bottom.
                        if (location == TypeLocationResult2D.LayerTop) {
                            location = TypeLocationResult2D.LayerBottom;
                        } else if (location == TypeLocationResult2D.LayerBottom) {
                            location = TypeLocationResult2D.LayerTop;
                        } else if (location == TypeLocationResult2D.Top) {
                            location = TypeLocationResult2D.Bottom;
                        } else if (location == TypeLocationResult2D.Bottom) {
                            location = TypeLocationResult2D.Top;
                        }

                        break;
                    case TypeValueStrains2D.Rfe:
                        label = Resources.Strains2D_rfe;
                        mode = 2;
                        limitMin = 0;
                        limitMax = 10;
                        break;
                    case TypeValueStrains2D.Rft:
                        label = Resources.Strains2D_rft;
                        mode = 3;
                        limitMin = 0;
                        limitMax = 10;
                        break;
                }

                ResultElement2DNode minValue;
                ResultElement2DNode maxValue;
                switch (location) {
                    case TypeLocationResult2D.LayerCenter:
                        results.FindMinMaxValuesLayer(mapPart, out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.MiddleSurface:
                        results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.Top:
                        results.FindMinMaxValuesTop(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.LayerTop:
                        results.FindMinMaxValuesLayerTop(mapPart, out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.Bottom:
                        results.FindMinMaxValuesBottom(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.LayerBottom:
                        results.FindMinMaxValuesLayerBottom(mapPart, out minValue, out maxValue);
                        break;
                    // Csa location: wraps the strain results of every analysed part at this
                    // increment, then calls FindMinMaxValuesCsa with the coefficient results,
                    // analysis points, vertex coordinates, radius and minimum ratio.
                    case TypeLocationResult2D.Csa:
                        var strainResults = new List<ResultElement2D>();
                        foreach (var part in analysisParts) {
                            var partStrains = result.GetStrainResults(part, increment);
                            if (partStrains != null) {
                                strainResults.AddRange(partStrains.Select(x => new ResultElement2D(x.ID, x.Nodes, x.TypeElement())));
                            }
                        }

                        results.FindMinMaxValuesCsa(strainResults, result.AnalysisModel.Points, vertexesSpace, csaRadius, csaMinRatioRadius, out minValue, out maxValue);
                        break;
                }

                double maxValueL = double.NegativeInfinity;
                double minValueL = Double.PositiveInfinity;
                // The Kc palette is fixed to 0..1 whatever paletteType is. Rfe and Rft compute a
                // range only for Global and CaseGlobal palettes; otherwise the infinite defaults
                // are passed.
                if (valueStrain == TypeValueStrains2D.Kc) {
                    maxValueL = 1;
                    minValueL = 0;
                } else if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal) {
                    ComputePaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts, out minValueL, out maxValueL);
                }

                // The first flag is true for this whole family, and the second is true only for
                // Kc.
                BuildResultScene(results, result, mode, label, string.Format(Resources.Strains2D_genericUnit, converter.Convert(1d, typeof(string), null, null)), converter, scenesCI, matrix, minValueL, maxValueL, limitMin, limitMax, true, valueStrain == TypeValueStrains2D.Kc, false, out sceneLegend);

                // The scene above is built from coefficient results first. Only then is the
                // results list reused here for strain arrows.
                if (arrows) {
                    var vectors = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (var scene in scenesCI) {
                        vectors.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Emptied and refilled with strain results of the same parts and increment.
                    // scenesCI receives the elements of each part again.
                    results.Clear();
                    foreach (var part in analysisParts) {
                        var partStrains = result.GetStrainResults(part, increment);
                        if (partStrains == null) {
                            continue;
                        }
                        if (partStrains != null) {
                            results.AddRange(partStrains);
                        }

                        var partScenes = scenes.Where(x => x.Value.Contains(part));
                        foreach (var element in partStrains) {
                            foreach (var scene in partScenes) {
                                scenesCI[scene.Key].Add(element.Element);
                            }
                        }
                    }

                    // Extreme search on the refilled strain results before the averaged arrows are
                    // built.
                    results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                    var addPoints = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    // For each element with nodes, the principal values of all its nodes, computed
                    // from slots 5 to 7, are summed and then passed through ConvertCase with
                    // 1/Count.
                    foreach (var dr2DResult in results) {
                        var strain = dr2DResult.Nodes.FirstOrDefault();
                        if (strain != null) {
                            var strainValues = new MainValues(0f, 0f, 0d);
                            foreach (var node in dr2DResult.Nodes) {
                                strainValues.AddMainValues(
                                    MainValues.GetStrainElementValuesOfNode(node.GetValue(5), node.GetValue(6),
                                        node.GetValue(7)));
                            }

                            strainValues.ConvertCase(1f / dr2DResult.Nodes.Count);
                            Point p = dr2DResult.Element.GetPointTransf(result.AnalysisModel.Points, vertexesSpace);

                            if (!matrix.IsIdentity) {
                                p = matrix.Transform(p);
                            }

                            // Each point carries two tensors: Vector1 with |Eps1| and Vector2 with
                            // |Eps2|.
                            var tensors = new List<TenzorData>();
                            tensors.Add(new TenzorData(strainValues.Vector1, Math.Abs(strainValues.Eps1)));
                            tensors.Add(new TenzorData(strainValues.Vector2, Math.Abs(strainValues.Eps2)));
                            var addPoint = new KeyValuePair<Point, IList<TenzorData>>(p, tensors);
                            addPoints.Add(addPoint);

                            foreach (var scene in scenesCI) {
                                if (scene.Value.Contains(dr2DResult.Element)) {
                                    vectors[scene.Key].Add(addPoint);
                                }
                            }
                        }
                    }

                    // The base length is 5 % of the longest scene bound side, as in the strain
                    // branch.
                    double max = 0;
                    foreach (var scene in scenesCI) {
                        Rect bounds = scene.Value.GetBounds();
                        max = Math.Max(max, Math.Max(bounds.Width, bounds.Height) * 0.05);
                    }

                    Element2DValueType elementType = location == TypeLocationResult2D.MiddleSurface
                        ? Element2DValueType.MiddleSurface
                        : Element2DValueType.LayerCenter;
                    // The reference is the largest ValueMax over LocalMeanValue and
                    // LocalMeanValue2 at the last increment. It starts at 0, so when both sets are
                    // empty scaling is skipped.
                    IEnumerable<MinMaxValue2D> minMeanElementValues = result.GetMinMaxValues(Element2DValue.LocalMeanValue, elementType, analysisParts, result.IncrementsCount - 1);
                    IEnumerable<MinMaxValue2D> maxMeanElementValues = result.GetMinMaxValues(Element2DValue.LocalMeanValue2, elementType, analysisParts, result.IncrementsCount - 1);

                    double meanValues = 0;
                    if (minMeanElementValues.Any()) {
                        meanValues = minMeanElementValues.Max(x => x.ValueMax);
                    }

                    if (maxMeanElementValues.Any()) {
                        meanValues = Math.Max(meanValues, maxMeanElementValues.Max(x => x.ValueMax));
                    }

                    // Same scaling rule as the strain branch. For Kc, maxValueL is already 1, so
                    // the infinite-maximum fallback is not taken.
                    if (addPoints.Count > 0) {
                        if (!GALVENO.NumericLibrary.Comparer.IsZero(meanValues, 1e-9)) {
                            // Max value of vector if local minMaxValues does not have any max
                            if (double.IsInfinity(maxValueL)) {
                                maxValueL = addPoints.Max(x => x.Value.Max(y => y.Value));
                            }

                            max *= maxValueL / meanValues;
                        }
                    }

                    // Adds one arrow presenter per scene, as in the strain branch.
                    foreach (var scene in vectors) {
                        var tenzorPresenter = new TenzorPresenter2D(scene.Value, max, 1, TenzorPallete.Palete25, minValueL,
                            maxValueL, -0.0004, 1);
                        scene.Key.Add(tenzorPresenter);
                    }
                }

                return;
            }

            // Equivalent strain: values come from GetEquivalentStrainResults, and arrows, when
            // requested, use strain results.
            if (valueStrain == TypeValueStrains2D.EpsEq) {
                foreach (var scene in scenes) {
                    scenesCI.Add(scene.Key, new List<IAnalysisElemBase>());
                }

                var mapPart = new Dictionary<int, int>();
                var memberParts = analysisParts.ToPartIndexMap();

                foreach (var part in analysisParts) {
                    // Equivalent strain results for the increment. Parts returning null are
                    // skipped, as in the other branches.
                    var partResults = result.GetEquivalentStrainResults(part, increment);
                    if (partResults == null) {
                        continue;
                    }
                    if (partResults != null) {
                        int partIndex = memberParts[part];
                        foreach (var element in partResults) {
                            mapPart.Add(element.Element.Id, partIndex);
                        }

                        results.AddRange(partResults);
                    }

                    var partScenes = scenes.Where(x => x.Value.Contains(part));
                    foreach (var element in partResults) {
                        foreach (var scene in partScenes) {
                            scenesCI[scene.Key].Add(element.Element);
                        }
                    }
                }

                string label = string.Empty;
                int mode = 0;
                double limitMin = double.NegativeInfinity;
                double limitMax = double.PositiveInfinity;
                // Label, mode 0 and StrainConverter are fixed; the clip limits stay unbounded.
                label = Resources.Strains2D_epsEq;
                mode = 0;
                IValueConverter converter = new StrainConverter();

                ResultElement2DNode minValue;
                ResultElement2DNode maxValue;
                switch (location) {
                    case TypeLocationResult2D.LayerCenter:
                        results.FindMinMaxValuesLayer(mapPart, out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.MiddleSurface:
                        results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.Top:
                        results.FindMinMaxValuesTop(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.LayerTop:
                        results.FindMinMaxValuesLayerTop(mapPart, out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.Bottom:
                        results.FindMinMaxValuesBottom(out minValue, out maxValue);
                        break;
                    case TypeLocationResult2D.LayerBottom:
                        results.FindMinMaxValuesLayerBottom(mapPart, out minValue, out maxValue);
                        break;
                    // The CSA extreme search uses strain wrappers together with the
                    // equivalent-strain results, as in the coefficient branch.
                    case TypeLocationResult2D.Csa:
                        var strainResults = new List<ResultElement2D>();
                        foreach (var part in analysisParts) {
                            var partStrains = result.GetStrainResults(part, increment);
                            if (partStrains != null) {
                                strainResults.AddRange(partStrains.Select(x => new ResultElement2D(x.ID, x.Nodes, x.TypeElement())));
                            }
                        }

                        results.FindMinMaxValuesCsa(strainResults, result.AnalysisModel.Points, vertexesSpace, csaRadius, csaMinRatioRadius, out minValue, out maxValue);
                        break;
                }

                double maxValueL = double.NegativeInfinity;
                double minValueL = Double.PositiveInfinity;
                // A palette range is computed only for Global and CaseGlobal; otherwise infinite
                // bounds go to BuildResultScene.
                if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal) {
                    ComputePaletteRange(paletteType, result, valueStrain.GetElement2DValue(), location.GetElement2DValueType(), analysisParts, out minValueL, out maxValueL);
                }

                // All three flags are false for equivalent strain.
                BuildResultScene(results, result, mode, label, string.Format(Resources.Strains2D_genericUnit, converter.Convert(1d, typeof(string), null, null)), converter, scenesCI, matrix, minValueL, maxValueL, limitMin, limitMax, false, false, false, out sceneLegend);

                if (arrows) {
                    var vectors = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (var scene in scenesCI) {
                        vectors.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }

                    // Reused for strain arrows only after the equivalent-strain scene has been
                    // built.
                    results.Clear();
                    foreach (var part in analysisParts) {
                        var partStrains = result.GetStrainResults(part, increment);
                        if (partStrains == null) {
                            continue;
                        }
                        if (partStrains != null) {
                            results.AddRange(partStrains);
                        }

                        var partScenes = scenes.Where(x => x.Value.Contains(part));
                        foreach (var element in partStrains) {
                            foreach (var scene in partScenes) {
                                scenesCI[scene.Key].Add(element.Element);
                            }
                        }
                    }

                    results.FindMinMaxValuesMiddleSurface(out minValue, out maxValue);
                    var addPoints = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    foreach (var dr2DResult in results) {
                        var strain = dr2DResult.Nodes.FirstOrDefault();
                        if (strain != null) {
                            var strainValues = new MainValues(0f, 0f, 0d);
                            foreach (var node in dr2DResult.Nodes) {
                                strainValues.AddMainValues(
                                    MainValues.GetStrainElementValuesOfNode(node.GetValue(5), node.GetValue(6),
                                        node.GetValue(7)));
                            }

                            strainValues.ConvertCase(1f / dr2DResult.Nodes.Count);
                            Point p = dr2DResult.Element.GetPointTransf(result.AnalysisModel.Points, vertexesSpace);

                            if (!matrix.IsIdentity) {
                                p = matrix.Transform(p);
                            }

                            var tensors = new List<TenzorData>();
                            tensors.Add(new TenzorData(strainValues.Vector1, Math.Abs(strainValues.Eps1)));
                            tensors.Add(new TenzorData(strainValues.Vector2, Math.Abs(strainValues.Eps2)));
                            var addPoint = new KeyValuePair<Point, IList<TenzorData>>(p, tensors);
                            addPoints.Add(addPoint);

                            foreach (var scene in scenesCI) {
                                if (scene.Value.Contains(dr2DResult.Element)) {
                                    vectors[scene.Key].Add(addPoint);
                                }
                            }
                        }
                    }

                    // Base arrow length from the scene bounds, 5 % of the longest side.
                    double max = 0;
                    foreach (var scene in scenesCI) {
                        Rect bounds = scene.Value.GetBounds();
                        max = Math.Max(max, Math.Max(bounds.Width, bounds.Height) * 0.05);
                    }

                    Element2DValueType elementType = location == TypeLocationResult2D.MiddleSurface
                        ? Element2DValueType.MiddleSurface
                        : Element2DValueType.LayerCenter;
                    // The scaling reference combines both local mean values at the last increment,
                    // starting from 0.
                    IEnumerable<MinMaxValue2D> minMeanElementValues = result.GetMinMaxValues(Element2DValue.LocalMeanValue, elementType, analysisParts, result.IncrementsCount - 1);
                    IEnumerable<MinMaxValue2D> maxMeanElementValues = result.GetMinMaxValues(Element2DValue.LocalMeanValue2, elementType, analysisParts, result.IncrementsCount - 1);

                    double meanValues = 0;
                    if (minMeanElementValues.Any()) {
                        meanValues = minMeanElementValues.Max(x => x.ValueMax);
                    }

                    if (maxMeanElementValues.Any()) {
                        meanValues = Math.Max(meanValues, maxMeanElementValues.Max(x => x.ValueMax));
                    }

                    // Scaling is skipped when there are no arrows or the reference is within 1e-9
                    // of zero.
                    if (addPoints.Count > 0 && !GALVENO.NumericLibrary.Comparer.IsZero(meanValues, 1e-9)) {
                        // Max value of vector if local minMaxValues does not have any max
                        if (double.IsInfinity(maxValueL)) {
                            maxValueL = addPoints.Max(x => x.Value.Max(y => y.Value));
                        }

                        max *= maxValueL / meanValues;
                    }

                    // Adds one arrow presenter per scene with the shared length and palette
                    // bounds.
                    foreach (var scene in vectors) {
                        var tenzorPresenter = new TenzorPresenter2D(scene.Value, max, 1, TenzorPallete.Palete25, minValueL,
                            maxValueL, -0.0004, 1);
                        scene.Key.Add(tenzorPresenter);
                    }
                }

                return;
            }

            // Reached only by valueStrain values outside every branch above.
            throw new NotSupportedException(Resources.Strains2D_notSupported);
        }
    }
}
