/*
 * Draws a reinforced concrete section into a 2D scene, falling back to the default scene when
 * there is no section or section model. Present draws the filled section with beam lines, then the
 * rebars, the load and its position, in that order. PresentCrossSection rotates each crown and its
 * openings by the same angle and joins them into one compound region, so the openings show as
 * holes; it can also trace beam lines and tendon ducts. PresentTwoWaySlab draws the section
 * through the other presenter, then lays out labelled force and moment symbols in two mirrored
 * groups, with the slab type deciding which blocks appear. All methods write only into the scene
 * passed to them.
 */
using CI.GiCL2D;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection.RebarPresentation;

using Singletons;

using System;
using System.Collections.CI.Common;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Path2D = CI.GiCL2D.Path2D;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter3D
    {
        const double AlphaX = 20; 
        const double AlphaY = 20;

        /// <summary>
        /// Base length of the symbols in PresentTwoWaySlab, where it is split into len1 = 0.15 and
        /// len2 = len3 = 0.1.
        /// </summary>
        const double LenX = 0.3;
        const double ThicknessDiagramLine = 0.004;
        const double TextHeightAxis = -0.003;
        const double LabelHeight = -0.004;
        /// <summary>
        /// Passes null for the section model argument, which PresentCrossSection needs only for
        /// tendon ducts, and those are switched off here.
        /// </summary>
        public static void Present(IReinforcedSection reinfSection,
        double lcsRotation, Scene2D scene, SetupPresenter setupPresenter, Point loadPoint)
        {
            // A missing section or section model resets the scene and draws nothing else, so the
            // calls below can rely on SectModel being set.
            if (reinfSection == null || reinfSection.SectModel == null)
            {
                SceneFactory.SetDefaultScene(scene, false);
                return;
            }

            PresentCrossSection(reinfSection.SectModel, reinfSection, null,
                 lcsRotation, scene, true, true, false);
            // Rebars, load and load position are added after the region, in this order, using the
            // same rotation so they line up with the section.
            ReinfSectionPresenter.PresentRebars(reinfSection.SectModel, reinfSection, null, scene, lcsRotation, true, true);
            PresentLoad(reinfSection.SectModel, scene, lcsRotation, loadPoint);
            PresentLoadPosition(reinfSection.SectModel, scene, lcsRotation, loadPoint);
        }

        /// <summary>
        /// Rotates every crown of the section by lcsRotation (radians) and adds it as a region
        /// with its openings, filled when fillRegion is set. Returns before drawing anything when
        /// crossSection is null, so tendon ducts are skipped too in that case.
        /// </summary>
        public static void PresentCrossSection(ICrossSection crossSection, IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel,double lcsRotation, Scene2D scene,
            bool fillRegion, bool addBeamLine, bool addTendonDuct)
        {
            Scene2D.Pen pen = CreateDefaultPen();
            // The fill colour is read from the rebar settings on every call, so a changed setting
            // takes effect on the next redraw.
            Scene2D.Brush brush = SceneFactory.ConvertColorToSceneBrush(RebarSettings.GetSetting<Color>(RebarSettings.Setting.FillColor));
            System.Windows.Media.Matrix transform;
            transform = new System.Windows.Media.Matrix();
            // Matrix.Rotate expects degrees while region.Rotate takes radians, hence the
            // conversion; for example lcsRotation = π/2 gives 90°, so the openings turn by exactly
            // the angle the outline does.
            transform.Rotate(lcsRotation * 180 / Math.PI);

            // изображение граней сечения
            if (crossSection == null)
                return;

            // Отрезки и область сечения
            foreach(ICssComponent component in crossSection.Crowns())
            {
                // контур
                var region = component.Region.Rotate(lcsRotation);
                // If the rotated outline is not a polyline, the whole crown is skipped, openings
                // included.
                var contour = region.Outline.CastTo<IPolyLine2D>();
                if (contour != null)
                {
                    // The beam line of the outer contour is added before the region itself.
                    if (addBeamLine)
                        DrawBeamLine(region, region.Outline, scene);

                    // изображение линий сечения (включая вырезы)
                    ObservableList<IPolyLine2D> segments = new ObservableList<IPolyLine2D>();
                    // Openings are taken from the unrotated component region and rotated through
                    // the matrix, so both rotation paths must stay on the same angle.
                    foreach (var seg in component.Region.Openings)
                    {
                        var seg2 = seg.Transform(ref transform);
                        var newSeg = seg2.CastTo<IPolyLine2D>();
                        // Openings that do not cast to a polyline after the transform are left out
                        // of the ring and get no beam line.
                        if (newSeg != null)
                        {
                            segments.Add(newSeg);
                            if (addBeamLine)
                            {
                                // Only openings with no circular arc segment get a beam line; the
                                // arc test runs on the untransformed opening.
                                if (!(seg.Segments().Count(s => s is CircularArcSegment2D) > 0)) DrawBeamLine(region, seg2, scene);
                            }
                        }
                    }
                    // CompoundRing2D joins the outline with the collected openings, which are cut
                    // out of the region.
                    Path2D gi30Region = new Path2D(new CompoundRing2D(contour, segments),
                         false);
                    // Without fillRegion the brush is null, so the region gets no fill and only
                    // the default pen outline.
                    scene.AddItem(gi30Region, pen, fillRegion ? brush : null, null);

                }
            }

            // Ducts are added after all crowns, with reinfSectModel passed through as given.
            if (addTendonDuct)
                PresentTendonDuct(reinfSection, scene, lcsRotation, reinfSectModel);
        }
        public static void PresentTwoWaySlab(IReinforcedSection reinfSection, Scene2D scene,
            SetupPresenter setupPresenter, TwoWaySlabType twoWaySlabType)
        {
            // A null section or one without a section model resets the scene to its default and
            // returns.
            if (reinfSection == null || !reinfSection.HasSectModel())
            {
                SceneFactory.SetDefaultScene(scene, false);
                return;
            }

            Scene2D.Pen penDef = CreateDefaultPen();
            Scene2D.Brush brush = SceneFactory.ConvertColorToSceneBrush(RebarSettings.GetSetting<Color>(RebarSettings.Setting.FillColor));
            #region ПКС
            // The section is drawn by the other presenter's overload, which takes no rotation
            // argument.
            ReinfSectionPresenter.PresentCrossSection(reinfSection, scene);
            double thicknessDiagramLine = 0.01;
            // Q, M and N pens each take their diagram colour at width 0.01; the font patterns
            // below are sized from these pens, so each label matches its symbol.
            var pen = SceneFactory.CreatePen(SceneUI.GetPenColor(DiagramDataType.Q).SceneToMediaColor(),
                thicknessDiagramLine);
            var penM = SceneFactory.CreatePen(SceneUI.GetPenColor(DiagramDataType.M).SceneToMediaColor(),
                thicknessDiagramLine);
            var penN = SceneFactory.CreatePen(SceneUI.GetPenColor(DiagramDataType.N).SceneToMediaColor(),
                thicknessDiagramLine);

            var scalingFontPattern = SceneFactory.CreateFontPattern(string.Empty, pen.ConvertPictureToFontSize(), SceneSettings.FontStyleDef);
			var scalingFontPatternM = SceneFactory.CreateFontPattern(string.Empty, penM.ConvertPictureToFontSize(), SceneSettings.FontStyleDef);
			var scalingFontPatternN = SceneFactory.CreateFontPattern(string.Empty, penN.ConvertPictureToFontSize(), SceneSettings.FontStyleDef);

			var pen2 = SceneFactory.CreatePen(SceneUI.GetPenColor(DiagramDataType.ExternalForce).SceneToMediaColor(),
                ThicknessDiagramLine);
            // With LenX = 0.3 this gives len1 = 0.15 as the moment radius, and len2 = 0.1 and len3
            // = 0.1 as the arrow length and the vertical gap between blocks.
            double lenDescr = LenX;
            double len1 = lenDescr / 2;
            double len2 = lenDescr / 3;
            double len3 = lenDescr / 3;
            double labelHeight = 0.1;
            double shiftY = 0;

            // Эпюры Q, M
            if (twoWaySlabType != TwoWaySlabType.Width && twoWaySlabType != TwoWaySlabType.Length)
            {
                // Runs for every type except Width and Length: an N line along z from +0.3 to -0.3
                // at (0.5, 0) with an arrow at its top, then two moment symbols at (0.5, 0, 0).
                SceneFactory.AddLine(Scene2D.Point(0.5, shiftY, lenDescr), Scene2D.Point(0.5, shiftY, -lenDescr), scene, penN);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(0, 0, -1), penN), 1, 0, new Scene2D.PlacePoint(0.5, shiftY, lenDescr), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(128), labelHeight, new Scene2D.PlacePoint(0.5, shiftY, lenDescr), 0, TextAlign.RightBottom, scalingFontPatternN, null);
                shiftY = 0;
                // The angle value 4.71238898038469 equals 3π/2.
                scene.AddArrow(SceneFactory.CreateMomentItem(-len1, Scene2D.Angle(0, 4.71238898038469), pen, true), 1, 0, new Scene2D.PlacePoint(0.5, shiftY, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(133), labelHeight, new Scene2D.PlacePoint(0.5, shiftY - len1, 0), 0, TextAlign.RightBottom, scalingFontPattern, null);
                scene.AddArrow(SceneFactory.CreateMomentItem(-len1, Scene2D.Angle(1, 0), penM, false), 1, shiftY, new Scene2D.PlacePoint(0.5, 0, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(138), labelHeight, new Scene2D.PlacePoint(0.5 - lenDescr / 2, shiftY, 0), 0, TextAlign.LeftBottom, scalingFontPatternM, null);
                shiftY += -len3;
            }

            // shiftY now stands at -0.4 if the block above ran, or at -0.3 for Width and Length.
            shiftY += -lenDescr;

            // Эпюры Q, M
            if (twoWaySlabType != TwoWaySlabType.Plate)
            {
                // Runs for every type except Plate: a line along x, 0.3 long and centred on x =
                // 0.5, with a -x arrow at its left end; then, 0.1 lower, a line running 0.3
                // further down with a +y arrow at its lower end. For Width the first line lies at
                // y = -0.3 and the second runs from -0.4 to -0.7.
                SceneFactory.AddLine(Scene2D.Point(0.5 + lenDescr / 2, shiftY, 0), Scene2D.Point(0.5 - lenDescr / 2,
                    shiftY, 0), scene, penM);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(-1, 0, 0), penM), 1, 180, new Scene2D.PlacePoint(0.5 - lenDescr / 2, shiftY, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(145), labelHeight, new Scene2D.PlacePoint(0.5 - lenDescr / 2, shiftY, 0), 0, TextAlign.LeftTop, scalingFontPatternM, null);
                shiftY += -len3;
                SceneFactory.AddLine(Scene2D.Point(0.5, shiftY, 0), Scene2D.Point(0.5, shiftY - lenDescr, 0), scene, pen);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(0, 1, 0), pen), 1, 0, new Scene2D.PlacePoint(0.5, shiftY - lenDescr, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(152), labelHeight, new Scene2D.PlacePoint(0.5, shiftY - lenDescr, 0), 0, TextAlign.LeftTop, scalingFontPattern, null);
            }
            // The second group starts again from zero with x and y swapped, so its symbols sit at
            // x = shiftY, y = 0.5.
            shiftY = 0;

            // Эпюры My, Mx
            if (twoWaySlabType != TwoWaySlabType.Width && twoWaySlabType != TwoWaySlabType.Length)
            {
                // Mirror of the first N block, placed at (0, 0.5) instead of (0.5, 0).
                SceneFactory.AddLine(Scene2D.Point(shiftY, 0.5, lenDescr), Scene2D.Point(shiftY, 0.5, -lenDescr), scene, penN);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(0, 0, -1), penN), 1, 0, new Scene2D.PlacePoint(shiftY, 0.5, lenDescr), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(157), labelHeight, new Scene2D.PlacePoint(shiftY, 0.5, lenDescr), 0, TextAlign.RightBottom, scalingFontPatternN, null);
                shiftY = 0;
                scene.AddArrow(SceneFactory.CreateMomentItem(-len1, Scene2D.Angle(1, 0), penM, false), 1, 0, new Scene2D.PlacePoint(shiftY, 0.5, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(162), labelHeight, new Scene2D.PlacePoint(shiftY - lenDescr / 2, 0.5, 0), 0, TextAlign.LeftBottom, scalingFontPatternM, null);
                scene.AddArrow(SceneFactory.CreateMomentItem(-len1, Scene2D.Angle(0, 4.71238898038469), pen, true), 1, 0, new Scene2D.PlacePoint(0, 0.5, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(138), labelHeight, new Scene2D.PlacePoint(shiftY, 0.5 - lenDescr / 2, 0), 0, TextAlign.RightBottom, scalingFontPattern, null);
                shiftY += -len3;
            }
            // Same stepping as above: -0.4 after the block, or -0.3 when it was skipped.
            shiftY += -lenDescr;

            // Эпюры My, Mx
            if (twoWaySlabType != TwoWaySlabType.Plate)
            {
                // Mirror of the non-Plate block; each line keeps the pen of its direction as in
                // the first group, the Q pen along y and the M pen along x.
                SceneFactory.AddLine(Scene2D.Point(shiftY, 0.5 + lenDescr / 2, 0), Scene2D.Point(shiftY, 0.5 - lenDescr / 2,
                    0), scene, pen);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(0, 1, 0), pen), 1, 0, new Scene2D.PlacePoint(shiftY, 0.5 - lenDescr / 2, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(167), labelHeight, new Scene2D.PlacePoint(shiftY, 0.5 - lenDescr / 2, 0), 0, TextAlign.RightTop, scalingFontPattern, null);
                shiftY += -len3;
                SceneFactory.AddLine(Scene2D.Point(shiftY, 0.5, 0), Scene2D.Point(shiftY - lenDescr, 0.5, 0), scene, penM);
                scene.AddArrow(SceneFactory.CreatePolarItem(len2, Scene2D.Point(-1, 0, 0), penM), 1, 180, new Scene2D.PlacePoint(shiftY - lenDescr, 0.5, 0), "", null, "");
                scene.SetTextTo(StringLoader.ReadString(174), labelHeight, new Scene2D.PlacePoint(shiftY - lenDescr, 0.5, 0), 0, TextAlign.RightTop, scalingFontPatternM, null);
            }

            #endregion

            // The three diagram pens and the layout lengths are passed on, so whatever this adds
            // shares their colours and sizes.
            SetAxesThumbScene(scene, pen, penM, penN, lenDescr, len2, labelHeight);
        }
    }
}
