/*
 * Draws per-component strain and stress labels for a reinforced-section results view, and draws
 * the cross-section itself. Both label methods first look up stress and strain at the component's
 * centre of gravity on the total deformation plane, and draw nothing if that lookup fails. They
 * then place text and a background shape in the shared Scene2D. PresentCrossSection draws the
 * section outline first, then the optional bar and stirrup axes, the markers and the combination
 * title. It uses BuildCrossSection to keep only fibers and tendons that have a matching model
 * component.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using App.Metadata;
using GALVENO.Base.Demo.Shapes;
using CI.BasicTypes;
using CI.Common;
using GALVENO.Concrete.Results;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.ServicesPresentationTypes.Concrete;
using GALVENO.ServicesTypes;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.LimitState.Concrete.Enum;
using GALVENO.UI.Geometries;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ServicePoint.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        #region Private Methods

        /// <summary>
        /// Draws the component's shape with its strain text when results are given. When
        /// showEffectiveDPlaneStrainInTit is set, it also writes a numbered label just outside the
        /// component's circle.
        /// </summary>
        private static void DrawComponentStrainLabel(ISectCompModel sectCompAlsoStressedCGInfo, PlaneDeformation oPlaneDefInfo, Scene2D oScene,
            SetupPresenter setupPresenter, double thickness, double ai_dtopten, double ai_ddowncomb, int barCount, IList<IResultComponentBase> oResultComponents,
            bool showEffectiveConcArea, bool rotateByPlaneAngle, bool showSigmyEps, bool showEffectiveDPlaneStrainInTit)
        {
            Point compAreaOrStrCG = default(Point);
            double strainPPD;
            double stresPPD;
            // Samples the total deformation plane at the projected centre of gravity. A false
            // result means no stress or strain is available, so nothing is drawn.
            if (!ReinfSectionModelPresenter.BasicPlaneDeformationInformation(sectCompAlsoStressedCGInfo, oPlaneDefInfo, GeometryProjection.Project(GetComponentCGCoordinates(sectCompAlsoStressedCGInfo)), PlaneDeformationType.TotalPlane, oResultComponents, out stresPPD, out strainPPD))
            {
                return;
            }
            Point effCompCGCoordinates = ReinforcedSectionModelPresenter2D.GetRealCoordinatesFromScreen(GetComponentCGCoordinates(sectCompAlsoStressedCGInfo), thickness);
            string tendonDelta = PlaneStrainCalculations.GetTendonDeltaStringWithPrestress(strainPPD, stresPPD);
            if (oResultComponents != null)
            {
                Scene2D oUsedSceneIfEffComp = Scene2D.CreateBackground();
                oUsedSceneIfEffComp.FillPattern = new Scene2D.FillPattern(GetComponentColor(sectCompAlsoStressedCGInfo), 0d);
                oUsedSceneIfEffComp.LinePattern = new Scene2D.LinePattern(GetComponentOutlineColor(sectCompAlsoStressedCGInfo));
                // A hatched area is fetched only when the effective concrete area is not being
                // shown. Otherwise null is passed and the shape is drawn without hatching.
                object affectedArea = showEffectiveConcArea ? null : ReinforcedSectionModelPresenter2D.GetHatchedDataForSectComponentFromResults(sectCompAlsoStressedCGInfo, GetComponentCGCoordinates(sectCompAlsoStressedCGInfo), oResultComponents);
                // The shape is drawn with a radius of half the component diameter, centred on the
                // real-coordinate centre of gravity.
                ShapePresenter.Draw(oUsedSceneIfEffComp, new[] { effCompCGCoordinates }, GetComponentDiameter(sectCompAlsoStressedCGInfo) / 2, SetupPresenter.ConcEffArea(oUsedSceneIfEffComp),
                    SetupPresenter.ConcAlsoStressAreas(oUsedSceneIfEffComp), affectedArea);
                ISceneItem oVisualTextStressComp =
                    oScene.Visualize(oUsedSceneIfEffComp, 1, 0, new Point(), tendonDelta, null, "");
            }
            if (showEffectiveDPlaneStrainInTit)
            {
                // Moves the label half a diameter away from the horizontal axis. With a diameter
                // of 0.02 and Y = 0.15, the label sits at Y = 0.16 and aligns to its top; with Y =
                // -0.15 it sits at -0.16 and aligns to its bottom. Y within 1e-10 of zero counts
                // as not greater, so it goes below.
                compAreaOrStrCG = new Point(effCompCGCoordinates.X, PlaneStrainCalculations.IsGreater(effCompCGCoordinates.Y, 0d, 1e-10)
                    ? effCompCGCoordinates.Y + GetComponentDiameter(sectCompAlsoStressedCGInfo) / 2
                    : effCompCGCoordinates.Y - GetComponentDiameter(sectCompAlsoStressedCGInfo) / 2);
                Scene2D.TextAlign textAlign = PlaneStrainCalculations.IsGreater(effCompCGCoordinates.Y, 0d, 1e-10) ? Scene2D.TextAlign.Top : Scene2D.TextAlign.Bottom;
                int componentNumber;
                string labelText;
                // The displayed number is the component id minus a fixed offset. Tendons subtract
                // 10000 and all other components subtract 20000, so a reinforcement id of 20003
                // shows as "3".
                if (!(sectCompAlsoStressedCGInfo is ModelTendonComponent))
                {
                    componentNumber = sectCompAlsoStressedCGInfo.ComponentId - 20000;
                    labelText = componentNumber.ToString();
                }
                else
                {
                    componentNumber = sectCompAlsoStressedCGInfo.ComponentId - 10000;
                    labelText = componentNumber.ToString();
                }
                Scene2D.FontPattern fontPattern;
                double angle = 0d;
                // The long form (number, resource text and strain string) is used only when all of
                // these hold: the flag is on, the reference strain is non-zero, strain matches it
                // within 0.001, stress matches the reference stress within 1e-10, and the
                // effective area is not shown.
                if (showSigmyEps && PlaneStrainCalculations.IsNotEqual(ai_ddowncomb, 0d, 1e-10) && PlaneStrainCalculations.IsEqual(strainPPD, ai_ddowncomb, 0.001)
                    && PlaneStrainCalculations.IsEqual(stresPPD, ai_dtopten, 1e-10) && !showEffectiveConcArea)
                {
                    labelText = string.Concat(labelText, StringResolver.ReadString(1209), tendonDelta);
                    fontPattern = new Scene2D.FontPattern(string.Empty, ColorCreator.GetColor(), Scene2D.FontStyle.Regular, null);
                    // Rotation is applied only when more than one bar is present; a single bar
                    // keeps its text horizontal.
                    if (barCount > 1)
                    {
                        angle = setupPresenter.TextRotation;
                    }
                }
                else
                {
                    fontPattern = new Scene2D.FontPattern(string.Empty, GetComponentColor(sectCompAlsoStressedCGInfo), Scene2D.FontStyle.Regular, null);
                    if (rotateByPlaneAngle)
                    {
                        // Converts the neutral-axis angle from radians to degrees; for example,
                        // π/2 gives 90. This requires NeutralAxisAngle to hold a value, because
                        // reading .Value on an empty nullable throws.
                        angle = oPlaneDefInfo.NeutralAxisAngle.Value * 180d / System.Math.PI;
                    }
                }
                ISceneItem oVisualLabel = oScene.Text2D(labelText, FontSetup.Default.TextHeight, compAreaOrStrCG, angle, textAlign, fontPattern, null);
            }
        }

        /// <summary>
        /// Draws a titled background box for a component, but only when its stress is non-zero and
        /// both its strain and stress match the reference values. Unlike the strain label, it does
        /// not draw when results are null but the plane lookup succeeds.
        /// </summary>
        private static void DrawComponentStressLabel(ISectCompModel sectCompAlsoStressedCGInfo, PlaneDeformation oPlaneDefInfo, Scene2D oScene,
            SetupPresenter setupPresenter, double thickness, double ai_dtopten, double ai_ddowncomb, IList<IResultComponentBase> oResultComponents, bool showEffectiveDPlaneStrainInTit)
        {
            double strainPPD;
            double stresPPD;
            if (!ReinfSectionModelPresenter.BasicPlaneDeformationInformation(sectCompAlsoStressedCGInfo, oPlaneDefInfo, GeometryProjection.Project(GetComponentCGCoordinates(sectCompAlsoStressedCGInfo)), PlaneDeformationType.TotalPlane, oResultComponents, out stresPPD, out strainPPD))
            {
                return;
            }
            // Components with stress within 1e-9 of zero get no label.
            if (ZeroCalculations.IsZero(stresPPD, 1e-09))
            {
                return;
            }
            // Strain is compared with a tolerance of 0.001 and stress with 1e-10, the same
            // tolerances used in DrawComponentStrainLabel.
            if (PlaneStrainCalculations.IsEqual(strainPPD, ai_ddowncomb, 0.001) && PlaneStrainCalculations.IsEqual(stresPPD, ai_dtopten, 1e-10))
            {
                object objArray = null;
                // Hatching data needs both the flag and a non-null results list; otherwise null is
                // passed on.
                if (showEffectiveDPlaneStrainInTit && oResultComponents != null)
                {
                    objArray = ReinforcedSectionModelPresenter2D.GetHatchedDataForSectComponentFromResults(sectCompAlsoStressedCGInfo, GetComponentCGCoordinates(sectCompAlsoStressedCGInfo), oResultComponents);
                }
                // Tendons get the tendon title and every other component gets the model title. The
                // top-strain summary text and the strain string are then appended.
                string displayText = sectCompAlsoStressedCGInfo is ITendonComponent
                    ? UI.Services.Concrete.ReinforcedSection.Resources.REINFORCED_SECTION_PRESENTER_MSG_TITLE_TENDON
                    : UI.Services.Concrete.ReinforcedSection.Resources.REINFORCED_SECTION_PRESENTER_MSG_TITLE_MODEL;
                displayText += Resources.REINFORCED_SECTION_PRESENTER_SMRY_MSG_TOP10_STRAIN + PlaneStrainCalculations.GetTendonDeltaStringWithPrestress(strainPPD, stresPPD);
                Scene2D oVisualTextStressComp = SetupPresenter.DrawModelCompBackground(sectCompAlsoStressedCGInfo, setupPresenter, thickness, ai_ddowncomb, displayText, objArray,
                     sectCompAlsoStressedCGInfo is ITendonComponent ? setupPresenter.SetupPresenterTendon : setupPresenter.SetupPresenterReinf);
                // DrawModelCompBackground may return null, and in that case nothing is added to
                // the scene.
                if (oVisualTextStressComp != null)
                {
                    ISceneItem oAddedVisualTextStressComp = oScene.Visualize(oVisualTextStressComp, 1, 0, new Point(), displayText, null, "");
                }
            }
        }

        /// <summary>
        /// The reinforcement test runs first, so a component implementing both interfaces maps to
        /// InSection2D. Components implementing neither map to None.
        /// </summary>
        private static CssCompModelAttribute GetComponentCssType(ISectCompModel sectCompAlsoStressedCGInfo)
        {
            return sectCompAlsoStressedCGInfo is IReinforcementComponent ? CssCompModelAttribute.InSection2D :
                (sectCompAlsoStressedCGInfo is ITendonComponent ? CssCompModelAttribute.Tendon : CssCompModelAttribute.None);
        }

        /// <summary>
        /// Reinforcement uses the reinforcement colour converted to a media colour, tendons use
        /// BarColor, and anything else uses the concrete colour.
        /// </summary>
        private static System.Windows.Media.Color GetComponentColor(ISectCompModel sectCompAlsoStressedCGInfo)
        {
            return sectCompAlsoStressedCGInfo is IReinforcementComponent
                ? ColorCreator.ToMediaColor(ColorCreator.ReinforcementColor)
                : (sectCompAlsoStressedCGInfo is ITendonComponent ? BarColor : ColorCreator.ConcreteColor);
        }

        /// <summary>
        /// Uses the same choice as GetComponentColor, so a component's outline currently matches
        /// its fill.
        /// </summary>
        private static System.Windows.Media.Color GetComponentOutlineColor(ISectCompModel sectCompAlsoStressedCGInfo)
        {
            return sectCompAlsoStressedCGInfo is IReinforcementComponent
                ? ColorCreator.ToMediaColor(ColorCreator.ReinforcementColor)
                : (sectCompAlsoStressedCGInfo is ITendonComponent ? BarColor : ColorCreator.ConcreteColor);
        }

        /// <summary>
        /// Builds one property container from the setup, with thickness and stress-layer visibility
        /// applied. Every later drawing step uses that container, so these settings must be set
        /// before the first draw call.
        /// </summary>
        private static void PresentCrossSection(IReinforcedSectModel oReinfSection, IReinforcedSection oReinforcedSection,
            Scene2D oScene, SetupPresenter setupPresenter, double thickness, bool isMLS, bool showReinforcementCurveEnvelop, bool showReinforcementCurveAxes,
            IResultCheckBase oResultChecks, IResListChecks combisCaesarII, double? calculatedTextSize, IResOneCombiExtended combiResultError)
        {
            var crossSectionSetup = SetupPresenter.GetPropsContainer(setupPresenter.Setup);
            CrossSectionPresenterSetup.SetThickness(crossSectionSetup, thickness);
            CrossSectionPresenterSetup.SetShowStrLayer(crossSectionSetup, showReinforcementCurveEnvelop);
            // The filtered section from BuildCrossSection is drawn; it can be null when either
            // section argument or the cross-section is missing.
            ShapePresenter.DrawAdvSectionTopView(BuildCrossSection(oReinfSection, oReinforcedSection), oScene, crossSectionSetup, false,
                null, isMLS, showReinforcementCurveEnvelop, calculatedTextSize, 0, null);

            DrawVisualTopLeftTextField(oReinfSection, oReinforcedSection, oScene, crossSectionSetup, combiResultError);

            // Bar and stirrup axes are drawn only when requested. Group markers, bar centres and
            // the title are always drawn.
            if (showReinforcementCurveAxes == true)
            {
                DrawLongitudinalBars(oReinfSection, oReinforcedSection, oScene, crossSectionSetup);

                DrawStirrups(oReinfSection, oReinforcedSection, oScene, crossSectionSetup);
            }

            DrawGroupBarMarkers(oReinfSection, oReinforcedSection, oScene, crossSectionSetup);

            DrawBarCentersAsPoints(oReinfSection, oReinforcedSection, oScene, crossSectionSetup);

            // A null combination list is passed on as null rather than as an empty list.
            List<IResOneCombiBase> combis = combisCaesarII != null ? combisCaesarII.LoadCombination : null;
            SetupPresenter.DrawCombinationTitle(oReinforcedSection, combis, oResultChecks, oScene, setupPresenter);
        }

        /// <summary>
        /// Returns a cloned cross-section that keeps only the fibers and tendons whose name matches
        /// some model component's ComponentName. It returns null if either input or the source
        /// cross-section is null.
        /// </summary>
        internal static ICrossSection BuildCrossSection(IReinforcedSectModel oReinfSection, IReinforcedSection oReinforcedSection)
        {
            if (oReinforcedSection?.CrossSection == null || oReinfSection == null)
            {
                return null;
            }
            var crossSection = oReinforcedSection.CrossSection.Clone() as ICrossSection;

            // Fibers are filtered only for sections that are not IReinforcedSection2D; 2D sections
            // keep every fiber.
            if (!(oReinforcedSection is IReinforcedSection2D))
            {
                // Walks the original list from the end and removes by the same index from the
                // clone. Removing from the end keeps the lower indices of both lists aligned. For
                // example, with fibers A, B, C and no component named B, index 1 is removed and A
                // stays at index 0.
                for (int i = oReinforcedSection.CrossSection.Fibers.Fibers.Count - 1; i >= 0; i--)
                {
                    var fiber = oReinforcedSection.CrossSection.Fibers.Fibers[i];
                    // Null entries are skipped and therefore kept in the clone.
                    if (fiber != null)
                    {
                        if (!oReinfSection.SectComponents.Any(r => r.ComponentName == fiber.Name))
                        {
                            crossSection.Fibers.Fibers.RemoveAt(i);
                        }
                    }
                }
            }
            // Tendons are filtered the same way, but only when prestressing exists, and regardless
            // of the section type.
            if (oReinforcedSection.CrossSection.Prestressing != null)
            {
                for (int i = oReinforcedSection.CrossSection.Prestressing.CountTendons - 1; i >= 0; i--)
                {
                    var tendon = oReinforcedSection.CrossSection.Prestressing.Tendons[i];
                    if (tendon != null)
                    {
                        if (!oReinfSection.SectComponents.Any(r => r.ComponentName == tendon.Name))
                        {
                            crossSection.Prestressing.Tendons.RemoveAt(i);
                        }
                    }
                }
            }
            return crossSection;
        }
        #endregion
    }
}
