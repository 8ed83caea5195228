/*
 * Builds the 2D result scenes for concrete ULS strength checks. CreateScenesUlsStrengthConcrete
 * prepares one scene per member part, draws the selected stress, strain, Kc coefficient or
 * direction-tensor result into those scenes, can overlay the mesh, and hands the scenes and legend
 * to ResultSceneRepository. GetResultSceneConcreteCheckInSectuon draws a chosen value along
 * section cut lines. GetModelCutLines builds those lines by clipping each stored result section
 * against the bounding rectangle of the wall parts. Static switches translate the settings'
 * result-type enums into the presenter's drawing enums, and the AddLabelExtremeConcrete overloads
 * find a maximum or minimum and label it. Both drawing methods use the same vertical exaggeration
 * matrix taken from ExceededScaleZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CI.BasicTypes;
using CI.BasicTypes.CVectorFieldRelax;
using CI.BasicTypes.GiField;
using CI.CommonUI.DataManipulation;
using CI.CommonUI.DataManipulation.Table;
using CI.GiCL2D;
using CI.GiCL3D;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel.DrawFromData;
using CI.GraphicModel.Graphic3DModel.Core;
using CI.GraphicModel.ShowFromWS;
using CI.LibrariesPresentation.ShowFromWs.DrawFromData;
using CI.Math;
using CI.OpenModel.Bridge;
using CI.OpenModel.Bridge.Extensions;
using CI.Presentation2D.DrawingItems.DrawFromData;
using CI.SceneDrw2D;
using DRDDataProviderService.DRD1;
using DRDDataProviderService.Extensions;
using DRDModeler.DRDPlugIn.Data;
using DRDModeler.GraphicModel;
using DRDModeler.GraphicModelExt;
using DRDModeler.Properties;
using DRDPlugInModeler;
using SyneLin.DRDesign;
using SyneLin.DRDesign.AnalyticalModel;
using SyneLin.DRDesign.Extensions;
using SyneLin.DRDesign.Input;
using SyneLin.DRDesign.PUHCore;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.Helpers;
using SyneLin.DRDesignCalculator2.BridgeService;
using SyneLin.DRDesignCalculator.ScenesSetup;
using SyneLin.DRDesignCalculator.Msg;
using SyneLin.DRDesignCalculator.Result.Extensions;
using SyneLin.DRDesignCalculatorService;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Extensions;
using PrideZa.DRDesignCalculatorService.BridgeWs;
using SyneLin.IdeaProject.Management;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Geometry;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.TemplateFileManagerUI;
using PrideZa.BimApi;
using Point = System.Windows.Point;
using DRDDataProviderService.DRD1.PUHCore;
using SyneLin.DRDesign.Material;
using Material = SyneLin.DRDesign.Material;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Class for calculation and display result in Model and Analytical mode 
    /// Inherit from IDRDEditorItem
    /// </summary>
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        ///  Create scenes for concrete ULS strength results
        /// </summary>
        private bool CreateScenesUlsStrengthConcrete(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, IDRDResultNonLinear result)
        {
            Scene2D sceneLegend = null;

            // The matrix starts as the identity and only its Y axis is multiplied by
            // ExceededScaleZ. A factor of 2 therefore doubles every vertical distance and leaves X
            // unchanged. The same matrix is passed to every drawing call below, so results and
            // mesh line up.
            System.Windows.Media.Matrix matrix = new System.Windows.Media.Matrix();
            matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);
            // The drawing calls use this increment index. PrepareSceneConcreteParts below receives
            // checkSetupData.ActualIncrementIndex directly instead.
            int actualIncrement = this.GetActualIncrementIndexFromSetup(result, checkSetupData);

            Scene2D sceneToAddCuts = new Scene2D();

            // eNodesMax stays as the fallback when ResultNodesElements matches none of the cases.
            // Otherwise each setting maps to the TypeLocationResult2D member of the same name.
            TypeLocationResult2D typeLocationResult2D = TypeLocationResult2D.eNodesMax;
            switch (dRDDrawingSetup.ResultNodesElements)
            {
                case eResultNodesElements.eNodes:
                    typeLocationResult2D = TypeLocationResult2D.eNodes;
                    break;
                case eResultNodesElements.eNodesMax:
                    typeLocationResult2D = TypeLocationResult2D.eNodesMax;
                    break;
                case eResultNodesElements.eNodesMin:
                    typeLocationResult2D = TypeLocationResult2D.eNodesMin;
                    break;
                case eResultNodesElements.eElements:
                    typeLocationResult2D = TypeLocationResult2D.eElements;
                    break;
                case eResultNodesElements.eElementsMax:
                    typeLocationResult2D = TypeLocationResult2D.eElementsMax;
                    break;
                case eResultNodesElements.eElementsMin:
                    typeLocationResult2D = TypeLocationResult2D.eElementsMin;
                    break;
                case eResultNodesElements.eElementsCSA:
                    typeLocationResult2D = TypeLocationResult2D.eElementsCSA;
                    break;
                case eResultNodesElements.eBase:
                    typeLocationResult2D = TypeLocationResult2D.eBase;
                    break;
            }
            // Passed as false to every DrawStress and DrawStrain call in this method.
            bool needTransformCrossSection = false;

            // The result is a dictionary keyed by Scene2D, with one entry per prepared part scene.
            // All drawing below writes into these scenes.
            var dicParts = PrepareSceneConcreteParts(result, model2D, checkSetupData, dRDDrawingSetup, paletteSetting,
              checkSetupData.ActualIncrementIndex, checkSetupData.ArcLengthIncremetType, false, false);

            // With no part scenes there is nothing to draw into, so the method returns false
            // before anything is drawn or registered.
            if (dicParts.Count == 0)
            {
                return false;
            }
            TypeValueStrains2D typeValueStrains2D = TypeValueStrains2D.eCheckStrain;
            // The selected ULS result type picks the drawing routine. A value without a case
            // throws NotImplementedException, so a new enum member needs a case here and in the
            // matching converter methods.
            switch (dRDDrawingSetup.ConcreteUlsResultType)
            {
                case ConcreteUlsResultType.CheckStress:
                case ConcreteUlsResultType.Stress1:
                case ConcreteUlsResultType.Stress2:
                case ConcreteUlsResultType.StressX:
                case ConcreteUlsResultType.StressY:
                case ConcreteUlsResultType.StressXY:
                case ConcreteUlsResultType.StressEq:
                    // GetTypeValueStresses2D accepts exactly the stress members listed above plus
                    // CoeffKc. Any strain member would throw there.
                    TypeValueStresses2D drawElementType = GetTypeValueStresses2D(dRDDrawingSetup.ConcreteUlsResultType);
                    // The second-to-last argument is the negation of DrawResultOnSegmentPart. The
                    // legend scene comes back through the out parameter and is registered at the
                    // end.
                    DRResult2DPresenter.DrawStress(dicParts, drawElementType, typeLocationResult2D, needTransformCrossSection,
                           model2D, result, matrix, actualIncrement, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, out sceneLegend);
                    Element2DValue element2DValue = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);

                    // dicParts was checked to be non-empty, so FirstOrDefault returns a real entry
                    // and not the default pair with a null key.
                    sceneToAddCuts = dicParts.FirstOrDefault().Key;
                    break;
                case ConcreteUlsResultType.CoeffKc:
                    TypeValueStresses2D drawElementType2 = GetTypeValueStresses2D(dRDDrawingSetup.ConcreteUlsResultType);
                    // Without the advanced module, the location is forced to eNodesMin whatever
                    // ResultNodesElements selected. With the module, the mapped location from
                    // above is kept.
                    if (!DRDesignTemplatesTools.AdvancedModuleAvailable())
                    {
                        typeLocationResult2D = TypeLocationResult2D.eNodesMin;
                    }
                    DRResult2DPresenter.DrawStress(dicParts, drawElementType2, typeLocationResult2D, needTransformCrossSection,
                           model2D, result, matrix, actualIncrement, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, out sceneLegend);
                    Element2DValue element2DValue2 = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);

                    sceneToAddCuts = dicParts.FirstOrDefault().Key;
                    break;
                case ConcreteUlsResultType.CheckStrain:
                case ConcreteUlsResultType.Strain1:
                case ConcreteUlsResultType.Strain2:
                case ConcreteUlsResultType.StrainX:
                case ConcreteUlsResultType.StrainY:
                case ConcreteUlsResultType.StrainXY:
                case ConcreteUlsResultType.StrainEq:
                case ConcreteUlsResultType.Strain2Eq:
                    typeValueStrains2D = GetTypeValueStrains2D(dRDDrawingSetup.ConcreteUlsResultType);
                    // Strain drawing takes three more settings than stress drawing: the MemberAvg2
                    // flag, its radius and its minimum ratio.
                    DRResult2DPresenter.DrawStrain(dicParts, typeValueStrains2D, typeLocationResult2D, needTransformCrossSection,
                              model2D, result, matrix, actualIncrement, !dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType,
                              dRDDrawingSetup.MemberAvg2, dRDDrawingSetup.MemberAvg2Radius, dRDDrawingSetup.MemberAvg2MinRatio, out sceneLegend);
                    Element2DValue element2DValueStrain = GetElement2DValue(dRDDrawingSetup.ConcreteUlsResultType);
                    sceneToAddCuts = dicParts.FirstOrDefault().Key;
                    break;
                case ConcreteUlsResultType.Directions:
                    // For Directions, the Auxiliary table selects strain tensors and any other
                    // table selects stress tensors.
                    bool showDirectionsProportionalToAreas = checkSetupData.SelectedTable == CheckSetupData.TypeTable.Auxiliary;

                    bool addLegend = true;
                    DRModel2DPresenterSetup setup = new DRModel2DPresenterSetup();
                    setup.ExceededScaleZ = dRDDrawingSetup.ExceededScaleZ;
                    setup.DrawGrid = false;
                    setup.FillRegion = false;
                    setup.DrawInputLoad = false;
                    setup.LoadFactorPermanentLC = 1f;
                    setup.LoadScale = 1f;
                    setup.LoadWeight = 0;
                    setup.LoadScaleAllTypes = false;
                    setup.DrawSupports = true;
                    setup.DrawSolverData = false;
                    setup.DrawReinforcement = false;
                    setup.DrawCutLine = false;
                    setup.ActualItemId = 0;
                    setup.DrawActualItem = false;
                    setup.TypeIdentStr = string.Empty;
                    setup.ActualCalcCase = 0;
                    setup.LabelModelItemName = false;
                    setup.PaletteSetting = null;

                    setup.TypeIdentStr = "drdResults";
                    // The scale is clamped to at least 0.1. A stored 0 or -1 becomes 0.1, while
                    // 0.5 stays 0.5.
                    double scale = Math.Max(0.1, checkSetupData.ConcreteDirectionsScale);

                    if (showDirectionsProportionalToAreas)
                    {
                        // Both tensor calls receive addLegend and return no legend scene, so
                        // sceneLegend stays null on this branch.
                        DRResult2DPresenter.DrawStrainTenzors(dicParts, result, scale, actualIncrement, matrix, true,
                            dRDDrawingSetup.PaletteType, addLegend);
                    }
                    else
                    {
                        DRResult2DPresenter.DrawStressTenzors(dicParts, result, scale, actualIncrement, matrix, true,
                        dRDDrawingSetup.PaletteType, addLegend);
                    }

                    // dicParts is non-empty here, so firstScene is an actual part scene.
                    Scene2D firstScene = dicParts.FirstOrDefault().Key;

                    // Inserts the first part scene into sceneToAddCuts as a block placed at the
                    // origin.
                    sceneToAddCuts.AddBlockInsert(firstScene, 1, 0, new Point(0, 0), "", null, "");
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The element mesh and the Voronoi mesh are both drawn into every part scene. They use
            // the same matrix and the same member and node label flags as each other.
            if (dRDDrawingSetup.DrawMesh)
            {
                bool drawMeshMemberLabel = dRDDrawingSetup.DrawMeshMemberLabel;
                bool drawMeshNodeLabel = dRDDrawingSetup.DrawMeshNodeLabel;
                DRResult2DPresenter.DrawMesh(dicParts, model2D, result, drawMeshMemberLabel, drawMeshNodeLabel,
                     matrix, true);

                DRResult2DPresenter.DrawVoronoiMesh(dicParts, model2D, result,
               drawMeshMemberLabel, drawMeshNodeLabel,
               matrix, true);
            }

            // Registers the part scenes under the UlsStrength table together with the legend. The
            // legend is null when the Directions branch ran.
            ResultSceneRepository.AddResultScene(CheckSetupData.TypeTable.UlsStrength, checkSetupData, dRDDrawingSetup, dicParts, sceneLegend);
            return true;
        }

        /// <summary>
        /// Returns true only when the scene has non-empty bounds and at least one cut line exists.
        /// In that case it draws the optional mesh and the cut values into the given scene.
        /// Otherwise it returns false without drawing, and sceneLegend stays null.
        /// </summary>
        private bool GetResultSceneConcreteCheckInSectuon(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup dRDDrawingSetup, IDRDResultNonLinear result, int increment, Scene2D scene, TypeValueCut typeValueCut, out Scene2D sceneLegend)
        {
            // The out parameter must be assigned on every path, including both false returns
            // below.
            sceneLegend = null;
            if (!scene.Bounds.IsEmpty)
            {
                System.Windows.Media.Matrix matrix = new System.Windows.Media.Matrix();
                matrix.Scale(1, dRDDrawingSetup.ExceededScaleZ);


                // One cut line is built per entry in DataWs.ResultSections, so the list is empty
                // when no sections are defined.
                IList<CutLine2D> cutLines = GetModelCutLines(model2D, DataWs);
                if (cutLines.Count > 0)
                {
                    if (dRDDrawingSetup.DrawMesh)
                    {
                        bool drawMeshMemberLabel = dRDDrawingSetup.DrawMeshMemberLabel;
                        bool drawMeshNodeLabel = dRDDrawingSetup.DrawMeshNodeLabel;
                        // This overload draws into a single scene and passes null as the last
                        // argument, where the dictionary overload in
                        // CreateScenesUlsStrengthConcrete passes true.
                        DRResult2DPresenter.DrawMesh(scene, model2D, result, drawMeshMemberLabel, drawMeshNodeLabel,
                             matrix, null);
                        DRResult2DPresenter.DrawVoronoiMesh(scene, model2D, result, drawMeshMemberLabel, drawMeshNodeLabel,
                     matrix, null);
                    }


                    // The scale and the label type for the values drawn along the cuts both come
                    // from the check setup. They are passed unchanged to DrawCutValue.
                    var scale = checkSetupData.SectionResultsScale;


                    var typeLabel = checkSetupData.SectionResultsTypeLabel;

                    // Same mapping as in CreateScenesUlsStrengthConcrete. The two switches must be
                    // kept in step when eResultNodesElements changes.
                    TypeLocationResult2D typeLocationResult2D = TypeLocationResult2D.eNodesMax;
                    switch (dRDDrawingSetup.ResultNodesElements)
                    {
                        case eResultNodesElements.eNodes:
                            typeLocationResult2D = TypeLocationResult2D.eNodes;
                            break;
                        case eResultNodesElements.eNodesMax:
                            typeLocationResult2D = TypeLocationResult2D.eNodesMax;
                            break;
                        case eResultNodesElements.eNodesMin:
                            typeLocationResult2D = TypeLocationResult2D.eNodesMin;
                            break;
                        case eResultNodesElements.eElements:
                            typeLocationResult2D = TypeLocationResult2D.eElements;
                            break;
                        case eResultNodesElements.eElementsMax:
                            typeLocationResult2D = TypeLocationResult2D.eElementsMax;
                            break;
                        case eResultNodesElements.eElementsMin:
                            typeLocationResult2D = TypeLocationResult2D.eElementsMin;
                            break;
                        case eResultNodesElements.eElementsCSA:
                            typeLocationResult2D = TypeLocationResult2D.eElementsCSA;
                            break;
                        case eResultNodesElements.eBase:
                            typeLocationResult2D = TypeLocationResult2D.eBase;
                            break;
                    }

                    // Draws the requested cut value along every cut line into the scene and
                    // returns the legend through the out parameter.
                    DRResult1DPresenter.DrawCutValue(scene, typeValueCut,
                        typeLocationResult2D, model2D, result, cutLines,
                        scale, typeLabel, matrix, increment, out sceneLegend);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Computes the axis-aligned bounding rectangle of all Wall2D outlines, using only the
        /// segment end points. Each result section is then turned into one straight CutLine2D
        /// spanning that rectangle, in the enumeration order of ResultSections.
        /// </summary>
        private static IList<CutLine2D> GetModelCutLines(IDRModel2D model2D, DRDDataContract dataWs)
        {
            // Min and Max throw InvalidOperationException on an empty sequence. This happens when
            // the member has no Wall2D part, or when a wall outline has no segments.
            double xMin = model2D.Member.Parts.OfType<Wall2D>().Min(p => p.Geometry.Outline.Segments.Min(s => s.EndPoint.X));

            double xMax = model2D.Member.Parts.OfType<Wall2D>().Max(p => p.Geometry.Outline.Segments.Max(s => s.EndPoint.X));
            double yMin = model2D.Member.Parts.OfType<Wall2D>().Min(p => p.Geometry.Outline.Segments.Min(s => s.EndPoint.Y));

            double yMax = model2D.Member.Parts.OfType<Wall2D>().Max(p => p.Geometry.Outline.Segments.Max(s => s.EndPoint.Y));

            // The rectangle is traced as a closed polyline: (xMin,yMin), (xMax,yMin), (xMax,yMax),
            // (xMin,yMax), then back to the start. For example, walls spanning x 0..10 and y 0..3
            // give the corners (0,0), (10,0), (10,3) and (0,3).
            PolyLine2D area = new PolyLine2D();
            area.StartPoint = new IdaComPoint2D(xMin, yMin);
            area.Segments.Add(new LineSegment2D(new Point(xMax, yMin)));
            area.Segments.Add(new LineSegment2D(new Point(xMax, yMax)));
            area.Segments.Add(new LineSegment2D(new Point(xMin, yMax)));
            area.Segments.Add(new LineSegment2D(new Point(xMin, yMin)));

            // These out targets are reused on every iteration. Only start and end are used, and
            // point and segment are discarded.
            Point start = new Point();
            Point end = new Point();
            Point point = new Point();
            ISegment2D segment = null;
            List<CutLine2D> cutLines = new List<CutLine2D>();
            // Each section is stored as a begin point plus a direction vector, and the line is
            // intersected with the rectangle.
            foreach (System.Collections.Generic.KeyValuePair<int, SectionResultSettings> item in dataWs.ResultSections)
            {
                Point beginSection = new Point(item.Value.BeginX, item.Value.BeginY);
                Vector vectorSection = new Vector(item.Value.VectorX, item.Value.VectorY);

                // Two searches on the same line give the StartPoint and EndPoint crossings with
                // the rectangle, which become the ends of the cut.
                GeomTools2D.GetIntersectionWithPolyline(beginSection, vectorSection, area, IntersectionType.StartPoint, false, out start, out point, out segment);
                GeomTools2D.GetIntersectionWithPolyline(beginSection, vectorSection, area, IntersectionType.EndPoint, false, out end, out point, out segment);

                // When the two crossings coincide within 1e-6, the EndPoint search is repeated
                // starting from start instead of from the section's begin point.
                if (Extension.IsEqual(start, end, 1e-06))
                {
                    GeomTools2D.GetIntersectionWithPolyline(start, vectorSection, area, IntersectionType.EndPoint, false, out end, out point, out segment);
                }

                // Each cut is a single straight segment from start to end.
                PolyLine2D polyline = new PolyLine2D();
                polyline.StartPoint = new IdaComPoint2D(start);
                polyline.Segments.Add(new LineSegment2D(end));
                cutLines.Add(new CutLine2D() { Geometry = polyline });
            }
            return cutLines;
        }

        /// <summary>
        /// Get Type of concret result presentation
        /// </summary>
        private static TypeValueStresses2D GetTypeValueStresses2D(ConcreteUlsResultType type)
        {
            // Maps the stress members and CoeffKc one-to-one to presenter values. Strain members
            // and Directions throw, so CreateScenesUlsStrengthConcrete sends strain types to
            // GetTypeValueStrains2D instead.
            switch (type)
            {
                case ConcreteUlsResultType.CheckStress:
                    return TypeValueStresses2D.eCheckStress;
                case ConcreteUlsResultType.Stress1:
                    return TypeValueStresses2D.eS1;
                case ConcreteUlsResultType.Stress2:
                    return TypeValueStresses2D.eS2;
                case ConcreteUlsResultType.StressX:
                    return TypeValueStresses2D.eSx;
                case ConcreteUlsResultType.StressY:
                    return TypeValueStresses2D.eSy;
                case ConcreteUlsResultType.StressXY:
                    return TypeValueStresses2D.eSxy;
                case ConcreteUlsResultType.CoeffKc:
                    return TypeValueStresses2D.eCoeffKc;
                case ConcreteUlsResultType.StressEq:
                    return TypeValueStresses2D.eSeq;
                default:
                    throw new NotImplementedException("ConvertConcreteUlsResultType");
            }
        }

        /// <summary>
        /// Get Type of concret result presentation
        /// </summary>
        private static TypeValueStrains2D GetTypeValueStrains2D(ConcreteUlsResultType type)
        {
            // Strain counterpart of GetTypeValueStresses2D. Stress members, CoeffKc and Directions
            // reach the default case and throw.
            switch (type)
            {
                case ConcreteUlsResultType.CheckStrain:
                    return TypeValueStrains2D.eCheckStrain;
                case ConcreteUlsResultType.Strain1:
                    return TypeValueStrains2D.eEps1;
                case ConcreteUlsResultType.Strain2:
                    return TypeValueStrains2D.eEps2;
                case ConcreteUlsResultType.StrainX:
                    return TypeValueStrains2D.eEpsX;
                case ConcreteUlsResultType.StrainY:
                    return TypeValueStrains2D.eEpsY;
                case ConcreteUlsResultType.StrainXY:
                    return TypeValueStrains2D.eEpsXY;
                case ConcreteUlsResultType.StrainEq:
                    return TypeValueStrains2D.eEpsEq;
                case ConcreteUlsResultType.Strain2Eq:
                    return TypeValueStrains2D.eEpsEqSumm2;
                default:
                    throw new NotImplementedException("ConvertConcreteUlsResultType");
            }
        }
        private static Element2DValue GetElement2DValue(ConcreteUlsResultType type)
        {
            // Covers every stress and strain member plus CoeffKc. Directions has no case and
            // throws.
            switch (type)
            {
                case ConcreteUlsResultType.CheckStress:
                    return Element2DValue.eCheckStress;
                case ConcreteUlsResultType.Stress1:
                    return Element2DValue.eS1;
                case ConcreteUlsResultType.Stress2:
                    return Element2DValue.eS2;
                case ConcreteUlsResultType.StressX:
                    return Element2DValue.eSx;
                case ConcreteUlsResultType.StressY:
                    return Element2DValue.eSy;
                case ConcreteUlsResultType.StressXY:
                    return Element2DValue.eSxy;
                case ConcreteUlsResultType.CoeffKc:
                    return Element2DValue.eCoeffKc;
                case ConcreteUlsResultType.CheckStrain:
                    return Element2DValue.eCheckStrain;
                case ConcreteUlsResultType.Strain1:
                    return Element2DValue.eEps1;
                case ConcreteUlsResultType.Strain2:
                    return Element2DValue.eEps2;
                case ConcreteUlsResultType.StrainX:
                    return Element2DValue.eEpsX;
                case ConcreteUlsResultType.StrainY:
                    return Element2DValue.eEpsY;
                case ConcreteUlsResultType.StrainXY:
                    return Element2DValue.eEpsXY;
                case ConcreteUlsResultType.StrainEq:
                    return Element2DValue.eEpsEq;
                case ConcreteUlsResultType.StressEq:
                    return Element2DValue.eSeq;
                case ConcreteUlsResultType.Strain2Eq:
                    return Element2DValue.eEps2;
                default:
                    throw new NotImplementedException("ConvertConcreteUlsResultType");
            }
        }

        /// <summary>
        /// Returns Element1DValue based on selected reinforcement results type
        /// </summary>
        private static int GetElement1DValueReinforcementUls(DRDDrawingSetup dRDDrawingSetup)
        {
            // Translates the reinforcement result type through GetElement1DValue, then returns the
            // Element1DValue as an int.
            return (int)GetElement1DValue(dRDDrawingSetup.ReinforcementUlsResultType);
        }

        private static int GetElement1DValueStressLimitation(DRDDrawingSetup dRDDrawingSetup)
        {
            // Unlike the other helpers, the stress-limitation enum is cast straight to int with no
            // translation through Element1DValue.
            return (int)dRDDrawingSetup.StressLimitationResultType;
        }

        private static Element1DValue GetElement1DValue(ReinforcementUlsResultType type)
        {
            // Only these five reinforcement result types are mapped. Any other value throws
            // NotImplementedException.
            switch (type)
            {
                case ReinforcementUlsResultType.StressX:
                    return Element1DValue.eSx;
                case ReinforcementUlsResultType.EpsX:
                    return Element1DValue.eEpsX;
                case ReinforcementUlsResultType.CheckStrain:
                    return Element1DValue.eCheckStrain;
                case ReinforcementUlsResultType.CheckStress:
                    return Element1DValue.eCheckStress;
                case ReinforcementUlsResultType.CheckYieldStress:
                    return Element1DValue.eCheckFyStress;
                default:
                    throw new NotImplementedException("GetElement1DValue");
            }
        }

        private static int GetElement1DValueBondModel(DRDDrawingSetup dRDDrawingSetup)
        {
            // Same pattern as the reinforcement helper, but using the bond-model result type.
            return (int)GetElement1DValue(dRDDrawingSetup.BondModelResultType);
        }

        private static Element1DValue GetElement1DValue(BondModelResultType type)
        {
            // Each bond-model result type maps to one Element1DValue. Values without a case throw
            // NotImplementedException.
            switch (type)
            {
                case BondModelResultType.CheckStrain:
                    return  Element1DValue.eCheckBondForceStrain;
                case BondModelResultType.CheckStress:
                    return Element1DValue.eCheckBondForceStress;
                case BondModelResultType.Stress:
                    return Element1DValue.eBondForceStress;
                case BondModelResultType.Eps:
                    return Element1DValue.eBondForceStrain;
                case BondModelResultType.EndsN:
                    return Element1DValue.eBondForceEnds;
                case BondModelResultType.BondForce:
                    return Element1DValue.eBondForce;
                case BondModelResultType.CheckBondForce:
                    return Element1DValue.eCheckBondForce;
                default:
                    throw new NotImplementedException("GetElement1DValue");
            }
        }

        /// <summary>
        /// Returns Element1DValue based on selected reinforcement ratio type
        /// </summary>
        private static int GetElement1DValueReinforcementRatio(DRDDrawingSetup dRDDrawingSetup)
        {
            // Any value other than ReinforcementRatioX, including values added later, yields the Y
            // ratio.
            if (dRDDrawingSetup.ReinforcementRatioResultType == ReinforcementRatioResultType.ReinforcementRatioX)
            {
                return (int)Element1DValue.eReinforcementRatioX;
            }
            return (int)Element1DValue.eReinforcementRatioY;
        }

        private void AddLabelExtremeConcrete(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix,
            IDRDResultNonLinear result, IList<MemberPart2D> parts, int increment, Element2DValue extremeValue, Element2DValue presentValue,
            bool addMaximum, bool addMinimum, double textHeight,
            CheckSetupData.TypeTable selectedTable)
        {
            // With both flags set, two black labels are added, maximum first and then minimum.
            // With neither set, nothing is drawn.
            if (addMaximum)
            {
                AddLabelExtremeConcrete(scene, matrix, result, parts, increment,
                    extremeValue, presentValue, true, Colors.Black, textHeight, selectedTable);
            }
            if (addMinimum)
            {
                AddLabelExtremeConcrete(scene, matrix, result, parts, increment,
                    extremeValue, presentValue, false, Colors.Black, textHeight, selectedTable);
            }
        }

        private void AddLabelExtremeConcrete(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix,
            IDRDResultNonLinear result, IList<MemberPart2D> parts, int increment, Element2DValue extremeValue,
            Element2DValue presentValue, bool isMaximum, Color color, double textHeight, CheckSetupData.TypeTable selectedTable)
        {
            string strValuePresentedFor = Resources.ValuePresentedFor;
            // The extreme is searched by extremeValue across the given parts at this increment.
            // The label then names presentValue, so the location can be chosen by one quantity
            // while another quantity is reported.
            var minMaxValue = DROveralResultPresenter.GetMaxCriteriaConrete(parts, result, increment, extremeValue, isMaximum);

            // Builds the label from the ValuePresentedFor resource, the display name of
            // presentValue, and "(max)" or "(min)" depending on isMaximum. With isMaximum false,
            // for example, the text ends in "(min)".
            string text = $"{strValuePresentedFor} {GetElement2DValueName(presentValue)}({(isMaximum ? "max" : "min")})";
            // Passes the found extreme, the label text, the colour and the text height on to the
            // overload that places the label in the scene.
            AddLabelExtremeConcrete(scene, matrix, result, minMaxValue, presentValue, text, color, textHeight, selectedTable);
        }
    }
}
