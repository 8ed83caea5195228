/*
 * Draws a reinforced cross-section into 2D scenes in four ways: the whole section with an optional
 * caption and labels, numbered markers with strain diagrams at the vertices of the concrete
 * components, numbered markers on the outline of a single component, and fibre depictions of the
 * reinforcement components. The section is built from nested blocks: the drawn section and an
 * optional label scene are stacked and scaled by the global display scale, then combined with a
 * caption block. The fibre methods walk a closed polygon the same way: the index before the first
 * vertex wraps to Count - 2, and a last vertex that repeats the first counts as the closing point,
 * not as a new vertex. For each vertex, a deformation plane for the component and, where one
 * exists, its check-point result are passed to the drawing helpers.
 */
using CI.Common;
using GALVENO.Concrete.Results;
using CI.Geometry2D;
using static CI.Geometry2D.GeomTools2D;
using CI.GiCL2D;
using CI.Math;
using CI.Presentation2D;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Linq;
using CI.Geometry3D;
using CI.Math.LinearAlgebra;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// If the model has no profile outline component, only a title is drawn. Otherwise the
        /// section is drawn into its own scene and inserted into the given scene, and modelLabel
        /// decides whether caption and label blocks are added around it.
        /// </summary>
        public static void PresentReinfSectionModel(IReinforcedSectModel reinfSectModel,
            IReinforcedSection reinfSection,
            Scene2D scene,
            SetupPresenter setupPresent,
            double lcsRotation,
            bool modelLabel,
            bool dimLines,
            bool axis, 
            bool shearReinf,
            IResultCheckBase actCheckBase = null,
            IResListChecks resultsList = null,
            double? checkAngle = null,
            IResOneCombiExtended result = null)
        {
            // Without a component flagged as profile outline there is no section to draw, so only
            // the title is shown.
            if (!reinfSectModel.SectCompModels.Any(x => x.IsProfileOutline == true))
            {
                DrawSectionTitle(scene);
                return;
            }

            var symBlocks = new List<Scene2D>();

            Scene2D symBlock0_NoLabels = null;
            ISceneItem srItem0 = null;

            var symBlock0 = new Scene2D();

            // The overload without modelLabel draws the section itself into symBlock0, whose
            // bounds later place the caption and the label column.
            PresentReinfSectionModel(reinfSectModel, reinfSection, symBlock0, setupPresent, lcsRotation, dimLines, axis, shearReinf, actCheckBase, resultsList, checkAngle, result);

            if (modelLabel)
            {
                var label = string.Format(CultureInfo.InvariantCulture, "<CaptionReinfSect>", reinfSection.GetName());
                // The caption goes into its own scene, anchored at the left X bound of the drawn
                // section on the baseline Y = 0.
                symBlock0_NoLabels = new Scene2D();
                symBlock0_NoLabels.AddBoldRtfLabel(label, -0.0045, new Point(symBlock0.GetBoundsForInsertions().X, 0d), 0d, Scene2D.TextAlign.BaselineLeft, null, null);
            }
            symBlocks.Add(symBlock0);
            if (modelLabel)
            {
                var symBlockLabels = new Scene2D();
                // Section labels are laid out against the width of the drawn section so that they
                // line up with it.
                AddSectionLabels(reinfSectModel, reinfSection, symBlockLabels, setupPresent, lcsRotation, symBlock0.GetBoundsForInsertions().Width, true, 25);
                symBlocks.Add(symBlockLabels);
            }
            // The section and its labels are stacked along the Y axis in one block, scaled by the
            // global display scale.
            double scale = RENRITIA.GUI.GlobSett.Drawing.DisplayScale;
            var symBlock = new Scene2D();
            srItem0 = symBlock.InsertBlock(symBlocks, 0d, new Point(), scale, Scene2D.BlockInsertStack.Orientation.Pos_Y_Axis, null);

            var symBlockList = new List<Scene2D>() { symBlock };
            // symBlock0_NoLabels is only created when modelLabel is true, so it is only added
            // then; the caption block is stacked with the scaled section along the Z axis.
            if (modelLabel) symBlockList.Add(symBlock0_NoLabels);
            ISceneItem item = scene.InsertBlock(symBlockList, 0d, new Point(), -0.0030, Scene2D.BlockInsertStack.Orientation.Pos_Z_Axis, null);
            return;
        }

        public static void CreateMarkAndDepictConcreteFibres(IReinforcedSectModel reinfSectModel,
            PlaneDeformation planeDef, Scene2D scene,
            SetupPresenter setupPresent, double lcsRotation,
            double extrStrain, double extrStress, int numExtremeFibres,
            IList<IResultComponentBase> componentResults, bool onlyDepict, bool stressStrainRotated)
        {
            int numberIndex = 0;
            // M is true when more than one non-outline component exists. Only then is each label
            // prefixed with the component's running number and a localized text, so labels from
            // different components can be told apart.
            bool M = (reinfSectModel.SectCompModels.Count(x => !x.IsProfileOutline == true) > 1);
            int cnt = 0;
            foreach (var component in reinfSectModel.SectCompModels.Where(x => !x.IsProfileOutline == true))
            {

                if (component != null)
                {
                    ++cnt;
                    string note = M ? cnt.ToString() + RENRITIA.GUI.Tools.LocalizeManager.Instance.STR_LABEL_DEPICT_COMPONENT_MODEL : string.Empty;
                    // Curves are not split by edge length because the limit is double.MaxValue,
                    // while markers use an edge length limit of 5.
                    var cPop = new DiscretizationParam();
                    cPop.CurveSegmentationMethod = DiscretizationMethod.MaxEdgeLength;
                    cPop.MaxEdgeLengthInCurves = double.MaxValue;
                    cPop.MaxEdgeLengthForMarkers = 5;
                    IPolygon2D outline = GiCl2dToolsEx.GetOutlineOfComponent(component.GetOutlineInProfile() as ICssComponent, cPop);
                    if (outline != null)
                    {
                        IPolygonReader outlinePoints = new PolygonReader(outline as List<Point>);
                        if (outlinePoints != null)
                        {
                            // The deformation plane is computed for each component from the global
                            // plane and the component results.
                            PlaneDeformation componentDefPlane = component.GetReinfSectPlane(PlaneDeformationType.TotalPlane, planeDef, component, componentResults);
                            IList<IResultCheckPoint> results = null;
                            if (componentResults != null)
                            {
                                // Only the first result for this component is used, and only if it
                                // is a check result that carries check points.
                                var results1 = componentResults.FirstOrDefault(x => x.Component == component);
                                if ((results1 != null) && (results1 is IResultCheck))
                                    results = ((IResultCheck)results1).CheckPoints;
                            }
                            if (results != null)
                            {
                                foreach (var pt in results)
                                {
                                    // IndexOf returns the first matching entry, so a point that
                                    // occurs more than once in the list gets the index of its
                                    // first occurrence.
                                    int ii = results.IndexOf(pt);
                                    // Neighbours wrap around a closed ring whose last point
                                    // repeats the first. For 5 points, index 0 gets previous 3 and
                                    // next 1, which skips the duplicate at 4.
                                    int iPrev = ii == 0 ? results.Count - 2 : ii - 1;
                                    int iSucc = ii == results.Count - 1 ? 0 : ii + 1;
                                    Point ptPrev = results[iPrev].Shift.ToPoint();
                                    Point ptSucc = results[iSucc].Shift.ToPoint();
                                    // The last point is skipped when it lies within 1e-9 of the
                                    // first, since it only closes the ring.
                                    if ((ii != results.Count - 1) || !(pt.Shift.ToPoint().DistTo(results[0].Shift.ToPoint()) < 1e-9))
                                    {
                                        // colinear stays true only when no earlier point lies
                                        // within 0.0001 of this one, so a repeated position gets a
                                        // single diagram.
                                        bool colinear = true;
                                        for (int i = ii - 1; i >= 0; --i)
                                        {
                                            if (results[ii].Shift.ToPoint().DistTo(results[i].Shift.ToPoint()) < 0.0001)
                                                colinear = false;
                                        }
                                        if (colinear)
                                        {
                                            // numberIndex is 0 here, so each marker gets one label
                                            // with its 1-based position.
                                            string[] notes = new string[numberIndex == 0 ? 1 : 2];
                                            notes[0] = note + (ii + 1).ToString();
                                            if (numberIndex != 0)
                                                notes[1] = note + results.Count.ToString();
                                            // The diagram is drawn at the check point's shift
                                            // position, and the neighbours, the outline and the
                                            // check point itself are passed along.
                                            DrawStrainDiagram(component, componentDefPlane, scene, setupPresent, lcsRotation,
                                            extrStrain, extrStress, numExtremeFibres, onlyDepict, stressStrainRotated,
                                            pt.Shift.ToPoint(), ptPrev, ptSucc, notes, outlinePoints, pt);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Without check results the component's control points are walked
                                // instead, with the same ring wrapping and the same skipping of a
                                // closing duplicate.
                                int ii = -1;
                                foreach (var pt in (component as ModelPolygonComponent).ControlPoints)
                                {
                                    ++ii;
                                    if (ii == (component as ModelPolygonComponent).ControlPoints.Count - 1 &&
                                        pt.DistTo((component as ModelPolygonComponent).ControlPoints[0]) < 1e-9)
                                        continue;
                                    int iPrev = ii == 0 ? (component as ModelPolygonComponent).ControlPoints.Count - 2 : ii - 1;
                                    int iSucc = ii == (component as ModelPolygonComponent).ControlPoints.Count - 1 ? 0 : ii + 1;
                                    Point ptPrev = (component as ModelPolygonComponent).ControlPoints[iPrev];
                                    Point ptSucc = (component as ModelPolygonComponent).ControlPoints[iSucc];
                                    // When the first point coincides with the last, the first
                                    // marker carries both labels. For 5 control points where the
                                    // last repeats the first, point 1 is labelled 1 and 5.
                                    bool closing = ii == 0 &&
                                        pt.DistTo((component as ModelPolygonComponent).ControlPoints[(component as ModelPolygonComponent).ControlPoints.Count - 1]) < 1e-9;
                                    string[] notes = new string[closing ? 2 : 1];
                                    notes[0] = note + (ii + 1).ToString();
                                    if (closing)
                                        notes[1] = note + (component as ModelPolygonComponent).ControlPoints.Count.ToString();

                                    IResultCheckPoint result = null;
                                    if (componentResults != null)
                                    {
                                        // Each control point looks up its own check-point result;
                                        // without component results it stays null and the diagram
                                        // is drawn without one.
                                        result = component.GetResultCheckPoint(pt, componentResults);
                                    }
                                    DrawStrainDiagram(component, componentDefPlane, scene, setupPresent, lcsRotation,
                                    extrStrain, extrStress, numExtremeFibres, onlyDepict, stressStrainRotated,
                                    pt, ptPrev, ptSucc, notes, outlinePoints, result);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks each outline vertex of one component with its 1-based number, without strain
        /// diagrams; a null component or outline leaves the scene unchanged.
        /// </summary>
        public static void CreateMarkAndDepictComponentFibres(ICssComponent component,            
            Scene2D scene,
            SetupPresenter setupPresent, double lcsRotation, double textHeight)
        {
            if (component == null)
                return;
            var outlinePoints = GiCl2dToolsEx.GetPolygonOutlineOfComponent(component as ICssComponent);

            if (outlinePoints == null)
                return;

            // The loop stops before the last vertex, which repeats the first on a closed outline.
            // Because i stays below Count - 1, the next index is always i + 1, while the previous
            // index of vertex 0 wraps to Count - 2.
            for (var i = 0; i < outlinePoints.Count - 1; ++i)
            {
                var ii = i;
                var ip = ii == 0 ? outlinePoints.Count - 2 : ii - 1;
                var ip2 = ii == outlinePoints.Count - 1 ? 0 : ii + 1;
                string[] notes = new string[1];
                notes[0] = (i + 1).ToString();
                double xlPos = 0d, ylPos = 0d;
                // GetPointByIndex writes the vertex coordinates into the ref variables.
                outlinePoints.GetPointByIndex(i, ref xlPos, ref ylPos);
                double xlPosPrev = 0d, ylPosPrev = 0d;
                outlinePoints.GetPointByIndex(ip, ref xlPosPrev, ref ylPosPrev);
                double xlPosSucc = 0d, ylPosSucc = 0d;
                outlinePoints.GetPointByIndex(ip2, ref xlPosSucc, ref ylPosSucc);

                // Each marker block is inserted at scale 1.0 at the origin, with the vertex, its
                // two neighbours and the whole outline passed to the helper.
                scene.InsertBlock(RebarOffsetDimLineHelper.DepictConcreteFibrePolOutline(new Point(xlPos, ylPos),
                new Point(xlPosPrev, ylPosPrev), new Point(xlPosSucc, ylPosSucc), outlinePoints, notes, string.Empty, 0,
                setupPresent, lcsRotation, setupPresent.GetRotation_InGrad(), false, true, 0d, null, textHeight), 1.0, 0.0, new Point(), "", null, "");

            }
            return;
        }
        /// <summary>
        /// Draws a fibre depiction for each component flagged as reinforcement, using the
        /// presenter's bold-label and bar-colour settings.
        /// </summary>
        public static void DepictReinforcementBars(IReinforcedSectModel reinfSectModel,
            PlaneDeformation planeDef,
            Scene2D scene,
            SetupPresenter setupPresent,
            double lcsRotation,
            double extrStrain, 
            double extrStress, 
            int numExtremeFibres,
            IList<IResultComponentBase> componentResults, bool onlyDepict, bool stressStrainRotated)
        {
            PlaneDeformation planeDefConcr = reinfSectModel.GetReinfSectPlane(PlaneDeformationType.TotalPlane, planeDef, componentResults);

            foreach (var component in reinfSectModel.SectCompModels.Where(x => x.IsReinforcement == true))
            {
                // Each bar gets a deformation plane computed for its own component from the global
                // plane and the component results.
                PlaneDeformation componentDefPlane = component.GetReinfSectPlane(PlaneDeformationType.TotalPlane, planeDef,component, componentResults);

                DepictComponentFibre(component, componentDefPlane,
                    scene,
                    setupPresent, lcsRotation,
                    extrStrain, extrStress, numExtremeFibres,
                    componentResults,
                    onlyDepict, stressStrainRotated,
                    setupPresent.BoldLabels, setupPresent.ReinforceBarColor);
            }

        }

    }
}
