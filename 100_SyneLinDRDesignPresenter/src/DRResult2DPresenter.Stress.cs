/*
 * Draws 2D plate stress results for a chosen stress quantity and through-thickness location into
 * one or more scenes, and returns the legend through an out parameter. DrawStress first gathers
 * the result elements of the member parts (or only the checked ones) at one increment into a
 * shared list, sorted per scene into element lists. It then picks the node component to colour by,
 * derives a palette range and hands everything to BuildResultScene. When arrows are requested it
 * also adds a tensor arrow target to each scene. For principal stresses the node values are
 * overwritten with principal values before the scene is built, so that conversion must come first.
 */
using GALVENO.UI.Presentation2D.Mesh.Misc;
using DRDesign.Nastranwm.Resources;
using SyneLin.DRDesign.Items;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

using AnalysisModel;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using CI.FEA.Common;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh;
using CI.Geometry2D;
using GALVENO.UI.Presentation2D.Elements;
using CI.AnalysisModel.TwoDElements;
using GALVENO.UI.Presentation2D;
using IDRModel2D = SyneLin.DRDesign.IDRModel2D;
using CI.Common.UnitConverters;
using CI.SceneDrw2D.Items;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter.Mesh.Result;
using CI.Geometry3D;
using CI.SceneDrw2D.SnapPoints.Hidden;
using CI.Presentation2D;
using SyneLin.WsLibCssService;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter {
        /// <summary>
        /// scenes maps each target scene to the member parts it shows, and a part listed under
        /// several scenes has its elements drawn in each. increment selects the result step that is
        /// drawn, while the arrow range queries read the last increment. sceneLegend is null on
        /// every early return. An unsupported valueStress throws ArgumentException, but only after
        /// the null checks have passed.
        /// </summary>
        public static void DrawStress(IDictionary<Scene2D, IList<MemberPart2D>> scenes, TypeValueStresses2D valueStress, TypeLocationResult2D location, bool arrows,
           IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment, bool onlyCheckedParts, PaletteType paletteType, out Scene2D sceneLegend) {
            // An out parameter must be set on every path, so this makes each early return hand
            // back a null legend.
            sceneLegend = null;
            if (scenes == null) { return; }

            // Distinct removes a part listed under several scenes, so its results are fetched
            // once. Without it, nodeIndexToVertexIndex.Add would throw on the repeated element
            // indices.
            IEnumerable<MemberPart2D> memberParts = scenes.SelectMany(x => x.Value).Distinct();
            IEnumerable<MemberPart2D> checkedMemberParts = memberParts;
            // ToList fixes the filtered set once, because it is enumerated several times below:
            // for the start index map, for the result loop and for the palette queries.
            if (onlyCheckedParts) { checkedMemberParts = memberParts.Where(x => x.Checked).ToList(); }

            if (model == null || checkedMemberParts == null) { return; }
            if (result == null) { return; }

            // Vertex positions keyed by index, used to place arrow anchor points. ToDictionary
            // throws if two vertices share an index.
            Dictionary<int, IPoint3D> nodes = result.Vertices.ToDictionary(i => i.Index, i => i.GetPoint3D());
            // Collects every result element of the processed parts in part order. Each branch
            // fills it and passes it to the extreme-node helpers and to BuildResultScene.
            List<ResultElement2D> ress = new List<ResultElement2D>();
            // For each scene, the analysis elements whose results belong to that scene's parts. It
            // is passed to BuildResultScene and decides which scenes receive each arrow.
            IDictionary<Scene2D, IList<IAnalysisElemBase>> sceneToElements = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();


            // Direct components and principal stresses share the collection step and split only
            // after the results are gathered.
            if (valueStress == TypeValueStresses2D.Sigx || valueStress == TypeValueStresses2D.Sigy || valueStress == TypeValueStresses2D.Sigxy ||
             valueStress == TypeValueStresses2D.Sig1 || valueStress == TypeValueStresses2D.Sig2) {

                IValueConverter converter = StressConverter.GetConverter();
                // Averaged arrows per element are used only on the upper coat for principal
                // stresses. Otherwise, when arrows are on, each element gets an arrow from one of
                // its nodes inside the conversion loop. For example, arrows true with location
                // Middle and Sig1 gives resArrows false.
                bool resArrows = arrows && location == TypeLocationResult2D.UpperCoat && (valueStress == TypeValueStresses2D.Sig1 || valueStress == TypeValueStresses2D.Sig2);
                // This list is null unless resArrows is true, so every later use of ssres sits
                // behind a resArrows check.
                List<ResultElement2D> ssres = resArrows ? new List<ResultElement2D>() : null;
                // Every scene gets an entry, even one whose parts return no results, so the
                // lookups by scene key below cannot miss.
                foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> dic in scenes) {
                    sceneToElements.Add(dic.Key, new List<IAnalysisElemBase>());
                }
                // Maps each result element index to the start index of its member part, as
                // returned by GetMemberPartToIndex. Add throws if two elements share an index.
                IDictionary<int, int> nodeIndexToVertexIndex = new Dictionary<int, int>();
                IDictionary<MemberPart2D, int> memberPartToStartIndex = GetMemberPartToIndex(checkedMemberParts);
                foreach (MemberPart2D mp in checkedMemberParts) {
                    // A null result means the part has nothing at this increment. It is then
                    // skipped for both the index mapping and the scene routing.
                    var res = result.GetResult(mp, increment);
                    if (res != null) {
                        int startIndex = memberPartToStartIndex[mp];
                        foreach (ResultElement2D resultElem in res) {
                            nodeIndexToVertexIndex.Add(resultElem.ElemIntern.Index, startIndex);
                        }
                        ress.AddRange(res);
                        // ssres receives the same element objects as ress, so every node reached
                        // through it is one the conversion loop below records in rawMains.
                        if (resArrows) { ssres.AddRange(res.Select(x => x)); }
                    }
                    if (res == null) { continue; }
                    // Scenes are matched by list membership, so an element is added once for each
                    // scene that shows its part.
                    IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> selectedScenes = scenes.Where(x => x.Value.Contains(mp));
                    foreach (ResultElement2D resultElem in res) {
                        foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> selectedScene in selectedScenes) {
                            sceneToElements[selectedScene.Key].Add(resultElem.ElemIntern);
                        }
                    }
                }
                if (valueStress == TypeValueStresses2D.Sigx || valueStress == TypeValueStresses2D.Sigy || valueStress == TypeValueStresses2D.Sigxy) {
                    ResultElement2DNode maxResult = null, minResult = null;
                    // Each location selects its own helper for the extreme result nodes over ress,
                    // and Back and Front share the same helper. The upper coat, middle and
                    // integrated helpers also take the element-to-start-index map.
                    switch (location) {
                        case TypeLocationResult2D.UpperCoat:
                            GetMinMaxResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Lower:
                            GetMaxMinResultNode(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Back:
                            GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Middle:
                            GetMinMaxReducedFrontResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Front:
                            GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Integrated:
                            GetMaxMinIntegratedResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                    }
                    // stresIndex is the node component BuildResultScene colours by: 0, 1 and 2 for
                    // Sigx, Sigy and Sigxy. typeStress is the localized legend title.
                    int stresIndex = 0;
                    var typeStress = "";
                    switch (valueStress) {
                        case TypeValueStresses2D.Sigx:
                            stresIndex = 0;
                            typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Sigx");
                            break;
                        case TypeValueStresses2D.Sigy:
                            stresIndex = 1;
                            typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Sigy");
                            break;
                        case TypeValueStresses2D.Sigxy:
                            stresIndex = 2;
                            typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Sigxy");
                            break;
                    }

                    // These starting values are replaced by the out arguments of
                    // ComputePaletteRange.
                    double max = double.NegativeInfinity, min = double.PositiveInfinity;

                    // The palette range is derived from paletteType, the value type and the
                    // location type over the checked parts, not from the collected elements.
                    ComputePaletteRange(paletteType, result, GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts, out min, out max);
                    // The unit label is built by converting 1.0 to a string with the converter and
                    // inserting it into the localized unit text. The two infinite values are the
                    // bounds that the Rfs case replaces with 0 and 10.
                    BuildResultScene(ress, result, stresIndex, typeStress, LocRD.Instance.GetString("ModelText_Unit_Stress", converter.Convert(1.0, typeof(string), null, null) as string),
                       converter, sceneToElements, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
                } else if (valueStress == TypeValueStresses2D.Sig1 || valueStress == TypeValueStresses2D.Sig2) {
                    // Sig1 reads node component 0 and Sig2 reads component 1. After the conversion
                    // loop below, these hold the two principal stresses.
                    int stresIndex = 0;
                    var typeStress = "";
                    switch (valueStress) {
                        case TypeValueStresses2D.Sig1:
                            stresIndex = 0; typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Sig1");
                            break;
                        case TypeValueStresses2D.Sig2:
                            stresIndex = 1; typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Sig2");
                            break;
                    }
                    // One arrow list per scene key, filled as arrows are created and turned into
                    // that scene's tensor target at the end.
                    IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> tens = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                        tens.Add(dic.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }
                    // Flat list of all arrows across scenes. It supplies the longest and shortest
                    // arrow length when the palette range is unset.
                    IList<KeyValuePair<Point, IList<TenzorData>>> poinTenzors = new List<KeyValuePair<Point, IList<TenzorData>>>();
                    // Tracks nodes already converted. A node object shared by neighbouring
                    // elements must be converted only once, because a second pass would read
                    // principal values back as raw components.
                    HashSet<ResultElement2DNode> ssnt = new HashSet<ResultElement2DNode>();
                    // Principal values of each node, built from its raw components before they
                    // are overwritten.
                    Dictionary<ResultElement2DNode, MainValues> rawMains = new Dictionary<ResultElement2DNode, MainValues>();
                    foreach (ResultElement2D resultElem in ress) {
                        // Stays true until this element has produced its arrow, so the per-node
                        // path draws at most one arrow per element, taken from its first node not
                        // yet converted. An element whose nodes were all converted through earlier
                        // elements gets no arrow here.
                        bool three = true;
                        MainValues mim = null;
                        foreach (ResultElement2DNode resNode in resultElem.Nodes) {
                            if (!ssnt.Contains(resNode)) {
                                // Components 0, 1 and 2 of the node, still unconverted at this
                                // point, are the inputs to MainValues.
                                mim = new MainValues(resNode[0], resNode[1], resNode[2]);
                                // Arrows from single nodes are made here only when arrows are on
                                // and the averaged upper-coat path is off. The & operator
                                // evaluates all three operands, which gives the same result as &&
                                // for these booleans.
                                if (!resArrows & arrows & three) {
                                    Vector tenz = (stresIndex == 0) ? mim.I : mim.II;
                                    var vall = (stresIndex == 0) ? Math.Abs(mim.Sigma1) : Math.Abs(mim.Sigma2);
                                    // The anchor point comes from the element, result.GetCet() and
                                    // the vertex positions. It is then moved by the view matrix
                                    // unless that matrix is the identity, so the arrows line up
                                    // with the transformed mesh.
                                    Point point = ItemCreator.GetPoint(resultElem.ElemIntern, result.GetCet(), nodes);
                                    if (!matrix.IsIdentity) { point = matrix.Transform(point); }
                                    var tenzList = new List<TenzorData>();
                                    tenzList.Add(new TenzorData(tenz, vall));
                                    KeyValuePair<Point, IList<TenzorData>> poiTenz = new KeyValuePair<Point, IList<TenzorData>>(point, tenzList);
                                    poinTenzors.Add(poiTenz);
                                    three = false;
                                    // The same arrow object is added to every scene whose element
                                    // list holds this element.
                                    foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                                        if (dic.Value.Contains(resultElem.ElemIntern)) {
                                            tens[dic.Key].Add(poiTenz);
                                        }
                                    }
                                }
                                // The node is overwritten in place, so components 0 and 1 now hold
                                // Sigma1 and Sigma2, which stresIndex selects in BuildResultScene.
                                // Component 2 is left unchanged.
                                resNode[0] = mim.Sigma1;
                                resNode[1] = mim.Sigma2;
                                // Marking a node and recording it in rawMains happen together, so
                                // every converted node in ress has an entry, and the averaging
                                // below relies on that.
                                ssnt.Add(resNode);
                                rawMains[resNode] = mim;
                            }
                        }
                    }
                    ResultElement2DNode maxResult = null, minResult = null;
                    switch (location) {
                        case TypeLocationResult2D.UpperCoat:
                            GetMinMaxResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Lower:
                            GetMaxMinResultNode(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Back:
                            GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Middle:
                            GetMinMaxReducedFrontResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Front:
                            GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                            break;
                        case TypeLocationResult2D.Integrated:
                            GetMaxMinIntegratedResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                            break;
                    }
                    double max = double.NegativeInfinity, min = double.PositiveInfinity;

                    // BuildResultScene runs after the conversion loop, so it colours by the
                    // principal values now stored in the nodes rather than by the raw components.
                    ComputePaletteRange(paletteType, result, GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts, out min, out max);
                    BuildResultScene(ress, result, stresIndex, typeStress, LocRD.Instance.GetString("ModelText_Unit_Stress", converter.Convert(1.0, typeof(string), null, null) as string),
                       converter, sceneToElements, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
                    if (arrows) {
                        if (resArrows) {
                            // The extreme nodes are found again, this time over the elements kept
                            // for averaged arrows.
                            GetMaxMinResultNode(ssres, ref maxResult, ref minResult);
                            foreach (ResultElement2D resEl in ssres) {
                                // Elements with no nodes are skipped, which also keeps the node
                                // count used in the division below above zero.
                                ResultElement2DNode node = resEl.Nodes.FirstOrDefault();
                                if (node != null) {
                                    MainValues mim = new MainValues(0, 0, 0);
                                    foreach (ResultElement2DNode resNode in resEl.Nodes) {
                                        // Sums the MainValues stored before the overwrite, so the
                                        // average is built from values computed from the raw
                                        // components and not from the overwritten node entries.
                                        mim = mim + rawMains[resNode];
                                    }
                                    // Multiplying by the reciprocal of the node count averages the
                                    // sum. For example, a four-node element is scaled by 0.25.
                                    mim = mim * (1.0 / resEl.Nodes.Count());

                                    Vector tenz = (stresIndex == 0) ? mim.I : mim.II;
                                    var vall = (stresIndex == 0) ? Math.Abs(mim.Sigma1) : Math.Abs(mim.Sigma2);
                                    Point point = ItemCreator.GetPoint(resEl.ElemIntern, result.GetCet(), nodes);
                                    if (!matrix.IsIdentity) { point = matrix.Transform(point); }
                                    var tenzList = new List<TenzorData>();
                                    tenzList.Add(new TenzorData(tenz, vall));
                                    KeyValuePair<Point, IList<TenzorData>> poiTenz = new KeyValuePair<Point, IList<TenzorData>>(point, tenzList);
                                    poinTenzors.Add(poiTenz);
                                    foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                                        if (dic.Value.Contains(resEl.ElemIntern)) {
                                            tens[dic.Key].Add(poiTenz);
                                        }
                                    }
                                }

                            }
                        }
                        // Reset so that the arrow palette takes its range only from the Global or
                        // CaseGlobal branch. With any other palette type the tensor lengths give it
                        // below.
                        max = double.NegativeInfinity;
                        min = double.PositiveInfinity;

                        // The base arrow length is 5% of the larger side of the biggest element
                        // bounding box among the scenes. For example, a box of 200 by 80 gives 10.
                        // A scene with no elements keeps Rect.Empty, whose negative infinite size
                        // leaves maxLength unchanged.
                        double maxLength = 0;
                        foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                            Rectangle box = Rectangle.Empty;
                            foreach (IAnalysisElemBase element in dic.Value) { box.Union(element.GetBoundingBox()); }
                            maxLength = Math.Max(maxLength, Math.Max(box.Width, box.Height) * 0.05);
                        }


                        // Lower uses Max_Von and every other location uses Min_Von. This query at
                        // the last increment stays in use when paletteType is neither Global nor
                        // CaseGlobal.
                        var loc = location == TypeLocationResult2D.Lower ? Element2DValueType.Max_Von : Element2DValueType.Min_Von;
                        var minMaxResultGlobal = result.GetResultMinMaxInCase(valueStress == TypeValueStresses2D.Sig1 ? Element2DValue.Sigma1 : Element2DValue.Sigma2, loc, checkedMemberParts, result.GetNumberIncrements() - 1);
                        // Global replaces the query with GetResultMinMax, which takes no
                        // increment, and CaseGlobal uses the case query at the last increment. In
                        // both cases max comes from the entry of type MinMax and min from the
                        // entry of type MaxMin, and each stays infinite if its entry is missing.
                        if (paletteType == PaletteType.Global) {
                            minMaxResultGlobal = result.GetResultMinMax(GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts);
                            if (minMaxResultGlobal.Any(x => x.Type == MinMax.MinMax)) {
                                max = minMaxResultGlobal.First(x => x.Type == MinMax.MinMax).Value;
                            }
                            if (minMaxResultGlobal.Any(x => x.Type == MinMax.MaxMin)) {
                                min = minMaxResultGlobal.First(x => x.Type == MinMax.MaxMin).Value;
                            }
                        } else if (paletteType == PaletteType.CaseGlobal) {
                            minMaxResultGlobal = result.GetResultMinMaxInCase(GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts, (result.GetNumberIncrements() - 1));
                            if (minMaxResultGlobal.Any(x => x.Type == MinMax.MinMax)) {
                                max = minMaxResultGlobal.First(x => x.Type == MinMax.MinMax).Value;
                            }
                            if (minMaxResultGlobal.Any(x => x.Type == MinMax.MaxMin)) {
                                min = minMaxResultGlobal.First(x => x.Type == MinMax.MaxMin).Value;
                            }
                        }

                        // maxGlobalMax is the largest Max among the returned entries. It is the
                        // reference that the arrow length is scaled against.
                        if (minMaxResultGlobal.Any()) {
                            double maxGlobalMax = minMaxResultGlobal.Max(x => x.Max);
                            // The tolerance 10e-10 equals 1e-9. A maxGlobalMax within it of zero
                            // skips the scaling, so there is no division by it.
                            if (poinTenzors.Count > 0 && !maxGlobalMax.EQ(0, 10e-10)) {
                                // If the palette maximum is NaN or infinite, the longest tensor
                                // length stands in for it, and the shortest for an unset minimum.
                                if (max.IsNaN() || double.IsInfinity(max)) {
                                    max = poinTenzors.Max(a => a.Value.First().Length);
                                }
                                if (min.IsNaN() || double.IsInfinity(min)) {
                                    min = poinTenzors.Min(a => a.Value.First().Length);
                                }
                                // For example, a maxLength of 10, a max of 50 and a maxGlobalMax
                                // of 200 give a maxLength of 2.5.
                                maxLength *= (max / maxGlobalMax);
                            }
                        }

                        // Each scene gets one tensor target built from its own arrow list, and all
                        // targets share the same base length and min/max range.
                        foreach (KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> selectedScene in tens) {
                            var target = Arrow2DPresenter.CreateTenzorTarget(selectedScene.Value, maxLength, 1.0, TenzorPallete.Presure, min, max, -0.0004, 1.0);
                            selectedScene.Key.Add(target);
                        }
                    }
                }
            } else if (valueStress == TypeValueStresses2D.Kc || valueStress == TypeValueStresses2D.Rfs) {
                // Kc switches to a ratio converter, which supplies both its unit label and the
                // converter passed to BuildResultScene.
                IValueConverter converter = StressConverter.GetConverter();
                if (valueStress == TypeValueStresses2D.Kc) { converter = new Ratio2DConverter(); }
                foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> dic in scenes) {
                    sceneToElements.Add(dic.Key, new List<IAnalysisElemBase>());
                }

                IDictionary<int, int> nodeIndexToVertexIndex = new Dictionary<int, int>();
                IDictionary<MemberPart2D, int> memberPartToStartIndex = GetMemberPartToIndex(checkedMemberParts);
                foreach (MemberPart2D mp in checkedMemberParts) {
                    // This collection step does the same as in the principal stress branch: it
                    // maps element indices, appends to ress and routes elements to scenes.
                    IEnumerable<ResultElement2D> res = result.GetResult(mp, increment);
                    if (res != null) {
                        int startIndex = memberPartToStartIndex[mp];
                        foreach (ResultElement2D resultElem in res) {
                            nodeIndexToVertexIndex.Add(resultElem.ElemIntern.Index, startIndex);
                        }
                        ress.AddRange(res);
                    }
                    if (res == null) { continue; }
                    IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> selectedScenes = scenes.Where(x => x.Value.Contains(mp));

                    foreach (ResultElement2D resultElem in res) {
                        foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> selectedScene in selectedScenes) {
                            sceneToElements[selectedScene.Key].Add(resultElem.ElemIntern);
                        }
                    }
                }
                string typeStress = string.Empty;
                int stresIndex = 0;
                double minSteressValue = Double.NegativeInfinity;
                double maxSteressValue = Double.PositiveInfinity;

                switch (valueStress) {
                    case TypeValueStresses2D.Kc:
                        typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Kc");
                        // Kc swaps Middle with Integrated and Back with Front, while UpperCoat and
                        // Lower stay as they are. Every later use of location in this branch sees
                        // the swapped value, including the extreme-node helper and the palette
                        // query.
                        stresIndex = 0;

                        if (location == TypeLocationResult2D.Middle) {
                            location = TypeLocationResult2D.Integrated;
                        } else if (location == TypeLocationResult2D.Integrated) {
                            location = TypeLocationResult2D.Middle;
                        } else if (location == TypeLocationResult2D.Back) {
                            location = TypeLocationResult2D.Front;
                        } else if (location == TypeLocationResult2D.Front) {
                            location = TypeLocationResult2D.Back;
                        }
                        break;
                    case TypeValueStresses2D.Rfs:
                        typeStress = LocRM.Instance.GetString("DRPH_Stress_Type_Rfs");
                        stresIndex = 1;
                        // Rfs passes 0 and 10 to BuildResultScene in place of the infinite bounds
                        // the other cases use.
                        minSteressValue = 0.0;
                        maxSteressValue = 10.0;
                        break;
                }

                ResultElement2DNode maxResult = null, minResult = null;
                switch (location) {
                    case TypeLocationResult2D.UpperCoat:
                        GetMinMaxResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Lower:
                        GetMaxMinResultNode(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Back:
                        GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Middle:
                        GetMinMaxReducedFrontResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Front:
                        GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Integrated:
                        GetMaxMinIntegratedResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                }
                double max = double.NegativeInfinity, min = double.PositiveInfinity;
                // Kc always gets the fixed range 0 to 1. Rfs gets a computed range only for Global
                // or CaseGlobal and otherwise keeps the infinite starting values.
                if (valueStress == TypeValueStresses2D.Kc) {
                    max = 1.0f;
                    min = 0.0f;
                } else if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal) {
                    ComputePaletteRange(paletteType, result, GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts, out min, out max);
                }
                // The first of the three flags after the bounds is true for both Kc and Rfs, and
                // the second is true only for Kc.
                BuildResultScene(ress, result, stresIndex, typeStress, LocRD.Instance.GetString("ModelText_Unit_Stress", converter.Convert(1.0, typeof(string), null, null) as string),
                   converter, sceneToElements, matrix, min, max, minSteressValue, maxSteressValue, true, valueStress == TypeValueStresses2D.Kc, false, out sceneLegend);
                if (arrows) {
                    IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> tens = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                        tens.Add(dic.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }
                    double max0;
                    // BuildTenzorPoints receives the scenes and onlyCheckedParts rather than the
                    // filtered parts. It fills the per-scene lists in tens and returns the flat
                    // arrow list, with max0 as the base arrow length.
                    IList<KeyValuePair<Point, IList<TenzorData>>> poinTenzors = BuildTenzorPoints(scenes, result, increment, -1, tens, matrix, onlyCheckedParts, out max0);
                    var loc = location == TypeLocationResult2D.Lower ? Element2DValueType.Max_Von : Element2DValueType.Min_Von;
                    IEnumerable<MinMaxValue2D> minMaxResultOneCaseMin = result.GetResultMinMaxInCase(Element2DValue.Sigma1, loc, checkedMemberParts, result.GetNumberIncrements() - 1);
                    IEnumerable<MinMaxValue2D> minMaxResultOneCaseMax = result.GetResultMinMaxInCase(Element2DValue.Sigma2, loc, checkedMemberParts, result.GetNumberIncrements() - 1);
                    // globalMax becomes the larger Max across the Sigma1 and Sigma2 queries at the
                    // last increment. It stays 0 when both are empty, and then the scaling below
                    // is skipped.
                    double globalMax = 0;
                    if (minMaxResultOneCaseMax.Any()) {
                        globalMax = minMaxResultOneCaseMax.Max(x => x.Max);
                    }
                    if (minMaxResultOneCaseMin.Any()) {
                        globalMax = Math.Max(globalMax, minMaxResultOneCaseMin.Max(x => x.Max));
                    }
                    // For example, a max0 of 8, the Kc maximum of 1 and a globalMax of 250 give a
                    // base length of 0.032.
                    if (poinTenzors.Count() > 0 && !globalMax.EQ(0, 10e-10)) {
                        if (max.IsNaN()) {
                            max = poinTenzors.Max(a => a.Value.First().Length);
                        }
                        max0 *= (max / globalMax);
                    }

                    foreach (KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> selectedScene in tens) {
                        var target = Arrow2DPresenter.CreateTenzorTarget(selectedScene.Value, max0, 1, TenzorPallete.Presure, min, max, -0.0003, 1.0);
                        selectedScene.Key.Add(target);
                    }
                }
            } else if (valueStress == TypeValueStresses2D.SigEq) {
                // The equivalent stress is read from node component 1. Unlike the principal stress
                // path, no node values are converted in this branch.
                IValueConverter converter = StressConverter.GetConverter();
                foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> dic in scenes) {
                    sceneToElements.Add(dic.Key, new List<IAnalysisElemBase>());
                }
                IDictionary<int, int> nodeIndexToVertexIndex = new Dictionary<int, int>();
                IDictionary<MemberPart2D, int> memberPartToStartIndex = GetMemberPartToIndex(checkedMemberParts);
                foreach (MemberPart2D mp in checkedMemberParts) {
                    var res = result.GetResult(mp, increment);
                    if (res != null) {
                        int startIndex = memberPartToStartIndex[mp];
                        foreach (ResultElement2D resultElem in res) {
                            nodeIndexToVertexIndex.Add(resultElem.ElemIntern.Index, startIndex);
                        }
                        ress.AddRange(res);
                    }
                    if (res == null) { continue; }
                    IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> selectedScenes = scenes.Where(x => x.Value.Contains(mp));
                    foreach (ResultElement2D resultElem in res) {
                        foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> selectedScene in selectedScenes) {
                            sceneToElements[selectedScene.Key].Add(resultElem.ElemIntern);
                        }
                    }
                }
                var typeStress = LocRM.Instance.GetString("ModelText_StressEqv");
                int stresIndex = 1;
                ResultElement2DNode maxResult = null, minResult = null;
                switch (location) {
                    case TypeLocationResult2D.UpperCoat:
                        GetMinMaxResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Lower:
                        GetMaxMinResultNode(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Back:
                        GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Middle:
                        GetMinMaxReducedFrontResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Front:
                        GetMaxMinResultNodeBackFont(ress, ref maxResult, ref minResult);
                        break;
                    case TypeLocationResult2D.Integrated:
                        GetMaxMinIntegratedResultNodes(ress, nodeIndexToVertexIndex, ref maxResult, ref minResult);
                        break;
                }
                double max = double.NegativeInfinity, min = double.PositiveInfinity;
                // The palette range is computed only for Global or CaseGlobal. Otherwise the
                // infinite starting values are passed to BuildResultScene.
                if (paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal) {
                    ComputePaletteRange(paletteType, result, GetResult2DValueType(valueStress), GetLocationType(location), checkedMemberParts, out min, out max);
                }
                BuildResultScene(ress, result, stresIndex, typeStress, LocRD.Instance.GetString("ModelText_Unit_Stress", converter.Convert(1.0, typeof(string), null, null) as string),
                   converter, sceneToElements, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
                if (arrows) {
                    IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> tens = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
                    foreach (KeyValuePair<Scene2D, IList<IAnalysisElemBase>> dic in sceneToElements) {
                        tens.Add(dic.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
                    }
                    double max0;
                    // As in the Kc and Rfs branch, BuildTenzorPoints fills tens and returns the
                    // flat arrow list together with the base length max0.
                    IList<KeyValuePair<Point, IList<TenzorData>>> poinTenzors = BuildTenzorPoints(scenes, result, increment, -1, tens, matrix, onlyCheckedParts, out max0);

                    var loc = location == TypeLocationResult2D.Lower ? Element2DValueType.Max_Von : Element2DValueType.Min_Von;
                    IEnumerable<MinMaxValue2D> minMaxResultOneCaseMax = result.GetResultMinMaxInCase(Element2DValue.Sigma1, loc, checkedMemberParts, result.GetNumberIncrements() - 1);
                    IEnumerable<MinMaxValue2D> minMaxResultOneCaseMin = result.GetResultMinMaxInCase(Element2DValue.Sigma2, loc, checkedMemberParts, result.GetNumberIncrements() - 1);

                    double globalMax = 0;
                    if (minMaxResultOneCaseMax.Any()) {
                        globalMax = minMaxResultOneCaseMax.Max(x => x.Max);
                    }
                    if (minMaxResultOneCaseMin.Any()) {
                        globalMax = Math.Max(globalMax, minMaxResultOneCaseMin.Max(x => x.Max));
                    }
                    // Unset min and max values are filled from the shortest and longest arrow
                    // before max0 is scaled by max over globalMax. For example, a longest arrow of
                    // 30 with a globalMax of 120 turns a max0 of 12 into 3.
                    if (poinTenzors.Count > 0 && !globalMax.EQ(0, 10e-10)) {
                        if (max.IsNaN() || double.IsInfinity(max)) {
                            max = poinTenzors.Max(a => a.Value.First().Length);
                        }
                        if (min.IsNaN() || double.IsInfinity(min)) {
                            min = poinTenzors.Min(a => a.Value.First().Length);
                        }
                        max0 *= (max / globalMax);
                    }
                    foreach (KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> selectedScene in tens) {
                        var target = Arrow2DPresenter.CreateTenzorTarget(selectedScene.Value, max0, 1.0, TenzorPallete.Presure, min, max, -0.0003, 1.0);
                        selectedScene.Key.Add(target);
                    }
                }
            } else {
                // Any other stress value ends here. The null checks at the top run first, so a
                // null scenes, model or result returns without throwing.
                throw new ArgumentException(LocRM.Instance.GetString("DRPH_Stress_Results_Incorrection_Value"));
            }
        }
    }
}
