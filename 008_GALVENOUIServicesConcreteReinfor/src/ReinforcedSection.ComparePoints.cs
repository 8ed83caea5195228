using System;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
   public class ComparePoints : IEqualityComparer<Point>
   {
      public ComparePoints() { }

      /// <summary>
      /// Points count as equal when each coordinate differs by at most 1e-05.
      /// </summary>
      public bool Equals(Point x, Point y)
      {
         bool isEqX = (Math.Abs(x.X - y.X) <= 1e-05);
         bool isEqY = (Math.Abs(x.Y - y.Y) <= 1e-05);

         return isEqX && isEqY;
      }

      public int GetHashCode(Point obj)
      {
         // Convert.ToInt32 rounds to the nearest integer and throws OverflowException once a
         // coordinate exceeds about 214748.36 in size.
         int hashX = Convert.ToInt32(obj.X * 10000D);
         int hashY = Convert.ToInt32(obj.Y * 10000D);
         return hashX.GetHashCode() ^ hashY.GetHashCode();
      }
   }
}
