/*
 * Collects the LTB restraint positions of one buckling segment that runs over a chain of members,
 * and returns them sorted and measured from the segment start. CreateLTBFields walks the members
 * in order, fetches each member's restraint points and lines from the storage, and passes along a
 * running offset that turns member positions into segment positions. ProcessLTBPoints and
 * ProcessLTBLines keep only the restraints that fall inside the segment, treating the first, last,
 * single and inner members differently. AddPointIntoField and AddLineIntoField then place each
 * kept restraint in the upper-side list, the bottom-side list or both, according to its
 * orientation.
 */
using SyneLin.OpenModel.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Steel.ServiceOne.Calculations.Common
{
  /// <summary>
  /// Holds no state: every member is static, and the working lists are created anew on each
  /// CreateLTBFields call.
  /// </summary>
  public class LTBFieldsFactory
  {
    /// <summary>
    /// Selects which endpoints of a restraint line become restraint points; None records only the
    /// line interval.
    /// </summary>
    private enum AddPoint { Left, Right, Both, None }

    /// <summary>
    /// BeamsInkk must be non-empty, because Last() throws on an empty sequence. StartPosForkk is a
    /// position along the first member and EndPosForkk a position along the last one.
    /// </summary>
    public static void CreateLTBFields(BucklingKK bucklingLTB, CI.DataModel.IContainerStorage storage, out IList<double> ltbUpperSide, out IList<double> ltbBottomSide, out IList<Tuple<double, double>> ltbLinesUpperSide, out IList<Tuple<double, double>> ltbLinesBottomSide)
    {
      List<double> ltbUp = new List<double>();
      List<double> ltbDown = new List<double>();

      List<Tuple<double, double>> ltbLinesUp = new List<Tuple<double, double>>();
      List<Tuple<double, double>> ltbLinesDown = new List<Tuple<double, double>>();

      // Subtracting the start position makes a restraint at StartPosForkk on the first member map
      // to 0 in the output.
      double offset = -bucklingLTB.StartPosForkk;
      // The segment start is always a point on both sides, whatever restraints exist.
      ltbUp.Add(0);
      ltbDown.Add(0);
      foreach (var item in bucklingLTB.BeamsInkk)
      {
        IList<StructModel.Structure.ILTBRestraintPoint> pointsLTB = new List<StructModel.Structure.ILTBRestraintPoint>();
        IList<StructModel.Structure.ILTBRestraintLine> linesLTB = new List<StructModel.Structure.ILTBRestraintLine>();

        // Fills pointsLTB and linesLTB for this member only; both lists are new on each pass, so
        // restraints from one member never leak into the next.
        StructuralModelTools.StructuralModelQueryTools.GetLTBRestrainsForMember1D(item.Member1D, storage, ref pointsLTB, ref linesLTB);
        ProcessLTBPoints(item.Member1D, offset, bucklingLTB, pointsLTB, ref ltbUp, ref ltbDown);
        ProcessLTBLines(item.Member1D, offset, bucklingLTB, linesLTB, ref ltbUp, ref ltbDown, ref ltbLinesUp, ref ltbLinesDown);

        // The offset advances only after both process calls, so each member's restraints are
        // shifted by the lengths of the members before it.
        offset += CI.Geometry3D.GeomOperation.GetLength(item.Member1D.Geometry);
      }
      // Steps back to the last member's start to place EndPosForkk. Example: lengths 4 and 6 with
      // StartPosForkk 1 and EndPosForkk 5 give offset -1, then 3, then 9; subtracting 6 leaves 3,
      // so the end is at 8.
      offset -= CI.Geometry3D.GeomOperation.GetLength(bucklingLTB.BeamsInkk.Last().Member1D.Geometry);
      ltbUp.Add(offset + bucklingLTB.EndPosForkk);
      ltbDown.Add(offset + bucklingLTB.EndPosForkk);
      // The lists are sorted but duplicates are kept, for example a line endpoint that sits
      // exactly on another restraint point.
      ltbUpperSide = ltbUp.OrderBy(pos => pos).ToList();
      ltbBottomSide = ltbDown.OrderBy(pos => pos).ToList();

      // Line intervals are sorted by their start only; overlapping intervals are not merged.
      ltbLinesUpperSide = ltbLinesUp.OrderBy(pos => pos.Item1).ToList();
      ltbLinesBottomSide = ltbLinesDown.OrderBy(pos => pos.Item1).ToList();
    }

    /// <summary>
    /// Which lines are kept, and which endpoints count as points, depends on whether the member
    /// holds the segment start, the segment end, both or neither.
    /// </summary>
    private static void ProcessLTBLines(StructModel.Structure.IMember1D member, double offset,
      BucklingKK bucklingLTB, IList<StructModel.Structure.ILTBRestraintLine> linesLTB, ref List<double> ltbup, ref List<double> ltbdown,
      ref List<Tuple<double, double>> ltbLinesUp, ref List<Tuple<double, double>> ltbLinesDown)
    {
      // The segment starts and ends on this one member, so each line is tested against both bounds
      // with strict inequalities.
      if (member.Id == bucklingLTB.StartBeamForkk.Id && member.Id == bucklingLTB.EndBeamForkk.Id)
      {
        foreach (var ltb in linesLTB)
        {
          double posBegin = ltb.BeginPoint.AbsolutePositionFromStart;
          double posEnd = ltb.EndPoint.AbsolutePositionFromStart;
          if (posBegin > bucklingLTB.StartPosForkk && posBegin < bucklingLTB.EndPosForkk ||
            posEnd > bucklingLTB.StartPosForkk && posEnd < bucklingLTB.EndPosForkk)
          {
            // An endpoint counts as a point only if it lies strictly inside the segment. The
            // recorded interval is still the full line, not clipped to the segment.
            if (posBegin > bucklingLTB.StartPosForkk && posBegin < bucklingLTB.EndPosForkk && posEnd > bucklingLTB.StartPosForkk && posEnd < bucklingLTB.EndPosForkk)
              AddLineIntoField(ltb, AddPoint.Both, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
            else if (posBegin > bucklingLTB.StartPosForkk && posBegin < bucklingLTB.EndPosForkk)
              AddLineIntoField(ltb, AddPoint.Left, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
            else if (posEnd > bucklingLTB.StartPosForkk && posEnd < bucklingLTB.EndPosForkk)
              AddLineIntoField(ltb, AddPoint.Right, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
          }
          else
          {
            // A line with neither endpoint inside is kept only if it covers the whole segment; it
            // then adds an interval but no points. Lines wholly outside are dropped.
            if (posBegin <= bucklingLTB.StartPosForkk && posEnd >= bucklingLTB.EndPosForkk)
              AddLineIntoField(ltb, AddPoint.None, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
          }
        }
      }
      else if (member.Id == bucklingLTB.StartBeamForkk.Id)
      {
        foreach (var ltb in linesLTB)
        {
          // On the first member only the lower bound applies. A line that starts before
          // StartPosForkk but ends after it contributes just its end point, and a line ending at
          // or before the start is dropped.
          if (ltb.BeginPoint.AbsolutePositionFromStart > bucklingLTB.StartPosForkk)
            AddLineIntoField(ltb, AddPoint.Both, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
          else if (ltb.EndPoint.AbsolutePositionFromStart > bucklingLTB.StartPosForkk)
            AddLineIntoField(ltb, AddPoint.Right, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
        }
      }
      else if (member.Id == bucklingLTB.EndBeamForkk.Id)
      {
        foreach (var ltb in linesLTB)
        {
          // On the last member only the upper bound applies, mirroring the first-member case: a
          // line crossing EndPosForkk contributes just its begin point.
          if (ltb.EndPoint.AbsolutePositionFromStart < bucklingLTB.EndPosForkk)
            AddLineIntoField(ltb, AddPoint.Both, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
          else if (ltb.BeginPoint.AbsolutePositionFromStart < bucklingLTB.EndPosForkk)
            AddLineIntoField(ltb, AddPoint.Left, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
        }
      }
      else
      {
        // Inner members lie wholly inside the segment, so every line and both its endpoints are
        // kept.
        foreach (var ltb in linesLTB)
        {
          AddLineIntoField(ltb, AddPoint.Both, offset, ref ltbup, ref ltbdown, ref ltbLinesUp, ref ltbLinesDown);
        }
      }
    }

    /// <summary>
    /// Uses the same four member cases as ProcessLTBLines. It also expands repeated continuous
    /// restraints into one position per repetition.
    /// </summary>
    private static void ProcessLTBPoints(StructModel.Structure.IMember1D member, double offset,
      BucklingKK bucklingLTB, IList<StructModel.Structure.ILTBRestraintPoint> pointsLTB, ref List<double> ltbUpper, ref List<double> ltbBottom)
    {
      if (member.Id == bucklingLTB.StartBeamForkk.Id && member.Id == bucklingLTB.EndBeamForkk.Id)
      {
        foreach (var pt in pointsLTB)
        {
          // The Distance threshold keeps the loop below from stepping by zero or a near-zero
          // amount. Continuous restraints with RepeatN of 1 or less go through the single-point
          // branch.
          if (pt.RestraintType == StructModel.Structure.LTBRestraintType.Continous && pt.RepeatN > 1 && pt.Distance > 1e-05)
          {
            double l = CI.Geometry3D.GeomOperation.GetLength(pt.Point.PolyLine);
            double start = pt.Point.AbsolutePositionFromStart;
            double end = l;
            // A distributed restraint repeats up to the polyline length. Otherwise it stops after
            // RepeatN-1 steps, capped at that length. Example: start 0.5, Distance 1 and RepeatN 3
            // give an end of 2.5, so the positions are 0.5, 1.5 and 2.5.
            if (pt.IsDistributed)
              end = l;
            else
            {
              end = start + pt.Distance * (pt.RepeatN - 1);
              end = Math.Min(end, l);
            }
            double d = pt.Distance;
            // The 1e-10 tolerance keeps the last repetition even when repeated floating-point
            // addition lands just past end.
            for (double i = start; GALVENO.Extension.IsLesserOrEqual(i, end, 1e-10); i += d)
            {
              // AddPointIntoField adds the restraint's base position, so passing offset + (i -
              // start) places this repetition at i + offset.
              if (i > bucklingLTB.StartPosForkk && i < bucklingLTB.EndPosForkk)
                AddPointIntoField(pt, offset + (i - start), ref ltbUpper, ref ltbBottom);              
            }            
          }
          else
          {
            // A single point is kept only strictly inside the segment, so points exactly at the
            // segment ends are not added twice next to the 0 and end entries.
            double posFormStart = pt.Point.AbsolutePositionFromStart;
            if (posFormStart > bucklingLTB.StartPosForkk && posFormStart < bucklingLTB.EndPosForkk)
              AddPointIntoField(pt, offset, ref ltbUpper, ref ltbBottom);
          }
        }
      }
      else if (member.Id == bucklingLTB.StartBeamForkk.Id)
      {
        foreach (var pt in pointsLTB)
        {
          if (pt.RestraintType == StructModel.Structure.LTBRestraintType.Continous && pt.RepeatN > 1 && pt.Distance > 1e-05)
          {
            double l = CI.Geometry3D.GeomOperation.GetLength(pt.Point.PolyLine);
            double start = pt.Point.AbsolutePositionFromStart;
            double end = l;
            if (pt.IsDistributed)
              end = l;
            else
            {
              end = start + pt.Distance * (pt.RepeatN - 1);
              end = Math.Min(end, l);
            }
            double d = pt.Distance;
            for (double i = start; GALVENO.Extension.IsLesserOrEqual(i, end, 1e-10); i += d)
            {
              // Repetitions at or before StartPosForkk are skipped, but the loop still steps
              // through them.
              if (i > bucklingLTB.StartPosForkk)
                AddPointIntoField(pt, offset + (i - start), ref ltbUpper, ref ltbBottom);
            }
          }
          else if (pt.Point.AbsolutePositionFromStart > bucklingLTB.StartPosForkk)
            AddPointIntoField(pt, offset, ref ltbUpper, ref ltbBottom);          
        }
      }
      else if (member.Id == bucklingLTB.EndBeamForkk.Id)
      {
        foreach (var pt in pointsLTB)
        {
          if (pt.RestraintType == StructModel.Structure.LTBRestraintType.Continous && pt.RepeatN > 1 && pt.Distance > 1e-05)
          {
            double l = CI.Geometry3D.GeomOperation.GetLength(pt.Point.PolyLine);
            double start = pt.Point.AbsolutePositionFromStart;
            double end = l;
            if (pt.IsDistributed)
              end = l;
            else
            {
              end = start + pt.Distance * (pt.RepeatN - 1);
              end = Math.Min(end, l);
            }
            double d = pt.Distance;
            for (double i = start; GALVENO.Extension.IsLesserOrEqual(i, end, 1e-10); i += d)
            {
              // Repetitions at or past EndPosForkk are skipped; the loop runs to end regardless.
              if (i < bucklingLTB.EndPosForkk)
                AddPointIntoField(pt, offset + (i - start), ref ltbUpper, ref ltbBottom);
            }
          }
          else if (pt.Point.AbsolutePositionFromStart < bucklingLTB.EndPosForkk)
            AddPointIntoField(pt, offset, ref ltbUpper, ref ltbBottom);          
        }
      }
      else
      {
        foreach (var pt in pointsLTB)
        {
          if (pt.RestraintType == StructModel.Structure.LTBRestraintType.Continous && pt.RepeatN > 1 && pt.Distance > 1e-05)
          {
            double l = CI.Geometry3D.GeomOperation.GetLength(pt.Point.PolyLine);
            double start = pt.Point.AbsolutePositionFromStart;
            double end = l;
            if (pt.IsDistributed)
              end = l;
            else
            {
              end = start + pt.Distance * (pt.RepeatN - 1);
              end = Math.Min(end, l);
            }
            double d = pt.Distance;
            for (double i = start; GALVENO.Extension.IsLesserOrEqual(i, end, 1e-10); i += d)
            {
              // No bound check is made on inner members, so every repetition up to end is kept.
              AddPointIntoField(pt, offset + (i - start), ref ltbUpper, ref ltbBottom);
            }
          }
          else
            AddPointIntoField(pt, offset, ref ltbUpper, ref ltbBottom);
        }
      }
    }

    /// <summary>
    /// A point with orientation Both goes into both lists; any orientation other than Upper, Bottom
    /// or Both adds nothing.
    /// </summary>
    private static void AddPointIntoField(StructModel.Structure.ILTBRestraintPoint pt, double offset, ref List<double> ltbUpper, ref List<double> ltbBottom)    
    {
      if (pt.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Upper || pt.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Both)
        ltbUpper.Add(pt.Point.AbsolutePositionFromStart + offset);
      if (pt.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Bottom || pt.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Both)
        ltbBottom.Add(pt.Point.AbsolutePositionFromStart + offset);      
    }

    /// <summary>
    /// The position lists are filled according to whatPoint. The interval lists get the whole line
    /// whenever its orientation matches the side.
    /// </summary>
    private static void AddLineIntoField(StructModel.Structure.ILTBRestraintLine line, AddPoint whatPoint, double offset, ref List<double> ltbUpper, ref List<double> ltbBottomb, ref List<Tuple<double, double>> ltbLinesUp, ref List<Tuple<double, double>> ltbLinesDown)
    {
      if (line.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Upper || line.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Both)
      {
        // AddPoint.None matches no case, so that side gets no point, only the interval added
        // below.
        switch (whatPoint)
        {
          case AddPoint.Left:
            ltbUpper.Add(line.BeginPoint.AbsolutePositionFromStart + offset);
            break;
          case AddPoint.Right:
            ltbUpper.Add(line.EndPoint.AbsolutePositionFromStart + offset);
            break;
          case AddPoint.Both:
            ltbUpper.Add(line.BeginPoint.AbsolutePositionFromStart + offset);
            ltbUpper.Add(line.EndPoint.AbsolutePositionFromStart + offset);
            break;
        }
        // The interval uses the unclipped endpoints, so it can reach below 0 or past the segment
        // end.
        ltbLinesUp.Add(new Tuple<double, double>(line.BeginPoint.AbsolutePositionFromStart + offset, line.EndPoint.AbsolutePositionFromStart + offset));
      }
      // This is a separate if, not an else, so a line with orientation Both is recorded on both
      // sides.
      if (line.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Bottom || line.RestraintOrientation == StructModel.Structure.LTBRestraintOrientation.Both)
      {
        switch (whatPoint)
        {
          case AddPoint.Left:
            ltbBottomb.Add(line.BeginPoint.AbsolutePositionFromStart + offset);
            break;
          case AddPoint.Right:
            ltbBottomb.Add(line.EndPoint.AbsolutePositionFromStart + offset);
            break;
          case AddPoint.Both:
            ltbBottomb.Add(line.BeginPoint.AbsolutePositionFromStart + offset);
            ltbBottomb.Add(line.EndPoint.AbsolutePositionFromStart + offset);
            break;
        }
        ltbLinesDown.Add(new Tuple<double, double>(line.BeginPoint.AbsolutePositionFromStart + offset, line.EndPoint.AbsolutePositionFromStart + offset));
      }
    }
  }
}
