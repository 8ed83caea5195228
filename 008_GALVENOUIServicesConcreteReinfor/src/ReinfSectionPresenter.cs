/*
 * Draws a reinforced section into 2D scenes, optionally next to one or more tapered variants.
 * Present and PresentInclTaperedSections store the concrete, bar and tendon dimension-line
 * settings in static fields and configure the cross-section presenter setup. They then render each
 * section through PresentReinfSection into its own scene and arrange those scenes in a 2×2 grid
 * with optional captions. PresentLongReinfLayer walks a bar group and calls PresentOneReinfBar for
 * each bar, which picks a caption and pen/brush from the section's laid and failure checks before
 * drawing. Because the state is static, each call overwrites what the previous call left, and
 * taperedCss flips to true between the main and tapered drawings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.Common.BasicTypes;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.CrossSection;
using GALVENO.Services.ServicesPresentTypes;
using GALVENO.Solvers.Concrete.CrossSection;
using GALVENO.Solvers.Concrete.ReinforcedSection;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.ReinforcedSection.CrossSection;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Class for the presentation of a reinforced section
    /// </summary>
    public static partial class ReinfSectionPresenter
    {
        /// <summary>
        /// Dimension-line settings read from the main section at the start of a presentation;
        /// tapered sections are drawn while these main-section values are still held.
        /// </summary>
        static IDimLinesSetting cssDimLineSetting;
        static IDimLinesSetting barDimLineSetting;
        static IDimLinesSetting tendonDimLineSetting;
        /// <summary>
        /// False while the main section is drawn and true once the tapered sections start; each
        /// multi-section entry resets it to false first.
        /// </summary>
        static bool taperedCss;
        /// <summary>
        /// Shared cross-section presenter setup; its tapered colour mode is switched on after the
        /// main section has been drawn.
        /// </summary>
        static CrossSectionPresenterSetup cssPresenter = null;
        /// <summary>
        /// Copy of IsDetailDisplayed from the main section's bar dimension-line setting, refreshed
        /// on every entry.
        /// </summary>
        static bool detailedPictureSet = true;

        /// <summary>
        /// Draws the main section alone into the caller's scene when there is no tapered section;
        /// otherwise draws main and tapered sections into separate scenes and combines them as a
        /// grid item.
        /// </summary>
        public static void Present(IReinforcedSection reinfSection, IReinforcedSection taperedReinfSection,
            Scene2D scene, SetupPresenter mySetupPresenter,
            string typeTagObject, Func<object, object> viewModelProvider,
            ReinfSectDrawingSetup drawingSetup, string actualTabName = "", bool addReinfSectionName = true)
        {
            cssDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.Concrete);
            barDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.RebarBar);
            tendonDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.Tendon);

            // Must run before any PresentReinfSection call so the drawings use this call's
            // presenter and drawing setups.
            CrossSectionPresenter.SetCrossSectionPresenterSetup
                (mySetupPresenter, drawingSetup);
            taperedCss = false;

            // Single-section path: draws straight into the caller's scene and passes the caller's
            // addReinfSectionName flag through.
            if (taperedReinfSection == null)
            {
                detailedPictureSet = barDimLineSetting.IsDetailDisplayed;
                PresentReinfSection(reinfSection, scene, mySetupPresenter, typeTagObject,
                    viewModelProvider, drawingSetup, actualTabName, addReinfSectionName);
                return;
            }

            detailedPictureSet = barDimLineSetting.IsDetailDisplayed;
            // Present the section on first line.
            Scene2D scene1 = new Scene2D();
            // Name flag is false here because any captions go into the grid's caption cells
            // instead.
            PresentReinfSection(reinfSection, scene1, mySetupPresenter, typeTagObject,
                viewModelProvider, drawingSetup, actualTabName, false);
            // Clearing AxisSetup on the caller's drawingSetup makes the tapered section draw
            // without it; the object keeps the null after this method returns.
            drawingSetup.AxisSetup = null;
            cssPresenter.SetPresentationColorForTaperedSection(true);
            taperedCss = true;

            // Present tapered section on second line.
            Scene2D scene2 = new Scene2D();
            PresentReinfSection(taperedReinfSection, scene2,
                mySetupPresenter, string.Empty, viewModelProvider, drawingSetup,
                actualTabName, false);

            // Set up grid scene
            Scene2D[,] taperedSectListToScene = new Scene2D[2, 2];
            // First index selects the line (0 main, 1 tapered), second index the cell (0 drawing,
            // 1 caption); caption cells stay null when no names are added.
            taperedSectListToScene[0, 0] = scene1;
            taperedSectListToScene[1, 0] = scene2;

            // Captions appear only for the monolithic column, precast column and pile-cap tabs,
            // and only if both the setup and the caller ask for them.
            if (addReinfSectionName && (actualTabName == UserText.DesignCalcMonolithicColumn
                || actualTabName == UserText.DesignCalcPrecastColumn || actualTabName == UserText.DesignCalcPileCap)
                && drawingSetup.NeedsReinfSectionName)
            {
                // Set reinforced section names:
                string reinfSectionName = String.Format("{0}{1}{2}", UserText.ReinfSection,
                    " : ", reinfSection.Name);
                var nameScene1 = new Scene2D();
                // Caption is centred horizontally on the drawing's bounding rectangle at y = 0,
                // using the same size value as the tapered caption.
                nameScene1.Add(reinfSectionName, -0.0045,
                    new Point(scene1.GetOverallRect().XCentre(), 0), 0, Scene2D.TextAlign.Center, null, null);
                taperedSectListToScene[0, 1] = nameScene1;

                reinfSectionName = UserText.TaperedReinfSection;
                var nameScene2 = new Scene2D();
                nameScene2.Add(reinfSectionName, -0.0045,
                    new Point(scene2.GetOverallRect().XCentre(), 0), 0, Scene2D.TextAlign.Center, null, null);
                taperedSectListToScene[1, 1] = nameScene2;
            }

            double yPos = -0.003;
            // The whole grid is added to the caller's scene as one item.
            ISceneItem reinfItem = scene.Add(taperedSectListToScene, 0, default(Point), yPos);
        }

        /// <summary>
        /// Keyed variant: a null dictionary or exactly one entry is handed to Present; otherwise
        /// every tapered section is drawn into a nested grid that fills the second line.
        /// </summary>
        public static void PresentInclTaperedSections(IReinforcedSection reinfSection,
            IDictionary<string, IReinforcedSection> taperedReinfSections, Scene2D scene, SetupPresenter mySetupPresenter,
            string typeTagObject, Func<object, object> viewModelProvider,
            ReinfSectDrawingSetup drawingSetup, string actualTabName = "", bool addReinfSectionName = true)
        {
            barDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.RebarBar);
            detailedPictureSet = barDimLineSetting.IsDetailDisplayed;

            // An empty dictionary (Count 0) does not take this branch; it goes on to the
            // multi-section path and produces a nested grid with zero rows.
            if (taperedReinfSections == null || taperedReinfSections.Count() == 1)
            {
                // A single entry supplies its value as the tapered section; a null dictionary
                // passes null, so Present draws only the main section.
                var theTapReinfSection = taperedReinfSections != null ? taperedReinfSections.Values.FirstOrDefault() : null;
                ReinfSectionPresenter.Present(reinfSection, theTapReinfSection, scene, mySetupPresenter, typeTagObject,
                    viewModelProvider, drawingSetup, actualTabName, addReinfSectionName);
                return;
            }

            cssDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.Concrete);
            tendonDimLineSetting = reinfSection.GetDimLinesSetting(ReinfSectionColor.Tendon);

            CrossSectionPresenter.SetCrossSectionPresenterSetup
                (mySetupPresenter, drawingSetup);
            taperedCss = false;

            // Present the section on first line.
            Scene2D scene1 = new Scene2D();
            PresentReinfSection(reinfSection, scene1, mySetupPresenter, typeTagObject,
                viewModelProvider, drawingSetup, actualTabName, false);
            drawingSetup.AxisSetup = null;
            cssPresenter.SetPresentationColorForTaperedSection(true);
            taperedCss = true;

            // Set up grid scene
            Scene2D[,] taperedSectListToScene = new Scene2D[2, 2];
            taperedSectListToScene[0, 0] = scene1;

            // One row per tapered section in dictionary enumeration order; for example, three
            // entries give a 3×2 grid with rows 0 to 2.
            Scene2D[,] taperedSectionList = new Scene2D[taperedReinfSections.Count, 2];
            int i = 0;
            foreach (var fgrReinfSectionTapered in taperedReinfSections)
            {
                // Build scenes for the tapered reinforced sections
                Scene2D scene2 = new Scene2D();
                var fgrRS = fgrReinfSectionTapered;
                PresentReinfSection(fgrRS.Value, scene2,
                    mySetupPresenter, string.Empty, viewModelProvider, drawingSetup,
                    actualTabName, false);
                taperedSectionList[i, 0] = scene2;

                // Set up names
                var scene2Name = new Scene2D();
                // Entries with a null or empty key leave their caption cell null.
                if (!string.IsNullOrEmpty(fgrRS.Key))
                {
                    scene2Name.Add(fgrRS.Key, -0.003,
                        new Point(scene2.GetOverallRect().XCentre(), 0), 0, Scene2D.TextAlign.Center, null, null);
                    taperedSectionList[i, 1] = scene2Name;
                }
                // The row index advances for every entry, captioned or not, so each caption stays
                // beside its own drawing.
                i++;
            }

            // Build cross scene
            Scene2D scene2Cross = new Scene2D();
            double yPos = -0.003;
            // Wrapping the nested grid in its own scene lets it occupy the single [1,0] cell of
            // the outer grid.
            ISceneItem reinfItem1 = scene2Cross.Add(taperedSectionList, 0, default(Point), yPos);
            taperedSectListToScene[1, 0] = scene2Cross;

            // Unlike Present, the variable-column tab also qualifies here, and only the generic
            // tapered caption is set, so the main section's caption cell [0,1] stays null.
            if ((actualTabName == UserText.DesignCalcVariableColumn || actualTabName == UserText.DesignCalcMonolithicColumn
                || actualTabName == UserText.DesignCalcPrecastColumn || actualTabName == UserText.DesignCalcPileCap)
                && drawingSetup.NeedsReinfSectionName && addReinfSectionName)
            {
                // Set reinforced section names:
                string reinfSectionName = UserText.TaperedReinfSection;
                var scene2Names = new Scene2D();
                scene2Names.Add(reinfSectionName, -0.004,
                    new Point(scene2Cross.GetOverallRect().XCentre(), 0), 0, Scene2D.TextAlign.Center, null, null);
                taperedSectListToScene[1, 1] = scene2Names;
            }

            // The outer grid uses the same yPos as the nested grid.
            ISceneItem reinfItem = scene.Add(taperedSectListToScene, 0, default(Point), yPos);
        }

        /// <summary>
        /// Returns a scene with the presentation of one reinforcing bars group.
        /// </summary>
        public static CI.SceneDrw2D.Scene2D PresentLongReinfLayer(IReinforcedSection reinfSection, IReinfBarsGroupBase group,
            ReinfSectDrawingSetup setup, Color color, bool tagObject, out string sceneName, bool labelBars = false)
        {
            // Uses the same colour for outline and fill.
            return PresentLongReinfLayer(reinfSection, group, setup, color, color, tagObject, out sceneName, labelBars);
        }

        /// <summary>
        /// Returns a scene with the presentation of one reinforcing bars group.
        /// </summary>
        public static CI.SceneDrw2D.Scene2D PresentLongReinfLayer(IReinforcedSection reinfSection, IReinfBarsGroupBase group,
            ReinfSectDrawingSetup setup, Color color, Color colorBrush, bool tagObject, out string sceneName, bool labelBars = false)
        {
            // sceneName is always returned empty by this method.
            sceneName = String.Empty;
            var scene = new Scene2D();
            scene.PutBefore(group.ToString());
            var committingScene = scene;
            committingScene.DefaultPen = color.Pen();
            committingScene.DefaultBrush = colorBrush.FillBrush();
            var erasingPen = color.Pen();
            var erasingBrush = CIScene.Erase.FillBrush();

            foreach (var bar in group.Bars)
            {
                // Tags are attached only when tagObject is set; with LabelingGroup every bar
                // carries the group itself as its tag, otherwise each bar carries itself.
                object tag = null;
                if (tagObject)
                {
                    if (setup.LabelingGroup)
                    {
                        tag = group;
                    }
                    else
                    {
                        tag = bar;
                    }
                }

                // With ColorErasingRebar, every bar's outline becomes fixed RGB(128,0,0) while the
                // fill stays colorBrush.
                var barScene = PresentOneReinfBar(reinfSection, group, bar, setup.LCSRotation, 
                    setup.ColorErasingRebar ? Color.FromRgb(128, 0, 0) : color, colorBrush, tag);
                if (barScene != null)
                {
                    committingScene.Add(barScene, 1, 0, default(Point), "", null, "");
                }
            }

            if (labelBars)
            {
                var barScene = new Scene2D();
                // The group description is appended after all bars, under the same tagObject
                // setting.
                barScene = CreateReinfGroupDescription(group, setup, color, tagObject);
                if (barScene != null)
                {
                    committingScene.Add(barScene, 1, 0, default(Point), "", null, "");
                }
            }
            return committingScene;
        }
        
        /// <summary>
        /// Returns a scene with the presentation of one reinforcing bar.
        /// </summary>
        public static CI.SceneDrw2D.Scene2D PresentOneReinfBar(IReinforcedSection reinfSection, IReinfBarsGroupBase group,
            IReinfBarBase bar, double lcsRotation, Color color, Color colorBrush, object tag)
        {
            // Default pen and brush come from the given colours; the erasing brush comes from
            // CIScene.Erase.
            var scene = new Scene2D();
            scene.PutBefore(group.ToString());
            var committingScene = scene;
            committingScene.DefaultPen = color.Pen();
            committingScene.DefaultBrush = colorBrush.FillBrush();
            var erasingPen = color.Pen();
            var erasingBrush = CIScene.Erase.FillBrush();

            var groupIndex = reinfSection.IndexOfBarGroup(bar);

            // A bar counts as laid when its group is fully laid or the section returns a non-null,
            // non-negative group index; a null or negative index on a partly laid group marks it
            // unlaid.
            bool barsLaid = group.IsFullyLaid || (groupIndex != null && 0 <= groupIndex);
            string barName = string.Empty;
            if (!barsLaid)
            {
                // Unlaid bars get a caption by type, tendon or ordinary bar, and skip every
                // failure check below.
                barName = bar is ITendonBar ? UserText.TendonColor : UserText.BarColor;
            }

            // Checks run in priority order: compression failure, then last tension bar, then last
            // compression bar, then minimum bar. The minimum-bar check can replace the
            // last-compression caption because neither check excludes the other.
            var isCompressionFail = barsLaid ? reinfSection.IsDisplayCompressionFail(bar) : false;
            barName = isCompressionFail ? UserText.CompressionFail : barName;
            var isLastTensionBar = (barsLaid && !isCompressionFail) ? reinfSection.IsLastTensionBar (bar) : false;
            if (isLastTensionBar)
            {
                barName = UserText.LastCompressionBar;
            }

            if (barsLaid && !isCompressionFail && !isLastTensionBar
                && reinfSection.IsDisplayLastCompressionBar(bar))
            {
                barName = UserText.LastCompressionBar;
            }

            if (barsLaid && !isCompressionFail && !isLastTensionBar
                && reinfSection.IsDisplayMinBar(bar))
            {
                barName = bar is ITendonBar ? UserText.MinimumTendonColor : UserText.LastCompressionBar;
            }

            // Only a laid bar with no caption keeps the default pen and brush; any caption or
            // unlaid bar uses the erasing pen (same colour) and the erase brush.
            var penOverride = string.Empty == barName && barsLaid ? committingScene.DefaultPen : erasingPen;
            var brushOverride = string.Empty == barName && barsLaid ? committingScene.DefaultBrush : erasingBrush;
            
            // IsDisplayDiameterText chooses the PresentationSettings symbol over a plain circle.
            // Both are rotated by lcsRotation converted from radians to degrees, e.g. π/2 becomes
            // 90.
            if (bar.IsDisplayDiameterText)
            {
                var barScene = PresentationSettings.ReinfBarScene(reinfSection, bar, bar.Diameter, lcsRotation, penOverride, brushOverride, tag);
                committingScene.Add(barScene, 1, lcsRotation * 180 / Math.PI, default(Point), barName, tag, "");
            }
            else
            {
                var barScene = ReinfBarScene(bar.Centre, bar.Diameter, penOverride, brushOverride, tag);
                committingScene.Add(barScene, 1, lcsRotation * 180 / Math.PI, default(Point), barName, tag, "");
            }

            return committingScene;
        }

        /// <summary>
        /// Draws one circle at the bar centre with radius half the diameter, e.g. diameter 0.02
        /// gives radius 0.01 in the same units.
        /// </summary>
        static CI.SceneDrw2D.Scene2D ReinfBarScene(Point centre, double diameter, Scene2D.Pen pen, Scene2D.Brush brush, object tag)
        {
            var scene = new Scene2D();
            var item = scene.Add(new[] { centre }, diameter / 2, pen: pen, brush: brush, tag: tag);
            return scene;
        }
    }
}
