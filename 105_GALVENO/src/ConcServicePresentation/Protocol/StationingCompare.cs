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
      // The hash uses exact coordinates, so two points within tolerance can hash differently and
      // Distinct may keep both.
      return obj.X.GetHashCode() ^ obj.Y.GetHashCode();
    }
  }
}
