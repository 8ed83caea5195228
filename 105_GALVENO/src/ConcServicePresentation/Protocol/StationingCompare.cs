using System;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Protocol
{
  public class StationingCompare : IEqualityComparer<Point>
  {
    /// <summary>
    /// Points count as equal when both X and Y agree within 0.001.
    /// </summary>
    bool IEqualityComparer<Point>.Equals( Point x, Point y )
    {
      if ( !x.X.IsEqual( y.X, 0.001 ) )
        return false;
      if ( !x.Y.IsEqual( y.Y, 0.001 ) )
        return false;
      return true;
    }

    int IEqualityComparer<Point>.GetHashCode( Point obj )
    {
      // Equality uses a tolerance, so any hash of the coordinates can split equal points; a
      // constant keeps them together for Distinct.
      return 0;
    }
  }
}
