/*
 * Holds static helpers that pick beams, plates and grout values from a connection model and
 * convert section forces for analysis. GetAnalysedBeam and GetPlateBeam search the model's
 * connected beams. ConnectedBasePlate finds a plate through the welds, and GroudingThickness uses
 * that plate to match an anchor grid. CalculateForce runs a unit load through CalculatePercentage
 * and divides the real forces by the factors it gets back. The remaining methods turn node
 * contacts, hollow bearing and plate axes into plain results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using CI.Material;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using System.Windows.Media.Media3D;
using CI.Common;
using BoltPositionTransforms = SyneLin.ConnectionCalculator.BoltPositionTransforms;
using System.Collections;
using CI.StructuralElements;
using AnalysisModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;

namespace AnalysisModelCreatorConnection
{
  public static partial class AnalysisModelCreatorOperations
  {
    /// <summary>
    /// Public and not readonly, so a change made by any caller is seen by every later reader.
    /// </summary>
    public static int weldStructElem2DStart = 10000;

    /// <summary>
    /// Gets the Analysed beam.
    /// </summary>
    public static IConnectedBeam GetAnalysedBeam(IConnectionModel connectionModel)
    {
      // Returns the first beam, in the model's enumeration order, that passes every test below, or
      // null if none passes.
      foreach (var beam in connectionModel.GetConnectedBeams())
      {
        var b = beam.Value;
        if ((b.BeamType != BeamType.BrokenBeam) && !b.IsFictuous() && (b.BeamSection != null))
        {
          // Only beams whose relative position is within 0.001 of either end, 0 or 1, qualify.
          if (b.RelativePosition.IsEqualTo(0.0, 0.001) || b.RelativePosition.IsEqualTo(1.0, 0.001))
          {
            if (!b.IsHollowClosed())
            {
              return b;
            }
          }
        }
      }

      return null;
    }

    public static IConnectedBeam GetPlateBeam(IPlate itemEdge, IConnectionModel connectionModel)
    {
      IConnectedBeam c = itemEdge.Owner as IConnectedBeam;
      // When the plate's owner is not a connected beam, each beam's owner plates are searched by
      // Id instead. If no Id matches, c is still null and null is returned.
      if(c == null)
      {
        foreach (var beam in connectionModel.GetConnectedBeams())
        {
          var b = beam.Value;
          foreach (var plate in b.GetOwnerPlates())
          {
            var tmpPlate = plate.Value;
            if(tmpPlate.Id == itemEdge.Id)
            {
              return b;
            }
          }
        }
      }
      return c;
    }

    public static InternalForceOnSegmentData CalculatePercentage(InternalForceOnSegmentData forceOnSegments, IConnectedBeam beam, double materialFyFactor)
    {
      InternalForceOnSegmentData percentageLoad = new InternalForceOnSegmentData();
      percentageLoad.MY = forceOnSegments.MY;
      percentageLoad.MZ = forceOnSegments.MZ;
      percentageLoad.MX = forceOnSegments.MX;
      percentageLoad.N = forceOnSegments.N;
      percentageLoad.QY = forceOnSegments.QY;
      percentageLoad.QZ = forceOnSegments.QZ;
      percentageLoad.TXZ = forceOnSegments.TXZ;
      percentageLoad.TYZ = forceOnSegments.TYZ;
      percentageLoad.MW = forceOnSegments.MW;
      percentageLoad.TXY = forceOnSegments.TXY;
      // Each factor is materialFyFactor times one section quantity: the theoretical area, the net
      // area, the shear area, and the shear areas selected by arguments 4 and 5.
      double pa = materialFyFactor * beam.GetTheoreticalArea();
      double ferNetArea = materialFyFactor * beam.GetNetArea();
      double shearArea = materialFyFactor * beam.GetShearArea();
      double tzy = materialFyFactor * beam.GetShearArea(4);
      double tyz = materialFyFactor * beam.GetShearArea(5);
      InternalForceOnSegmentData tempPercetage1 = percentageLoad;
      tempPercetage1.N = percentageLoad.N * pa;

      InternalForceOnSegmentData tempPercetage = percentageLoad;
      tempPercetage.MX = percentageLoad.MX * ferNetArea;
      percentageLoad.TXY = percentageLoad.TXY * shearArea;
      InternalForceOnSegmentData tempPercetage3 = percentageLoad;
      tempPercetage3.TXZ = percentageLoad.TXZ * tzy;
      InternalForceOnSegmentData tempPercetage2 = percentageLoad;
      tempPercetage2.TYZ = percentageLoad.TYZ * tyz;

      return percentageLoad;
    }

    public static InternalForceOnSegmentData CalculateForce(InternalForceOnSegmentData forceOnSegments, IConnectedBeam beam, double materialFyFactor)
    {
      // A unit value in each of the six fields gives the factors that CalculatePercentage applies.
      // Those factors then divide the real forces, so the scaling is reversed.
      InternalForceOnSegmentData defaultLoad = new InternalForceOnSegmentData();
      defaultLoad.N = 1;
      defaultLoad.MX = 1;
      defaultLoad.TXY = 1;
      defaultLoad.QZ = 1;
      defaultLoad.TXZ = 1;
      defaultLoad.TYZ = 1;

      InternalForceOnSegmentData defPercentage = CalculatePercentage(defaultLoad, beam, materialFyFactor);

      InternalForceOnSegmentData result = new InternalForceOnSegmentData();
      {
        result.MY = forceOnSegments.MY;
        result.MZ = forceOnSegments.MZ;
        result.MX = forceOnSegments.MX;
        result.N = forceOnSegments.N;
        result.QY = forceOnSegments.QY;
        result.QZ = forceOnSegments.QZ;
        result.TXZ = forceOnSegments.TXZ;
        result.TYZ = forceOnSegments.TYZ;
        result.MW = forceOnSegments.MW;
        result.TXY = forceOnSegments.TXY;
      }

      // Example: if the factor for N is 500, an axial force of 1000 becomes 2. A zero factor gives
      // infinity or NaN in double arithmetic.
      result.N = result.N / defPercentage.N;
      result.MX = result.MX / defPercentage.MX;
      result.TXY = result.TXY / defPercentage.TXY;
      result.TXZ = result.TXZ / defPercentage.TXZ;
      result.TYZ = result.TYZ / defPercentage.TYZ;

      return result;
    }

    /// <summary>
    /// Gets the ungrouding thickness of base plate
    /// </summary>
    public static double GroudingThickness(IConnectionModel connectionModel, IConnectedBeam beam)
    {
      double groudingThickness = 0;
      // The base plate is found first. An anchor grid counts only if it uses contact-plate shear
      // transfer, its owner plate equals that plate under ==, and it has a hole.
      IPlate basePlate = AnalysisModelCreatorOperations.ConnectedBasePlate(connectionModel, beam);
      foreach (IAnchorGrid part in connectionModel.GetAnchorGrids())
      {
        if (part.Transfer == ShearForceTransferMethods.ContactPlate)
        {
          if (part.GetOwnerPlate() == basePlate)
          {
            if (part.Hole != null)
            {
              double localGroutThicknes = part.Hole.GroutThickness;

              // The first matching grid decides the result. If no grid matches, the result is 0.
              return localGroutThicknes;
            }
          }
        }
      }

      return groudingThickness;
    }

    /// <summary>
    /// Get base plate connected to column
    /// </summary>
    public static IPlate ConnectedBasePlate(IConnectionModel connectionModel, IConnectedBeam beam)
    {
      // Scans every weld for each plate owned by the beam, so the cost is the number of plates
      // times the number of welds.
      foreach (var columnPlate in beam.GetOwnerPlates())
      {
        var cPlate = columnPlate.Value;
        foreach (var weld in connectionModel.GetWelds())
        {
          var w = weld.Value;
          // Only welds joining exactly two parts count. The beam's plate must be the second part,
          // and the first part is returned cast to IPlate, which is null when it is not a plate.
          if (w.GetConnectedParts().Count() == 2)
          {
            IPlate firstPlate = w.GetConnectedParts()[0] as IPlate;
            IPlate secondPlate = w.GetConnectedParts()[1] as IPlate;
            if (secondPlate != null && secondPlate.Id == cPlate.Id)
            {
              return firstPlate;
            }
          }
        }
      }

      return null;
    }

    public static IList<int> GetContactList(IAnalysisModel analysisModel)
    {
      // Each contact pair adds both node ids in pair order. Duplicates are kept, so a node in
      // several pairs appears several times.
      IList<int> result = new List<int>();
      foreach (var nodeContactPair in analysisModel.GetNodeContact())
      {
        Tuple<int, int> pair = nodeContactPair;
        result.Add(pair.Item1);
        result.Add(pair.Item2);
      }
      return result;
    }

    public static bool BearingHollow(IConnectionModel connectionModel)
    {
      foreach (var member in connectionModel.GetConnectedBeams())
      {
        var beam = member.Value;
        // Only the first closed hollow beam found decides the result. Returns false when the model
        // has no closed hollow beam.
        if (beam.IsHollowClosed())
        {
          return beam.IsHollowSectionBearing();
        }
      }

      return false;
    }

    public static IMatrix44 GetCoordSystemFE(IPlate plate)
    {
      CI.Geometry3D.Matrix44 matrix = plate.PlateCoordSystem.ToMatrix44();
      CI.Geometry3D.Vector3D zVectorOutside = new CI.Geometry3D.Vector3D();
      zVectorOutside.Fill(0.0, 0.0, 1.0);
      // When the plate's Z axis matches global Z within 1e-6, the global X, Y and Z axes are used
      // at the plate origin. Otherwise the plate's own matrix is converted.
      if (CI.Geometry3D.Vector3D.Are2VectorsSame(matrix.AxisZ, zVectorOutside, 0.000001))
      {
        return SyneLin.ConnectionCalculator.BoltPositionTransforms.ConvertToFECoordSystem(matrix.Origin, new CI.Geometry3D.Vector3D(1.0, 0.0, 0.0), new CI.Geometry3D.Vector3D(0.0, 1.0, 0.0), new CI.Geometry3D.Vector3D(0.0, 0.0, 1.0));
      }
      return SyneLin.ConnectionCalculator.BoltPositionTransforms.ConvertToFECoordSystem(matrix);
    }
  }
}
