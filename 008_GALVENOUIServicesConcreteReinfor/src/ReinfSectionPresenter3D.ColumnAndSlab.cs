/*
 * Draws reinforced-section views into a Scene2D: column components as filled regions with holes, a
 * tendon-inclination view with a labelled marker for one layer, a slab box with its mid-plane, and
 * force axes at one corner of that slab. Every 3D point goes through Project before it reaches the
 * scene. Helpers that take a 2D section point fix Project's first argument: 0 for the section
 * plane, or LenX at the far end of a beam line. Pens and brushes are created inside each call and
 * shared by all items that call adds.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.Presentation2D.Primitives;
using CI.SceneDrw2D;
using CI.SceneDrw2D.Presenters;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Geometry2D;
using GALVENO.Services.ReinfSectionPresent.Concrete;
using GALVENO.Services.ReinfSectPresenter;
using GALVENO.StructModel.Libraries.CrossSection;
using Singletons;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter3D
    {
        #region Methods

        /// <summary>
        /// DrawColumnSection
        /// </summary>
        public static void DrawColumnSection(ICrossSection crossSection, double coeff, Scene2D scene)
        {
            // One default pen and one gray brush are created once and reused for every component's
            // path.
            Scene2D.Pen pen = Scene2D.CreatePen();
            Scene2D.Brush brush = Scene2D.CreateBrush(Brushes.Gray.Color);
            using (IEnumerator<ICssComponent> iter = crossSection.Components.Items.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    ICssComponent css_component = iter.Current;
                    // A component whose transformed outline is null is skipped, holes included.
                    IPolyLine2D polyline = css_component.Geometry.Outline.Transform(coeff);
                    if (null != polyline)
                    {
                        // Holes that transform to null are dropped, so the region is cut only by
                        // the holes that transform to a polyline.
                        ObservableList<IPolyLine2D> polys = new ObservableList<IPolyLine2D>();
                        foreach (IPolyLine2D hole in css_component.Geometry.Holes)
                        {
                            IPolyLine2D hhh = hole.Transform(coeff);
                            if (null != hhh) polys.Add(hhh);
                        }
                        Path2D path = polyline.ToRegion(polys).BuildPath(false);
                        scene.AddItem(path, pen, brush);
                    }
                }
            }
        }

        /// <summary>
        /// PresentTendonInclinations
        /// </summary>
        public static void PresentTendonInclinations(IReinforcedSection reinfSection, IReinfBarsGroupBase layer, Scene2D scene, SetupPresenter setupPresenter, double lcsRotation)
        {
            // A missing section or cross-section draws nothing; the method only calls
            // ForceUpdate(false) before leaving.
            if (reinfSection == null || reinfSection.CrossSection == null)
            {
                scene.ForceUpdate(false);
                return;
            }

            // Geometry is presented first and the inclinations after it; both calls get null as
            // their third argument.
            ReinfSectionGeometryPresenter.PresentCrossSectionGeometry(reinfSection.CrossSection, reinfSection, null, lcsRotation, scene);
            TendonsInclinationsPresenter.PresentTendonInclinations(reinfSection.CrossSection, reinfSection, null, scene, lcsRotation);

            if (null != layer)
            {
                // The marker size follows the section's client width. With a width of 0.5 the
                // offsets are -0.2 on the first Project axis, 0.225 on the second and 0.2 on the
                // third.
                var cssRect2D = ReinfSectPresenter.GetClientRect2D(reinfSection.CrossSection);
                var color = Brushes.Blue.Color;
                var point_zero = new Point3D(-0.4 * cssRect2D.Width, 0.45 * cssRect2D.Width, 0.4 * cssRect2D.Width);
                // FirstOrDefault yields null for a layer without components, which then gets no
                // label.
                var first_component = layer.Components.FirstOrDefault();
                if (first_component == null)
                    return;
                // The label is the first component's ColumnName, anchored at its centre projected
                // at first coordinate 0.
                scene.AddSymbol(CreateText(first_component.ColumnName, point_zero, color), 1.0, 0.0, Project(0.0, first_component.Center.X, first_component.Center.Y));

                var pen = Scene2D.CreatePen(color, 0d);
                // Both solid lines start at the component centre. One runs along the first axis to
                // point_zero.X; the other also shifts by point_zero.Y along the second axis.
                scene.AddLine(Project(0.0, first_component.Center.X, first_component.Center.Y), Project(point_zero.X, first_component.Center.X, first_component.Center.Y), pen);
                scene.AddLine(Project(0.0, first_component.Center.X, first_component.Center.Y), Project(point_zero.X, first_component.Center.X + point_zero.Y, first_component.Center.Y), pen);

                // A separate pen is created so the dash setting is applied only to the lines drawn
                // after it.
                pen = Scene2D.CreatePen(color, 0d);
                pen.SetDash(-0.001);
                // The dashed lines close the marker, first along the second axis at point_zero.X,
                // then up the third axis by point_zero.Z.
                scene.AddLine(Project(point_zero.X, first_component.Center.X, first_component.Center.Y), Project(point_zero.X, first_component.Center.X + point_zero.Y, first_component.Center.Y), pen);
                scene.AddLine(Project(point_zero.X, first_component.Center.X + point_zero.Y, first_component.Center.Y), Project(point_zero.X, first_component.Center.X + point_zero.Y, first_component.Center.Y + point_zero.Z), pen);
            }
        }
        static void DrawSlab(IReinforcedSection reinfSection, Scene2D scene)
        {
            // Only a slab gets thickness; otherwise height is 0 and the box flattens onto the
            // mid-plane square. The footprint is the unit square from (0,0) to (1,1), centred on z
            // = 0, so LengthSlab 0.2 puts the faces at z = 0.1 and z = -0.1.
            var height = (reinfSection.IsSlab ? reinfSection.LengthSlab : 0.0);
            // The thin edges are the top square, the three vertical edges away from corner (1,1),
            // and the two bottom edges meeting at (0,0).
            AddLine(new Point3D(0.0, 0.0, height / 2), new Point3D(0.0, 0.0, -height / 2), scene);
            AddLine(new Point3D(0.0, 0.0, height / 2), new Point3D(1.0, 0.0, height / 2), scene);
            AddLine(new Point3D(0.0, 0.0, height / 2), new Point3D(0.0, 1.0, height / 2), scene);
            AddLine(new Point3D(1.0, 1.0, height / 2), new Point3D(1.0, 0.0, height / 2), scene);
            AddLine(new Point3D(1.0, 1.0, height / 2), new Point3D(0.0, 1.0, height / 2), scene);
            AddLine(new Point3D(1.0, 0.0, height / 2), new Point3D(1.0, 0.0, -height / 2), scene);
            AddLine(new Point3D(0.0, 1.0, height / 2), new Point3D(0.0, 1.0, -height / 2), scene);
            AddLine(new Point3D(0.0, 0.0, -height / 2), new Point3D(1.0, 0.0, -height / 2), scene);
            AddLine(new Point3D(0.0, 0.0, -height / 2), new Point3D(0.0, 1.0, -height / 2), scene);
            // The three edges meeting at bottom corner (1,1,-h/2) use a pen widened with SetWidth.
            Scene2D.Pen penBold = Scene2D.CreatePen();
            penBold.SetWidth(0.05);
            AddLine(new Point3D(1.0, 1.0, -height / 2), new Point3D(1.0, 0.0, -height / 2), scene, penBold);
            AddLine(new Point3D(1.0, 1.0, -height / 2), new Point3D(0.0, 1.0, -height / 2), scene, penBold);
            AddLine(new Point3D(1.0, 1.0, height / 2), new Point3D(1.0, 1.0, -height / 2), scene, penBold);

            // The dashed square outlines the mid-plane z = 0.
            Scene2D.Pen penDashed = Scene2D.CreatePen();
            penDashed.SetDash(0.04, 0.5);
            AddLine(new Point3D(0.0, 0.0, 0.0), new Point3D(1.0, 0.0, 0.0), scene, penDashed);
            AddLine(new Point3D(0.0, 0.0, 0.0), new Point3D(0.0, 1.0, 0.0), scene, penDashed);
            AddLine(new Point3D(1.0, 1.0, 0.0), new Point3D(1.0, 0.0, 0.0), scene, penDashed);
            AddLine(new Point3D(1.0, 1.0, 0.0), new Point3D(0.0, 1.0, 0.0), scene, penDashed);
        }
        /// <summary>
        /// Each axis starts at corner (1,1,0) and is forceSize long. X runs toward a smaller second
        /// coordinate, Y toward a smaller first coordinate, and Z upward. An arrow and a label read
        /// through StringLoader sit at each tip, both coloured by that axis's pen.
        /// </summary>
        static void DrawSlabAxis(Scene2D scene, Scene2D.Pen penX, Scene2D.Pen penY, Scene2D.Pen penZ, double forceSize, double arrowSize, double textHeight)
        {
            AddLine(new Point3D(1.0, 1.0, 0.0), new Point3D(1.0, 1.0 - forceSize, 0.0), scene, penX);
            scene.AddSymbol(CreateArrow(arrowSize, new Point3D(0.0, 1.0, 0.0), penX), 1.0, 0.0, Project(1.0, 1.0 - forceSize, 0.0));
            scene.AddText(StringLoader.ReadString(38), textHeight, Project(1.0, 1.0 - forceSize, 0.0), 0.0, Scene2D.TextAlign.LeftBottom, Scene2D.CreateFont(string.Empty, penX.Color));

            AddLine(new Point3D(1.0, 1.0, 0.0), new Point3D(1.0 - forceSize, 1.0, 0.0), scene, penY);
            // The Y arrow is placed with a rotation of 180, while the X and Z arrows use 0.
            scene.AddSymbol(CreateArrow(arrowSize, new Point3D(-1.0, 0.0, 0.0), penY), 1.0, 180, Project(1.0 - forceSize, 1.0, 0.0));
            scene.AddText(StringLoader.ReadString(35), textHeight, Project(1.0 - forceSize, 1.0, 0.0), 0.0, Scene2D.TextAlign.LeftBottom, Scene2D.CreateFont(string.Empty, penY.Color));

            AddLine(new Point3D(1.0, 1.0, 0.0), new Point3D(1.0, 1.0, forceSize), scene, penZ);
            scene.AddSymbol(CreateArrow(arrowSize, new Point3D(0.0, 0.0, -1.0), penZ), 1.0, 0.0, Project(1.0, 1.0, forceSize));
            // The Z label is aligned LeftMiddle, while the X and Y labels use LeftBottom.
            scene.AddText(StringLoader.ReadString(32), textHeight, Project(1.0, 1.0, forceSize), 0.0, Scene2D.TextAlign.LeftMiddle, Scene2D.CreateFont(string.Empty, penZ.Color));
        }

        static void AddBeamLine(Point point, Scene2D scene)
        {
            // The line runs along the first Project coordinate from 0 to LenX at the given section
            // point.
            scene.AddLine(Project(0.0, point.X, point.Y), Project(LenX, point.X, point.Y));
        }

        static void AddLine(Point pointA, Point pointB, Scene2D scene, Scene2D.Pen pen = null)
        {
            // Both ends are projected with first coordinate 0, so the line lies in that plane; pen
            // is passed on unchanged, even when it is left as null.
            scene.AddLine(Project(0.0, pointA.X, pointA.Y), Project(0.0, pointB.X, pointB.Y), pen);
        }
        #endregion
    }
}
