/*
 * Draws a pyramid-shaped arrow as 2D lines in a new Scene2D, with its apex at the origin and a
 * square base centred on the point vect scaled by size. The two in-plane axes of the square are
 * chosen by the branch below. Every 3D point goes through ProjectIsometric before it is added. All
 * eight lines share the same pen.
 */
using CI.Geometry3D;
using CI.SceneDrw2D;
using System.Windows.Media;
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    public static partial class ReinfSectionResultsPresenter3D {

        public static Scene2D AddArrow3DXZ(double size, Point3D vect, Scene2D.Pen pen = null) {
            var scene = new Scene2D();
            // The half-side of the square is a quarter of size. For example, size 2 gives dim 0.5,
            // so the square is one unit wide.
            var dim = 0.5 * size / 2.0;

            // The base centre is vect scaled by size. With vect (0,0,1) and size 2, v is (0,0,2),
            // and the corners become (±0.5, ±0.5, 2).
            var v = new Point3D( vect.X * size, vect.Y * size, vect.Z * size);
            var v1 = new Point3D();
            var v2 = new Point3D();
            // The two square axes depend on the first nonzero component of vect: X selects the YZ
            // plane, Y the XZ plane, otherwise XY.
            if (!(vect.X).EQL(1e-9)) {
                v1 = new Point3D(0, dim, 0);
                v2 = new Point3D(0, 0, dim);
            } else if (!(vect.Y).EQL(1e-9)) {
                v1 = new Point3D(dim, 0, 0);
                v2 = new Point3D(0, 0, dim);
            } else {
                v1 = new Point3D(dim, 0, 0);
                v2 = new Point3D(0, dim, 0);
            }
            // These four lines join the corners in the order (+,+), (+,−), (−,−), (−,+) and back
            // to the first, which closes the square outline.
            var point1 = scene.AddLine(
                    ProjectIsometric(v.X + v1.X + v2.X, v.Y + v1.Y + v2.Y, v.Z + v1.Z + v2.Z),
                    ProjectIsometric(v.X + v1.X - v2.X, v.Y + v1.Y - v2.Y, v.Z + v1.Z - v2.Z), pen, null);
            var point2 = scene.AddLine(
                    ProjectIsometric(v.X + v1.X - v2.X, v.Y + v1.Y - v2.Y, v.Z + v1.Z - v2.Z),
                    ProjectIsometric(v.X - v1.X - v2.X, v.Y - v1.Y - v2.Y, v.Z - v1.Z - v2.Z), pen, null);
            var point3 = scene.AddLine(
                    ProjectIsometric(v.X - v1.X - v2.X, v.Y - v1.Y - v2.Y, v.Z - v1.Z - v2.Z),
                    ProjectIsometric(v.X - v1.X + v2.X, v.Y - v1.Y + v2.Y, v.Z - v1.Z + v2.Z), pen, null);
            var point4 = scene.AddLine(
                    ProjectIsometric(v.X - v1.X + v2.X, v.Y - v1.Y + v2.Y, v.Z - v1.Z + v2.Z),
                    ProjectIsometric(v.X + v1.X + v2.X, v.Y + v1.Y + v2.Y, v.Z + v1.Z + v2.Z), pen, null);
            // These four lines join each base corner to the origin, which forms the apex of the
            // arrow.
            var point5 = scene.AddLine(
                    ProjectIsometric(v.X + v1.X + v2.X, v.Y + v1.Y + v2.Y, v.Z + v1.Z + v2.Z),
                    ProjectIsometric(0, 0, 0), pen, null);
            var point6 = scene.AddLine(
                    ProjectIsometric(v.X + v1.X - v2.X, v.Y + v1.Y - v2.Y, v.Z + v1.Z - v2.Z),
                    ProjectIsometric(0, 0, 0), pen, null);
            var point7 = scene.AddLine(
                    ProjectIsometric(v.X - v1.X - v2.X, v.Y - v1.Y - v2.Y, v.Z - v1.Z - v2.Z),
                    ProjectIsometric(0, 0, 0), pen, null);
            var point8 = scene.AddLine(
                    ProjectIsometric(v.X - v1.X + v2.X, v.Y - v1.Y + v2.Y, v.Z - v1.Z + v2.Z),
                    ProjectIsometric(0, 0, 0), pen, null);
            // The scene holds only the eight lines built here.
            return scene;
        }
    }
}
