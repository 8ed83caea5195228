/*
 * Holds one point's results for a bar: a coordinate fixed at construction, plus six reaction
 * values and three load values that callers set independently and that stay null until assigned.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
   public class BarNodeResults
   {
      /// <summary>
      /// Only the constructor sets this, and X has no setter, so the coordinate cannot change
      /// afterwards.
      /// </summary>
      private double x;
      /// <summary>
      /// Each nullable field starts as null, so a reader can tell an unassigned value from a real
      /// zero.
      /// </summary>
      private double? fx;
      private double? fy;
      private double? fz;
      private double? mx;
      private double? my;
      private double? mz;
      private double? lx;
      private double? ly;
      private double? lz;

      public double X
      {
         get { return x; }
      }

      public BarNodeResults(double x)
      {
         this.x = x;
      }

      public double? ReactionFx
      {
         get { return this.fx; }
         set { this.fx = value; }
      }

      public double? ReactionFy
      {
         get { return this.fy; }
         set { this.fy = value; }
      }

      public double? ReactionFz
      {
         get { return this.fz; }
         set { this.fz = value; }
      }

      public double? ReactionMx
      {
         get { return this.mx; }
         set { this.mx = value; }
      }

      public double? ReactionMy
      {
         get { return this.my; }
         set { this.my = value; }
      }

      public double? ReactionMz
      {
         get { return this.mz; }
         set { this.mz = value; }
      }

      /// <summary>
      /// Load values live in separate fields from the reactions, so setting one group leaves the
      /// other untouched.
      /// </summary>
      public double? LoadX
      {
         get { return this.lx; }
         set { this.lx = value; }
      }

      public double? LoadY
      {
         get { return this.ly; }
         set { this.ly = value; }
      }

      public double? LoadZ
      {
         get { return this.lz; }
         set { this.lz = value; }
      }
   }
}
