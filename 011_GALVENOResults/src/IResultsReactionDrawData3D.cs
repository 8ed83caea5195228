/*
 * Contract that holds node reaction results per case for one 3D point, with local coordinate
 * systems and a scale coefficient set through SetCoeff.
 */
using CI.Geometry3D;
using System.Collections.Generic;

namespace GALVENO.Results
{
  public interface IResultsReactionDrawData3D
  {
    int NumCase();

    void AddResults(int Lc, NodeReactionData Val);

    void GetResults(int Lc, int sec, ref NodeReactionData Val);

    IPoint3D Geometry { get; set; }

    IList<ICoordSystemByVector> ListLocalCoordinateSystem { get; set; }

    double ScaleCoefficient { get; }

    void SetCoeff(double midl, double maxValue, double minValue);
  }
}
