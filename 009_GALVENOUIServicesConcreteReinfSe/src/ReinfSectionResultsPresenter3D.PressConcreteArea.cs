/*
 * Builds the pieces of an isometric drawing of reinforced-section results on a Scene2D.
 * PresentPressConcreteArea3D takes a region, rotates it by the neutral-axis angle, and rebuilds it
 * from its outline and openings. It then rotates it again by the local coordinate rotation and
 * adds it to the scene as a path, with or without hatching. DrawSectionBox3D and
 * DrawDimensionLabels draw a unit box and three labelled direction legs through the class's
 * DrawLine and ProjectIsometric helpers. DrawPointMarker adds a short projected line at a point.
 */
using System;
using App.Metadata;
using CI.Common;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        public static void PresentPressConcreteArea3D(SetupPresenter setupPresent, double lcsRotation,
            double neutralAxisAngle, Scene2D.HatchingBrush brushHatchPressConcr, IRegion2D reg, Scene2D presConcreteArea)
        {
            // A missing region or outline adds nothing to the scene.
            if (reg == null || reg.Outline == null)
                return;

            var transform = new System.Windows.Media.Matrix();
            // Matrix.Rotate expects degrees, so the radian angle is converted; for example π/2
            // becomes 90.
            transform.Rotate(neutralAxisAngle * 180 / Math.PI);
            var regTraslB = reg.Transform(ref transform);

            // If the rotated outline yields no polyline, nothing is drawn.
            var boundaryPoints = ExtractPolyLine(regTraslB.Outline);
            if (boundaryPoints == null)
                return;

            var boundariesPoints = new ObservableList<IPolyLine2D>();
            // Openings that yield no polyline are dropped, so the rebuilt region simply has no
            // hole there.
            foreach (var boundary in regTraslB.Openings)
            {
                var boundaryPoints2 = ExtractPolyLine(boundary);
                if (boundaryPoints2 != null)
                    boundariesPoints.Add(boundaryPoints2);
            }

            // The neutral-axis rotation is applied first and lcsRotation second, so swapping them
            // changes the result whenever both angles are non-zero.
            var pathBoundary = new Region2D(boundaryPoints, boundariesPoints)
                .Rotate(lcsRotation)
                .ToPath(false);
            // A transparent pen of zero width keeps the path's edge invisible, so only a fill or
            // hatch can show.
            var pressConcreteArea = new Scene2D.Pen(Colors.Transparent, 0.0);

            // In Section mode the path is added with no hatching brush; every other mode hatches
            // it with brushHatchPressConcr.
            if (setupPresent.PressConcrete == PressConcrete.Section)
            {
                presConcreteArea.AddPath(pathBoundary, pressConcreteArea, null);
            }
            else
            {
                var scenePath = presConcreteArea.AddPath(pathBoundary, pressConcreteArea, brushHatchPressConcr, null);
            }
        }

        private static void DrawSectionBox3D(IReinforcedSection reinfSect, Scene2D scene)
        {
            // A section without rebars gets zero height, so the top and bottom faces both sit at z
            // = 0. A height of 0.4 instead puts the top at z = 0.2 and the bottom at z = -0.2.
            double height = reinfSect.IsSectionWithRebars ? reinfSect.Height : 0.0;

            // These edges use DrawLine's default pen: the vertical edge at the origin, then the
            // top face's edges.
            DrawLine(new Point3D(0.0, 0.0, height / 2.0),
                        new Point3D(0.0, 0.0, -height / 2.0), scene);
            DrawLine(new Point3D(0.0, 0.0, height / 2.0),
                        new Point3D(1.0, 0.0, height / 2.0), scene);
            DrawLine(new Point3D(0.0, 0.0, height / 2.0),
                        new Point3D(0.0, 1.0, height / 2.0), scene);

            DrawLine(new Point3D(1.0, 1.0, height / 2.0),
                        new Point3D(1.0, 0.0, height / 2.0), scene);
            DrawLine(new Point3D(1.0, 1.0, height / 2.0),
                        new Point3D(0.0, 1.0, height / 2.0), scene);

            DrawLine(new Point3D(1.0, 0.0, height / 2.0),
                        new Point3D(1.0, 0.0, -height / 2.0), scene);

            DrawLine(new Point3D(0.0, 1.0, height / 2.0),
                        new Point3D(0.0, 1.0, -height / 2.0), scene);

            DrawLine(new Point3D(0.0, 0.0, -height / 2.0),
                        new Point3D(1.0, 0.0, -height / 2.0), scene);
            DrawLine(new Point3D(0.0, 0.0, -height / 2.0),
                        new Point3D(0.0, 1.0, -height / 2.0), scene);

            // The three edges meeting at corner (1, 1, -height/2) share a separate pen with stroke
            // thickness 0.05.
            var pathPen = new Scene2D.Pen();
            pathPen.SetStrokeThickness(0.05);
            DrawLine(new Point3D(1.0, 1.0, -height / 2.0),
                        new Point3D(1.0, 0.0, -height / 2.0), scene, pathPen);
            DrawLine(new Point3D(1.0, 1.0, -height / 2.0),
                        new Point3D(0.0, 1.0, -height / 2.0), scene, pathPen);
            DrawLine(new Point3D(1.0, 1.0, height / 2.0),
                        new Point3D(1.0, 1.0, -height / 2.0), scene, pathPen);

            var pathPen2 = new Scene2D.Pen();
            // These four lines outline the square at z = 0, halfway between the top and bottom
            // faces.
            pathPen2.SetStrokeThickness(0.04, 0.5);
            DrawLine(new Point3D(0.0, 0.0, 0.0),
                        new Point3D(1.0, 0.0, 0.0), scene, pathPen2);
            DrawLine(new Point3D(0.0, 0.0, 0.0),
                        new Point3D(0.0, 1.0, 0.0), scene, pathPen2);
            DrawLine(new Point3D(1.0, 1.0, 0.0),
                        new Point3D(1.0, 0.0, 0.0), scene, pathPen2);
            DrawLine(new Point3D(1.0, 1.0, 0.0),
                        new Point3D(0.0, 1.0, 0.0), scene, pathPen2);
        }

        /// <summary>
        /// Draws three legs of length d from corner (1, 1, 0), going along -y, -x and +z, and ends
        /// each with an arrow and a text label in its pen's brush. With d = 0.3 the tension leg
        /// ends at (1, 0.7, 0).
        /// </summary>
        private static void DrawDimensionLabels(Scene2D scene, Scene2D.Pen penRebarsTension,
            Scene2D.Pen penRebarsCompression, Scene2D.Pen penRebarsMore, double d, double destRebars, double aliasExtent)
        {
            DrawLine(new Point3D(1.0, 1.0, 0.0),
                new Point3D(1.0, 1.0 - d, 0.0), scene, penRebarsTension);
            scene.AddArrow(new Arrow3D(destRebars, new Point3D(0.0, 1.0, 0.0), penRebarsTension), 1.0, 0.0,
                ProjectIsometric(1.0, 1.0 - d, 0.0), "", null, "");
            scene.AddText(StringResolver.ReadString(584), aliasExtent,
                ProjectIsometric(1.0, 1.0 - d, 0.0), 0.0, Scene2D.TextAlign.MiddleCenter,
                new Scene2D.TextStyle(string.Empty, penRebarsTension.Brush, Scene2D.FontStyle.Normal, null), null);

            DrawLine(new Point3D(1.0, 1.0, 0.0),
                new Point3D(1.0 - d, 1.0, 0.0), scene, penRebarsCompression);
            // The arrow's direction is (-1, 0, 0) and it is rotated by 180 degrees.
            var itemRotAB = scene.AddArrow(new Arrow3D(destRebars, new Point3D(-1.0, 0.0, 0.0), penRebarsCompression), 1.0, 180.0,
                ProjectIsometric(1.0 - d, 1.0, 0.0), "", null, "");
            scene.AddText(StringResolver.ReadString(587), aliasExtent,
                ProjectIsometric(1.0 - d, 1.0, 0.0), 0.0, Scene2D.TextAlign.MiddleCenter,
                new Scene2D.TextStyle(string.Empty, penRebarsCompression.Brush, Scene2D.FontStyle.Normal, null), null);

            DrawLine(new Point3D(1.0, 1.0, 0.0),
                new Point3D(1.0, 1.0, d), scene, penRebarsMore);
            scene.AddArrow(new Arrow3D(destRebars, new Point3D(0.0, 0.0, -1.0), penRebarsMore), 1.0, 0.0,
                ProjectIsometric(1.0, 1.0, d), "", null, "");
            // This label is aligned UpperCenter, while the other two are MiddleCenter.
            var itemRotC = scene.AddText(StringResolver.ReadString(590), aliasExtent,
                ProjectIsometric(1.0, 1.0, d), 0.0, Scene2D.TextAlign.UpperCenter,
                new Scene2D.TextStyle(string.Empty, penRebarsMore.Brush, Scene2D.FontStyle.Normal, null), null);
        }

        private static void DrawPointMarker(Point point, Scene2D scene)
        {
            // The point's X and Y become the second and third coordinates. The first coordinate
            // runs from 0 to LabelOffset.
            scene.AddLine(ProjectIsometric(0.0, point.X, point.Y),
              ProjectIsometric(LabelOffset, point.X, point.Y), null, null);
        }
    }
}
