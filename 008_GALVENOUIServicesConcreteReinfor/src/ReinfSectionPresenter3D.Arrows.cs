/*
 * Builds small wireframe arrowheads, each as a new standalone Scene2D whose tip sits at the
 * origin. One helper builds a four-sided pyramid oriented by the axes of a Matrix44. Another draws
 * a flat 2D arrow turned through RotatePoint by an angle. The third draws a flat arrow in the XZ
 * plane of 3D space. The helpers share no state, and each passes the optional pen unchanged to
 * every segment it adds.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.UI.Services.ReinforcedSection.Windows;
using System.Windows.Controls;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
   using Pen = CI.SceneDrw2D.Scene2D.Pen;

   public static partial class ReinfSectionPresenter3D
   {
      #region             private static Scene2D AddArrow3DXZ 
      /// <summary>
      /// Add Arrow X Z to Scene.
      /// </summary>
      /// <param name="size">Size of Arrown.</param>
      /// <param name="matrix">Transform to Arrow.</param>
      /// <param name="pen">Pen.</param>
      /// <returns>result Scene2D.</returns>
      private static Scene2D AddArrow3DXZ(double size, Matrix44 matrix, Pen pen = null)
      {
         var scene = new Scene2D();
         // Half-width of the pyramid's square base, equal to size / 4; for size 2 it is 0.5,
         // giving a base side of 1.
         double bottom = 0.5 * size / 2;

         Point3D p1, p2, p3;

         // The base centre p1 lies along the matrix X axis, scaled by size, so for a unit-length
         // axis it is exactly size away from the tip.
         var vectorX = matrix.AxisX;
         double x = vectorX.X * size;
         double y = vectorX.Y * size;
         double z = vectorX.Z * size;
         p1 = new Point3D(x, y, z);

         // p2 and p3 are the base half-width offsets along the matrix Y and Z axes, so the corners
         // are p1 ± p2 ± p3.
         var vectorY = matrix.AxisY;
         x = vectorY.X * bottom;
         y = vectorY.Y * bottom;
         z = vectorY.Z * bottom;
         p2 = new Point3D(x, y, z);

         // The vectorY variable is reused here to hold the Z axis.
         vectorY = matrix.AxisZ;
         x = vectorY.X * bottom;
         y = vectorY.Y * bottom;
         z = vectorY.Z * bottom;
         p3 = new Point3D(x, y, z);

         // These four lines trace the square base through its corners in the order ++, +-, --, -+
         // and back to ++, so each line shares an end with the next.
         ISceneItem sceneItem =
            scene.AddLine3D(new Point3D(p1.X + p2.X + p3.X, p1.Y + p2.Y + p3.Y, p1.Z + p2.Z + p3.Z),
                            new Point3D(p1.X + p2.X - p3.X, p1.Y + p2.Y - p3.Y, p1.Z + p2.Z - p3.Z), pen);
         scene.AddLine3D(new Point3D(p1.X + p2.X - p3.X, p1.Y + p2.Y - p3.Y, p1.Z + p2.Z - p3.Z),
                         new Point3D(p1.X - p2.X - p3.X, p1.Y - p2.Y - p3.Y, p1.Z - p2.Z - p3.Z), pen);
         scene.AddLine3D(new Point3D(p1.X - p2.X - p3.X, p1.Y - p2.Y - p3.Y, p1.Z - p2.Z - p3.Z),
                         new Point3D(p1.X - p2.X + p3.X, p1.Y - p2.Y + p3.Y, p1.Z - p2.Z + p3.Z), pen);
         scene.AddLine3D(new Point3D(p1.X - p2.X + p3.X, p1.Y - p2.Y + p3.Y, p1.Z - p2.Z + p3.Z),
                         new Point3D(p1.X + p2.X + p3.X, p1.Y + p2.Y + p3.Y, p1.Z + p2.Z + p3.Z), pen);

         // Each base corner is joined to the origin, which makes the origin the pyramid's apex,
         // with the arrow pointing back along the negative matrix X axis.
         scene.AddLine3D(new Point3D(p1.X + p2.X + p3.X, p1.Y + p2.Y + p3.Y, p1.Z + p2.Z + p3.Z), new Point3D(0.0, 0.0, 0.0), pen);
         scene.AddLine3D(new Point3D(p1.X + p2.X - p3.X, p1.Y + p2.Y - p3.Y, p1.Z + p2.Z - p3.Z), new Point3D(0.0, 0.0, 0.0), pen);
         scene.AddLine3D(new Point3D(p1.X - p2.X - p3.X, p1.Y - p2.Y - p3.Y, p1.Z - p2.Z - p3.Z), new Point3D(0.0, 0.0, 0.0), pen);
         scene.AddLine3D(new Point3D(p1.X - p2.X + p3.X, p1.Y - p2.Y + p3.Y, p1.Z - p2.Z + p3.Z), new Point3D(0.0, 0.0, 0.0), pen);
         return scene;
      }
      #endregion  // private static Scene2D AddArrow3DXZ 

      #region             private static Scene2D AddArrowAxisYZ 
      /// <summary>
      ///  Add Arrow Axis Y Z to scene.
      /// </summary>
      /// <param name="size">Size of Arrow.</param>
      /// <param name="angle">Angle of Arrow.</param>
      /// <param name="pen">Pen.</param>
      /// <returns>Result.</returns>
      private static Scene2D AddArrowAxisYZ(double size, double angle, Pen pen = null)
      {
         Scene2D scene = new Scene2D();
         // The base is 0.6 of the length; for size 10 the unrotated base runs from y = -3 to y = 3
         // at x = -10.
         double width = 0.6 * size;
         // Three segments run from the origin tip to both base ends and the base centre, each end
         // point rotated by angle through RotatePoint.
         new Segment2D(new System.Windows.Point(), RotatePoint(-size, -width / 2, angle)).ExistScene(scene, pen);
         new Segment2D(new System.Windows.Point(), RotatePoint(-size, width / 2, angle)).ExistScene(scene, pen);
         new Segment2D(new System.Windows.Point(), RotatePoint(-size, 0, angle)).ExistScene(scene, pen);
         // The base segment joins the two rotated ends to close the triangle outline.
         new Segment2D(RotatePoint(-size, -width / 2, angle), RotatePoint(-size, width / 2, angle)).ExistScene(scene, pen);
         return scene;
      }
      #endregion  // private static Scene2D AddArrowAxisYZ 

      #region             private static Scene2D AddArrowAxisX 
      /// <summary>
      /// Add Arrow Axis X to scene.
      /// </summary>
      /// <param name="size">Size of Arrow.</param>
      /// <param name="pen">Pen.</param>
      private static Scene2D AddArrowAxisX(double size, Pen pen = null)
      {
         Scene2D scene = new Scene2D();
         // The arrow lies in the plane y = 0, with its tip at the origin pointing toward +X and
         // its base at x = -size spanning z from -width/2 to width/2.
         double width = 0.6 * size;
         new Segment3D(new Point3D(), new Point3D(-size, 0, -width / 2)).ExistScene(scene, pen);
         new Segment3D(new Point3D(), new Point3D(-size, 0, width / 2)).ExistScene(scene, pen);
         new Segment3D(new Point3D(), new Point3D(-size, 0, 0)).ExistScene(scene, pen);
         new Segment3D(new Point3D(-size, 0, -width / 2), new Point3D(-size, 0, width / 2)).ExistScene(scene, pen);
         return scene;
      }
      #endregion  // private static Scene2D AddArrowAxisX 


   }
}
