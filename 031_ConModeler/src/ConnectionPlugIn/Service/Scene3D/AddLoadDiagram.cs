/*
 * Draws bending-moment diagrams for the beam that carries the selected load effect in the selected
 * load case, and replaces whatever this task drew on its previous run. For each matching segment
 * it builds two linear diagrams along the segment's reference line: one from My and Qz, and one
 * from Mz and Qy turned a quarter turn about the line. Each diagram is a start point, an optional
 * zero-crossing point and an end point. After every segment is processed, all diagrams get one
 * shared scale derived from the largest absolute moment. Each diagram is then added to the target
 * model and to the cache, so the next run can remove it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ConModeler.ConnectionPlugIn;
using SyneLin.Presentation.Scene3D;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Model;

using CI.Loading.Imp;
using CI.Geometry3D;
using StructuralModelTools.ConnectionSupport;
using GALVENO.StructModel.Loading;
using CI.DataModel;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using CI.Common;
using CI.Common.UnitConverters;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
  class AddLoadDiagram : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
  {
    public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      // clear all items from previous execution
      if (cache.Count > 0)
      {
        // Removal must happen before the new diagrams are built, because the cache is reused to
        // collect them and would otherwise mix old and new items.
        target.RemoveDataElements(cache);
        cache.Clear();
      }
     
      IConnectionModel connectionModel = source.ConnectionOperations.ConnectionModel;
      // When no load case matches, the method ends with the previous diagrams already removed and
      // nothing new drawn.
      ConnectionCalcCase loadCase = source.GetLoadCase(setup.DrawSetup.ActualIdLoadCase);

      // Only segments whose id equals currentBeam get a diagram. If the selected load effect is
      // not in DataWs.Forces, this stays 0 and forcesData stays null.
      int currentBeam = 0;
      InternalForcesData forcesData = null;
      if (source.DataWs.Forces.TryGetValue(setup.DrawSetup.ActualIdOfLoadEffect, out forcesData))
      {
        currentBeam = connectionModel.BeamByOperationId(forcesData.BeamId).Id;
      }

      if (loadCase != null)
      {
        List<Diagram3DDataVM> diagrams = new List<Diagram3DDataVM>();
        
        double minmaxMoment = 1;

        bool IsBearingCheck = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckBearing;
        
        foreach (InternalForceOnSegmentData forcesOn in loadCase.ForcesOnSegments)
        {
          IConnectedBeam tmpSegment;
          
          // These stacked ifs without braces form one chain, so a segment is processed only if it
          // matches currentBeam, is found in connectionModel.Beams, and is not null.
          if (forcesOn != null && forcesOn.BeamSegmentId == currentBeam)
          if (forcesOn != null && connectionModel.Beams.TryGetValue(forcesOn.BeamSegmentId, out tmpSegment))
          if (tmpSegment != null)
          {
            ConnectedBeam selStep = tmpSegment as ConnectedBeam;
            if (selStep != null)
            {
              // posOnElem is the distance at which the given forces act. It comes from the beam's
              // own absolute position, from CalcForcesPosition for a cut centre (only when
              // forcesData exists), or is 0 at the connection point.
              double posOnElem = selStep.ForcesAbsPosition;
              if (selStep.ForcesIn == ForcesIn.InCenterOfCut)
              {
                if (forcesData != null)
                  posOnElem = ConnectionEditorTools.CalcForcesPosition(forcesData.BeamId, connectionModel).Value;
              }
              else if (selStep.ForcesIn == ForcesIn.ConnectionPoint)
                posOnElem = 0;

              IBeamProperties beamProps = selStep.GetBeamProperties();

              // Unless this is a bearing check, ends listed as supported are skipped: code 1 at
              // position 0, code 2 at position 1, and code 3 at any position.
              if (IsBearingCheck || !((beamProps.SupportCode == 1 && forcesOn.Position == 0) || (beamProps.SupportCode == 2 && (int)forcesOn.Position == 1) || beamProps.SupportCode == 3))
              {
                #region XY
                Diagram3DDataVM diagram = new Diagram3DDataVM();
                diagram.BaseLineGeometry = selStep.ReferenceLine;
                diagram.Offset = 0;
                diagram.PrintLabelForMaxExtreme = true;
                diagram.PrintLabelForMinExtreme = true;
                diagram.Scale = 1;
                diagram.UnitConverter = new BendMomentConverter();
                diagram.Values = new List<Diagram3DDataVM.ValueOnXPosition>();
                diagram.Rotation = 0;
                diagram.SingleLCS = selStep.LCS;
                double X0 = selStep.PositionOnRefLine;
                // X0 is the segment's relative position on its reference line, and X1 is the
                // opposite end. For example, X0 = 1 gives X1 = 0, and any X0 up to 0.999 gives X1
                // = 1.
                double X1 = selStep.PositionOnRefLine > 0.999 ? 0 : 1;
                double length = GeomOperation.GetLength(diagram.BaseLineGeometry);
                double lengthZer = length;
                double Xzero = 0;
                double Ni = posOnElem;
                // A segment whose X0 lies strictly between 0.01 and 0.999 sits inside the line
                // rather than at an end. This flag is reused unchanged by the XZ diagram.
                bool isPin = X0 > 0.01 && X0 < 0.999;
                if (Math.Abs(forcesOn.Qz) > 1e-6)
                {
                  // Xzero is where the linear moment reaches zero, as a fraction of lengthZer. For
                  // example, at position 1 with My = 4, Qz = -10, posOnElem = 0 and length = 2,
                  // the zero lies at x = -4 / -10 = 0.4, so Xzero = 0.2. If Qz is negligible,
                  // Xzero stays 0 and no zero point is added.
                  Xzero = forcesOn.Position == 0 ? (-forcesOn.My / (-forcesOn.Qz) + posOnElem) / length : (-forcesOn.My / forcesOn.Qz + posOnElem) / length;
                  if (isPin)
                  { // there is a pin
                    if (forcesOn.Position == 0)
                    {
                      // For an interior segment, the fraction is taken over only the part of the
                      // line on the loaded side: X0 * length from the start at position 0, and (1
                      // - X0) * length towards the end otherwise.
                      lengthZer *= X0;
                      Xzero = (-forcesOn.My / (-forcesOn.Qz) + posOnElem) / lengthZer;
                      X1 = 0;
                    }
                    else
                    {
                      lengthZer *= (1.0 - X0);
                      Xzero = (-forcesOn.My / (forcesOn.Qz) + posOnElem) / lengthZer;
                    }

                  }

                  // Clamping keeps the zero point on the segment. A clamped value of exactly 0 or
                  // 1 is then rejected by the range check on the zero point.
                  if (Xzero > 1)
                    Xzero = 1;
                  if (Xzero < 0)
                    Xzero = 0;
                }
                // For an interior segment at position 0, the diagram runs from X0 * length back to
                // the line start. X1 is forced to 0 here because the Qz branch above does not run
                // when Qz is negligible.
                if (isPin && forcesOn.Position == 0)
                {
                  X1 = 0;
                  Diagram3DDataVM.ValueOnXPosition pin = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length,
                    Value = forcesOn.My + forcesOn.Qz * posOnElem
                  };
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length - Xzero * lengthZer,
                    Value = forcesOn.My - forcesOn.Qz * (Xzero * lengthZer - Ni)
                  };
                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X1 * length,
                    Value = forcesOn.My - forcesOn.Qz * ((X0 - X1) * length - posOnElem)
                  };
                  diagram.Values.Add(pin);
                  // The zero point is inserted only strictly inside the segment, so Values always
                  // holds two or three points in order from the first end to the last.
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram.Values.Add(zero);
                  diagram.Values.Add(last);
                }

                // Here positions are mirrored from the line end. For example, with X0 = 1, X1 = 0,
                // length = 2, My = 4, Qz = 10 and posOnElem = 0: Xzero = 0.2, giving points (0,
                // -4), (0.4, 0) and (2, 16).
                if (forcesOn.Position == 0 && !isPin)
                {
                  Diagram3DDataVM.ValueOnXPosition first = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = length - X0 * length,
                    Value = -forcesOn.My - forcesOn.Qz * posOnElem
                  };
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = length - X0 * length + Xzero * lengthZer,
                    Value = -forcesOn.My + forcesOn.Qz * (Xzero * lengthZer - Ni)
                  };
                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = length - X1 * length,
                    Value = -forcesOn.My + forcesOn.Qz * ((X0 - X1) * length - posOnElem)
                  };
                  diagram.Values.Add(first);
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram.Values.Add(zero);
                  diagram.Values.Add(last);

                }
                // Traced with X0 = 0, X1 = 1, length = 2, My = 4, Qz = -10 and posOnElem = 0, this
                // gives points (0, 4), (0.4, 0) and (2, -16).
                if (forcesOn.Position != 0)
                {
                  Diagram3DDataVM.ValueOnXPosition first = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length,
                    Value = forcesOn.My - forcesOn.Qz * posOnElem
                  };
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = Xzero * lengthZer + X0 * length,
                    Value = forcesOn.My + forcesOn.Qz * (Xzero * lengthZer - Ni)
                  };

                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X1 * length,
                    Value = forcesOn.My + forcesOn.Qz * ((X1 - X0) * length - posOnElem)
                  };
                  diagram.Values.Add(first);
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram.Values.Add(zero);
                  diagram.Values.Add(last);
                }

                diagrams.Add(diagram);
                #endregion
                #region XZ
                Diagram3DDataVM diagram2 = new Diagram3DDataVM();
                diagram2.BaseLineGeometry = selStep.ReferenceLine;
                diagram2.Offset = 0;
                diagram2.PrintLabelForMaxExtreme = true;
                diagram2.PrintLabelForMinExtreme = true;
                diagram2.Scale = 1;

                diagram2.UnitConverter = new BendMomentConverter();
                diagram2.Values = new List<Diagram3DDataVM.ValueOnXPosition>();
                // The second diagram uses the same base line and LCS but is turned by PI / 2, so
                // it lies in the other plane of the segment.
                diagram2.Rotation = Math.PI / 2.0;
                diagram2.SingleLCS = selStep.LCS;
                // These values are reset because the XY pin branch may have changed X1 and
                // lengthZer.
                X0 = selStep.PositionOnRefLine;
                X1 = selStep.PositionOnRefLine > 0.999 ? 0 : 1;
                length = GeomOperation.GetLength(diagram2.BaseLineGeometry);
                lengthZer = length;
                Xzero = 0;
                Ni = posOnElem;
                if (Math.Abs(forcesOn.Qy) > 1e-6)
                {
                  // The Qy sign is the reverse of the Qz sign above, and the point values below
                  // apply Qy with the opposite sign. The zero crossing therefore still falls where
                  // the value is 0.
                  Xzero = forcesOn.Position == 0 ? (-forcesOn.Mz / (forcesOn.Qy) + posOnElem) / length : (-forcesOn.Mz / (-forcesOn.Qy) + posOnElem) / length;
                  if (isPin)
                  { // there is a pin
                    if (forcesOn.Position == 0)
                    {
                      lengthZer *= X0;
                      Xzero = (-forcesOn.Mz / (forcesOn.Qy) + posOnElem) / lengthZer;
                      X1 = 0;
                    }
                    else
                    {
                      lengthZer *= (1.0 - X0);
                      Xzero = (-forcesOn.Mz / (-forcesOn.Qy) + posOnElem) / lengthZer;
                    }

                  }

                  if (Xzero > 1)
                    Xzero = 1;

                  if (Xzero < 0)
                    Xzero = 0;
                }

                if (isPin && forcesOn.Position == 0)
                {
                  X1 = 0;
                  Diagram3DDataVM.ValueOnXPosition pin = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length,
                    Value = forcesOn.Mz - forcesOn.Qy * posOnElem
                  };
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length - Xzero * lengthZer,
                    Value = forcesOn.Mz + forcesOn.Qy * (Xzero * lengthZer - Ni)
                  };
                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X1 * length,
                    Value = forcesOn.Mz + forcesOn.Qy * ((X0 - X1) * length - posOnElem)
                  };
                  diagram2.Values.Add(pin);
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram2.Values.Add(zero);
                  diagram2.Values.Add(last);
                }

                if (forcesOn.Position == 0 && !isPin)
                {
                  Diagram3DDataVM.ValueOnXPosition first = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = length - X0 * length,
                    Value = forcesOn.Mz - forcesOn.Qy * posOnElem
                  };
                  // In this branch the zero point's position is Xzero * lengthZer measured from
                  // the start of the line.
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = Xzero * lengthZer,
                    Value = forcesOn.Mz + forcesOn.Qy * (Xzero * lengthZer - Ni)
                  };
                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = length - X1 * length,
                    Value = forcesOn.Mz + forcesOn.Qy * ((X0 - X1) * length - posOnElem)
                  };
                  diagram2.Values.Add(first);
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram2.Values.Add(zero);
                  diagram2.Values.Add(last);

                }

                if (forcesOn.Position != 0)
                {

                  Diagram3DDataVM.ValueOnXPosition first = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X0 * length,
                    Value = forcesOn.Mz + forcesOn.Qy * posOnElem
                  };
                  Diagram3DDataVM.ValueOnXPosition zero = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = Xzero * lengthZer + X0 * length,
                    Value = forcesOn.Mz - forcesOn.Qy * (Xzero * lengthZer - Ni)
                  };
                  Diagram3DDataVM.ValueOnXPosition last = new Diagram3DDataVM.ValueOnXPosition()
                  {
                    XPos = X1 * length,
                    Value = forcesOn.Mz - forcesOn.Qy * ((X1 - X0) * length - posOnElem)
                  };
                  diagram2.Values.Add(first);
                  if (Xzero > 1e-6 && Xzero < 0.99999)
                    diagram2.Values.Add(zero);
                  diagram2.Values.Add(last);
                }


                diagrams.Add(diagram2);

                #endregion

                // minmaxMoment starts at 1, so the shared scale never exceeds 0.2 and is never a
                // division by zero.
                minmaxMoment = Math.Max(Math.Abs(diagram.GetMaxValue()), minmaxMoment);
                minmaxMoment = Math.Max(Math.Abs(diagram.GetMinValue()), minmaxMoment);
                minmaxMoment = Math.Max(Math.Abs(diagram2.GetMaxValue()), minmaxMoment);
                minmaxMoment = Math.Max(Math.Abs(diagram2.GetMinValue()), minmaxMoment);
              }
            }

          }
        }
        // Because all diagrams share one scale, the largest absolute extreme among them is drawn
        // 0.2 units high. For example, a peak of 16 gives a scale of 0.0125.
        foreach (Diagram3DDataVM d in diagrams)
        {
          // scale by max value
          d.Scale = 0.2 / minmaxMoment;
          target.AddDataElement(d);
          cache.Add(d);
        }
      }      
    }
  }
}
