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
         // Equality uses a tolerance, so any rounded hash can split equal points; a constant
         // keeps them together.
         return 0;
      }
   }
}
