/*
 * Draws axis glyphs, labels and the reinforced-section diagram into a Scene2D for the 3D results
 * view. Most helpers build their lines, arrows and labels in a temporary scene, then add that
 * scene to the target scene as one path placed at a computed point. Axis lengths come from the
 * section's bounding rectangle, with lower limits so tiny sections still show visible axes.
 * Class-level values such as PenWidth, LabelOffset, StrainStepLower and the three colour getters
 * set sizes and colours, and DrawCoefficientAxes also reads the current PresentationSettings to
 * choose the arc directions.
 */
using System;
using System.Linq;
using System.Windows;
using GALVENO.StructModel.Libraries.Sections.Base;
using CI.GiCL2D;
using GALVENO.StructModel.Libraries.Sections;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.Reinforcement.DistributionLine;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.SceneDrw2D.Presenters;

using GALVENO.StructModel.Libraries.Sections.Polys;
using GALVENO.StructModel.ModelBase;
using GALVENO.Services.Concrete.SectionModel;
using CI.SceneDrw2D;
using App.Metadata;


namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        static void DrawSectionDimensions(
          ICrossSection crossSection, 
          Scene2D scene)
        {
            // dist is a fixed margin in model units. Each in-plane line runs from min - dist to
            // max + 2*dist, but never ends below 6*dist = 0.15, so with xmax = 0.03 the end is
            // max(0.08, 0.15) = 0.15.
            double dist = 0.025;
            Rect2D r1 = crossSection.GetBoundingRect(0, -1);
            // The two in-plane lines are collected here and added to scene as a single path at the
            // default point at the end of the method.
            Scene2D dat = new Scene2D();
            double scale = 0.02;
            
            // All three pens have width 0 and get text settings at scale 0.02, and each label
            // below uses the colour of the pen for its axis.
            Scene2D.Pen penNull = new Scene2D.Pen(GetPrimaryColor(), 0);
            PresentationUtils.AddPenTextInfo(penNull, scale, 0.5);
            
            Scene2D.Pen penX = new Scene2D.Pen(GetSecondaryColor(), 0);
            PresentationUtils.AddPenTextInfo(penX, scale, 0.5);

            Scene2D.Pen penY = new Scene2D.Pen(GetTertiaryColor(), 0);
            PresentationUtils.AddPenTextInfo(penY, scale, 0.5);

            // This primary-coloured axis goes straight into scene along the first projected
            // coordinate, from -1.5*LabelOffset to LabelOffset, rather than into dat.
            CI.SceneDrw2D.ISceneItem axisL = Presenter2D.AddLine3D(scene,
              ProjectIsometric(-1.5 * LabelOffset, 0, 0), ProjectIsometric(LabelOffset, 0, 0), penNull, null);

            // The horizontal line uses the second colour and the vertical line the third, matching
            // the markers and labels placed at their ends below.
            DrawLine(new Point(r1.xmin - dist, 0), new Point(System.Math.Max(r1.xmax + 2 * dist, 6 * dist), 0), dat, penX);
            DrawLine(new Point(0, r1.ymin - dist), new Point(0, System.Math.Max(r1.ymax + 2 * dist, 6 * dist)), dat, penY);

            CI.SceneDrw2D.ISceneItem axisMarker = Presenter2D.AddPath(scene,
              DrawAxisMarker(dist, new Scene2D.Pen(GetPrimaryColor(), 0)), 1, 180,
              ProjectIsometric(-1.5 * LabelOffset, 0, 0), "", null, "");

            CI.SceneDrw2D.ISceneItem axisX = Presenter2D.AddText(scene,
              StringResolver.ReadString(584), PresentationUtils.GetTextHeight(PresentationUtils.GetDefaultScale()),
              ProjectIsometric(-1.5 * LabelOffset, 0, 0), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.VCenter,
              new Scene2D.TextStyle(string.Empty, penNull.Color, Scene2D.FontStyle.Normal, null), null);

            // The marker and label positions repeat the same end expression as the horizontal
            // line, so they sit exactly at its tip.
            Presenter2D.AddPath(scene,
              DrawSectionMarker(dist, 0, new Scene2D.Pen(GetSecondaryColor(), 0)), 1, 0,
              ProjectIsometric(0, System.Math.Max(r1.xmax + 2 * dist, 6 * dist), 0), "", null, "");

            CI.SceneDrw2D.ISceneItem axisY = Presenter2D.AddText(scene,
              StringResolver.ReadString(587), PresentationUtils.GetTextHeight(PresentationUtils.GetDefaultScale()),
              ProjectIsometric(0, System.Math.Max(r1.xmax + 2 * dist, 6 * dist), 0), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Top,
              new Scene2D.TextStyle(string.Empty, penX.Color, Scene2D.FontStyle.Normal, null), null);

            // Same rule for the vertical line: the marker and label use the ymax-based end so they
            // land on its tip.
            CI.SceneDrw2D.ISceneItem sectionMarker = Presenter2D.AddPath(scene,
              DrawSectionMarker(dist, 90, new Scene2D.Pen(GetTertiaryColor(), 0)), 1, 0,
              ProjectIsometric(0, 0, System.Math.Max(r1.ymax + 2 * dist, 6 * dist)), "", null, "");

            CI.SceneDrw2D.ISceneItem axisZ = Presenter2D.AddText(scene,
              StringResolver.ReadString(590), PresentationUtils.GetTextHeight(PresentationUtils.GetDefaultScale()),
              ProjectIsometric(0, 0, System.Math.Max(r1.ymax + 2 * dist, 6 * dist)), 0, Scene2D.TextAlign.Bottom,
              new Scene2D.TextStyle(string.Empty, penY.Color, Scene2D.FontStyle.Normal, null), null);

            // Added last, after all markers and labels are in scene.
            CI.SceneDrw2D.ISceneItem null_ = Presenter2D.AddPath(scene, dat, 1, 0, default(Point), "", null, "");
        }

        static void DrawReinforcedSection(
          IReinforcedSection reinfSect, 
          IReinforcedSectModel reinfSectModel, 
          Scene2D scene, 
          double angle, 
          bool isMy, 
          bool strainAsDef = false)
        {
            // With a section model, the cross-section comes from ReinfSectionModelPresenter;
            // otherwise it comes from the section's own 3D geometry. A null result draws nothing.
            ICrossSection crossSection = reinfSectModel != null ? ReinfSectionModelPresenter.getCrossSection(reinfSectModel, reinfSect) : reinfSect.GetGeometry3D();
            if (crossSection == null) return;

            // All drawing is delegated, and angle, isMy and strainAsDef are passed through
            // unchanged.
            StrainsPresenter2D.drawInteractionDiagram(crossSection, reinfSect,
                    reinfSectModel, scene, angle, isMy, strainAsDef);
        }

        static void DrawRotatedAxes(
          ICrossSection crossSection, 
          Scene2D scene, 
          double angle, 
          Point origin)
        {
            Rect2D r1 = crossSection.GetBoundingRect(0, -1);

            Scene2D dat = new Scene2D();

            System.Windows.Media.Matrix mm = new System.Windows.Media.Matrix();
            // Matrix.Rotate takes degrees, so the radian angle is converted, e.g. π/2 becomes 90.
            mm.Rotate(angle * 180 / System.Math.PI);

            // The axis length is one-fifth of the larger bounding side, at least 0.05. Arrow size
            // is then a third of it and pen width grows with it. For a 1.0 x 0.5 section: ymax =
            // 0.2, dist ≈ 0.067, hh = PenWidth*2.
            double ymax = System.Math.Max(r1.Width, r1.Height) / 5;
            double dist = 0.05;
            ymax = System.Math.Max(ymax, dist);
            dist = ymax / 3;
            double hh = PenWidth * ymax * 10;

            Scene2D.Pen penNull = new Scene2D.Pen(GetPrimaryColor(), hh);
            Scene2D.Pen penX = new Scene2D.Pen(GetSecondaryColor(), hh);
            Scene2D.Pen penY = new Scene2D.Pen(GetTertiaryColor(), hh);

            // Passed as the text-height argument of every label below.
            double angleComp = StrainStepLower;

            // The first axis is not rotated: it runs from the local origin to -ymax along the
            // first projected coordinate.
            CI.SceneDrw2D.ISceneItem axisL = Presenter2D.AddLine3D(dat,
              ProjectIsometric(0, 0, 0), ProjectIsometric(-ymax, 0, 0), penNull, null);

            // The other two axes are rotated by mm and both end at the local origin.
            DrawLine(mm.Transform(new Point(ymax, 0)), new Point(), dat, penX);
            DrawLine(mm.Transform(new Point(0, ymax)), new Point(), dat, penY);

            CI.SceneDrw2D.ISceneItem arrowX = Presenter2D.AddPath(dat,
              Presenter2D.CreateArrow3D(dist, new System.Windows.Media.Media3D.Vector3D(1, 0, 0), penNull), 1, 0,
              ProjectIsometric(-ymax, 0, 0), "", null, "");

            CI.SceneDrw2D.ISceneItem axisX = Presenter2D.AddText(dat,
              StringResolver.ReadString(107), angleComp, ProjectIsometric(-ymax, 0, 0), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Top,
              new Scene2D.TextStyle(string.Empty, penNull.Color, Scene2D.FontStyle.Normal, null), null);

            // Arrows and labels for the rotated axes sit at the rotated projected tip, and the
            // arrow glyph is turned by the same angle in degrees.
            CI.SceneDrw2D.ISceneItem arrowY = Presenter2D.AddPath(dat,
              Presenter2D.CreateArrow3D(dist, new System.Windows.Media.Media3D.Vector3D(0, -1, 0), penX), 1, angle * 180 / System.Math.PI,
              mm.Transform(ProjectIsometric(0, ymax, 0)), "", null, "");

            // When AngleToDistance of the angle equals π within 1e-5, this label is right-aligned
            // instead of left-aligned.
            Scene2D.TextAlign ifThen = CI.Math.Numerical.IsEqual(CI.Math.Constants.AngleToDistance(angle), System.Math.PI, 1e-5)
              ? Scene2D.TextAlign.Right | Scene2D.TextAlign.Top
              : Scene2D.TextAlign.Left | Scene2D.TextAlign.Top;

            CI.SceneDrw2D.ISceneItem axisY = Presenter2D.AddText(dat,
              StringResolver.ReadString(593), angleComp, mm.Transform(ProjectIsometric(0, ymax, 0)), 0, ifThen,
              new Scene2D.TextStyle(string.Empty, penX.Color, Scene2D.FontStyle.Normal, null), null);

            CI.SceneDrw2D.ISceneItem arrowZ = Presenter2D.AddPath(dat,
              Presenter2D.CreateArrow3D(dist, new System.Windows.Media.Media3D.Vector3D(0, 0, -1), penY), 1, angle * 180 / System.Math.PI,
              mm.Transform(ProjectIsometric(0, 0, ymax)), "", null, "");

            // In the same π case, the last label is vertically centred instead of top-aligned.
            ifThen = CI.Math.Numerical.IsEqual(CI.Math.Constants.AngleToDistance(angle), System.Math.PI, 1e-5)
              ? Scene2D.TextAlign.Right | Scene2D.TextAlign.VCenter
              : Scene2D.TextAlign.Right | Scene2D.TextAlign.Top;

            CI.SceneDrw2D.ISceneItem axisZ = Presenter2D.AddText(dat,
              StringResolver.ReadString(598), angleComp, mm.Transform(ProjectIsometric(0, 0, ymax)), 0, ifThen,
              new Scene2D.TextStyle(string.Empty, penY.Color, Scene2D.FontStyle.Normal, null), null);

            // origin.X and origin.Y feed the second and third projected coordinates, and that
            // point is rotated by mm before the whole group is placed there.
            Point tt = mm.Transform(ProjectIsometric(0, origin.X, origin.Y));
            CI.SceneDrw2D.ISceneItem done_ = Presenter2D.AddPath(scene, dat, 1, 0, tt, "", null, "");
        }

        static void DrawCoefficientAxes(
          ICrossSection crossSection, 
          Scene2D scene, 
          double angle, 
          Point origin)
        {
            Rect2D r1 = crossSection.GetBoundingRect(0, -1);

            Scene2D dat = new Scene2D();

            // Same sizing as DrawRotatedAxes, except that dist is only used as the floor here.
            double ymax = System.Math.Max(r1.Width, r1.Height) / 5;
            double dist = 0.05;
            ymax = System.Math.Max(ymax, dist);
            double hh = PenWidth * ymax * 10;

            Scene2D.Pen penNull = new Scene2D.Pen(GetPrimaryColor(), hh);
            Scene2D.Pen penX = new Scene2D.Pen(GetSecondaryColor(), hh);
            Scene2D.Pen penY = new Scene2D.Pen(GetTertiaryColor(), hh);

            double angleComp = StrainStepLower;

            // The first arc uses a positive length, is never reversed and has no rotation. The
            // other two arcs use -ymax.
            Presenter2D.AddPath(dat,
              CreateArrowedPolylineScene(ymax, GenerateArcPoints(0, 0), penNull, false), 1, 0, default(Point), "", null, "");

            CI.SceneDrw2D.ISceneItem axisX = Presenter2D.AddText(dat,
              StringResolver.ReadString(603), angleComp, ProjectIsometric(0, ymax, 0), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom,
              new Scene2D.TextStyle(string.Empty, penNull.Color, Scene2D.FontStyle.Normal, null), null);

            // A MyCoefficient of 1 (within 0.001) keeps angle; any other value adds π. The loop
            // only subtracts 2π, so values above 2π wrap but negative values stay, e.g. 1.5π + π =
            // 2.5π → 0.5π.
            double angleMy = CI.Math.Numerical.IsEqual(PresentationSettings.GetCurrent().MyCoefficient, 1, 0.001) ? angle : angle + System.Math.PI;
            while (CI.Math.Numerical.IsGreater(angleMy, 2 * System.Math.PI, 1e-5))
            {
                angleMy -= 2 * System.Math.PI;
            }
            // The reversed flag tells CreateArrowedPolylineScene which way to draw the arrowed
            // arc.
            bool reversed = CI.Math.Numerical.IsEqual(CI.Math.Constants.AngleToDistance(angleMy), System.Math.PI, 1e-5);

            // This arc is rotated by angleMy converted to degrees.
            CI.SceneDrw2D.ISceneItem arcMy = Presenter2D.AddPath(dat,
              CreateArrowedPolylineScene(-ymax, GenerateArcPoints(1, angleMy), penX, reversed), 1, angleMy * 180 / System.Math.PI,
              default(Point), "", null, "");

            CI.SceneDrw2D.ISceneItem axisY = Presenter2D.AddText(dat,
              StringResolver.ReadString(110), angleComp, ProjectIsometric(0, 0, -ymax), 0, Scene2D.TextAlign.Right | Scene2D.TextAlign.VCenter,
              new Scene2D.TextStyle(string.Empty, penX.Color, Scene2D.FontStyle.Normal, null), null);

            // Mz follows the same rule as My, but angleMz only sets the reversed flag: the arc
            // below is drawn with angle 0 and no rotation.
            double angleMz = CI.Math.Numerical.IsEqual(PresentationSettings.GetCurrent().MzCoefficient, 1, 0.001) ? angle : angle + System.Math.PI;
            while (CI.Math.Numerical.IsGreater(angleMz, 2 * System.Math.PI, 1e-5))
            {
                angleMz -= 2 * System.Math.PI;
            }
            reversed = CI.Math.Numerical.IsEqual(CI.Math.Constants.AngleToDistance(angleMz), System.Math.PI, 1e-5);

            Presenter2D.AddPath(dat,
              CreateArrowedPolylineScene(-ymax, GenerateArcPoints(2, 0), penY, reversed), 1, 0, default(Point), "", null, "");

            CI.SceneDrw2D.ISceneItem axisZ = Presenter2D.AddText(dat,
              StringResolver.ReadString(115), angleComp, ProjectIsometric(0, -ymax, 0), 0, Scene2D.TextAlign.Right | Scene2D.TextAlign.VCenter,
              new Scene2D.TextStyle(string.Empty, penY.Color, Scene2D.FontStyle.Normal, null), null);

            // The finished group is shifted by -2.3*ymax along the first projected coordinate from
            // the given origin.
            CI.SceneDrw2D.ISceneItem done_ = Presenter2D.AddPath(scene, dat, 1, 0,
              ProjectIsometric(-ymax * 2.3, origin.X, origin.Y), "", null, "");
        }
    }
}
