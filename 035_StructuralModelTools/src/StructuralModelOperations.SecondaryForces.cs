/*
 * Computes the secondary internal forces along a 1D member as the total forces minus the primary
 * forces, matched by position along the member. The current SecondaryForces merges the relative
 * total positions and primary positions into one ordered list of MergedPos entries. Each entry
 * keeps its index into either source list, and doubled positions, which mark a jump in the force
 * diagram, are paired up. It then fills any missing side by linear interpolation and subtracts.
 * The obsolete overload first clamps and trims the total lists through PreparePositions, then
 * subtracts a primary value looked up at each total point.
 */
using GALVENO.Analysis;
using CI.Common;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace StructuralModelTools
{
  public static partial class StructuralModelOperations
  {
    /// <summary>
    /// Returns one force per remaining total point. The result is empty when the member has no
    /// primary forces. A subtraction is made only while the segment index from PointOnMember stays
    /// the same as on the previous step; otherwise the previous result is repeated.
    /// </summary>
    [Obsolete]
    public static IList<IInternalForce> SecondaryForces(IMember1D member, IDictionary<IMember1D, IList<IInternalForce>> primaryForces, IDictionary<IMember1D, IList<double>> primaryPositionss, IList<IInternalForce> totals, IList<double> totalPositions)
    {
      var secondoptDataForces = new List<IInternalForce>();
      IList<IInternalForce> primaryData = null;
      // Changes the caller's lists in place: it clamps positions and removes entries. This runs
      // before the member lookup, so it happens even when the method returns an empty list.
      PreparePositions(totals, totalPositions);
      if (!primaryForces.TryGetValue(member, out primaryData))
        return secondoptDataForces;
      var primaryPositions = primaryPositionss[member];
      InternalForce calculated = null;
      int prePointIndex = 0;
      int prePointIndexPrim = 0;
      double prePoint = 0;
      for (int idx = 0; idx < totals.Count - 1; idx++)
      {
        var before = GetIsBefore(idx, totalPositions);
        var curData = totals[idx] as InternalForce;
        var curPoint = totalPositions[idx];
        var interval = ZObjectsOperations.PointOnMember(member.Segment3D, curPoint, out prePoint, out prePointIndex);
        if (prePointIndex == prePointIndexPrim)
        {
          var primValue = GetValueAt(primaryData, primaryPositions, curPoint, before);
          calculated = InternalForceOperations.Substract(curData, primValue) as InternalForce;
        }
        secondoptDataForces.Add(calculated);
        // The loop stops one short of the end, so the last value is added twice to keep one output
        // per total. For example, 4 totals give 3 iterations and 4 entries.
        if (idx == totals.Count - 2)
          secondoptDataForces.Add(calculated);
        prePointIndexPrim = prePointIndex;
      }
      return secondoptDataForces;
    }

    /// <summary>
    /// Returns true whenever the member has primary forces, even if no output is produced. The
    /// output positions are relative values taken from the merged entries.
    /// </summary>
    public static bool SecondaryForces(IMember1D member, IDictionary<IMember1D, IList<IInternalForce>> allPrimaryForces, IDictionary<IMember1D, IList<double>> allPrimaryPositions, IList<IInternalForce> totalForces, IList<double> totalPositions, out IList<IInternalForce> secondaryForces, out IList<double> secondaryPositions)
    {
      IList<IInternalForce> primaryData;
      secondaryForces = new List<IInternalForce>();
      secondaryPositions = new List<double>();
      bool ret = false;
      if (allPrimaryForces.TryGetValue(member, out primaryData))
      {
        ret = true;
        var primaryPositions = allPrimaryPositions[member];
        var length = ZObjectsOperations.Length(member.Segment3D);
        var positions = new List<MergedPos>();
        for (int i = 0; i < totalPositions.Count; i++)
        {
          // Every total point starts as an entry with no primary partner and Before set to true.
          positions.Add(new MergedPos() { Point = totalPositions[i], IndexTotal = i, IndexPrimary = -1, Before = true });
        }
        var preIndex = -1;
        for (int i = 0; i < primaryPositions.Count; i++)
        {
          // Positions are relative, so comparisons are made on values scaled by the member length.
          var point = primaryPositions[i] * length;
          var copyBefore = false;
          double copyPoint = double.NaN;
          if (i < primaryPositions.Count - 1)
          {
            copyPoint = primaryPositions[i + 1] * length;
            // Two equal consecutive primary positions form a jump. Both are consumed together by
            // advancing i inside the scan.
            if (ZValues.AreEqual(point, copyPoint))
            {
              copyBefore = true;
            }
          }
          // Scanning resumes after the last matched or inserted entry, so earlier entries are not
          // revisited. A primary point past every entry gets no entry at all.
          for (int j = preIndex + 1; j < positions.Count; j++)
          {
            var totPoint = positions[j].Point * length;
            var copyTot = false;
            double copyTotPoint = double.NaN;
            if (j < positions.Count - 1)
            {
              copyTotPoint = positions[j + 1].Point * length;
              if (ZValues.AreEqual(totPoint, copyTotPoint))
              {
                copyTot = true;
              }
            }

            if (ZValues.AreEqual(totPoint, point))
            {
              // A primary jump is paired with a total jump one to one. If the totals have only a
              // single point there, that entry is duplicated and the copy, with Before false,
              // takes the value after the jump.
              if (copyBefore)
              {
                if (copyTot)
                {
                  positions[j].IndexPrimary = i;
                  positions[j + 1].IndexPrimary = i + 1;
                  j++;
                  i++;
                }
                else
                {
                  positions[j].IndexPrimary = i;
                  var mp = new MergedPos();
                  mp.Point = positions[j].Point;
                  mp.IndexTotal = positions[j].IndexTotal;
                  mp.IndexPrimary = i + 1;
                  mp.Before = false;
                  positions.Insert(j + 1, mp);
                  i++;
                  j++;
                }
              }
              else
              {
                // A total jump at a plain primary point links both total entries to the same
                // primary value.
                if (copyTot)
                {
                  positions[j].IndexPrimary = i;
                  positions[j + 1].IndexPrimary = i;
                  j++;
                }
                else
                {
                  positions[j].IndexPrimary = i;
                }
              }
              preIndex = j;
              break;
            }
            else if (ZValues.Compare(totPoint, point))
            {
              // This total entry lies before the primary point, so scanning moves past it.
              preIndex = j;
            }
            else
            {
              // There is no total at this primary point, so a primary-only entry is inserted ahead
              // of entry j, and a second one follows when the primary has a jump there.
              var mp = new MergedPos();
              mp.Point = primaryPositions[i];
              mp.IndexTotal = -1;
              mp.IndexPrimary = i;
              mp.Before = false;
              positions.Insert(j, mp);
              if (copyBefore)
              {
                var mp2 = new MergedPos();
                mp2.Point = primaryPositions[i + 1];
                mp2.IndexTotal = -1;
                mp2.IndexPrimary = i + 1;
                mp2.Before = false;
                positions.Insert(j + 1, mp2);
                i++;
                j++;
              }
              preIndex = j;
              break;
            }
          }
        }
        for (int idx = 0; idx < positions.Count; idx++)
        {
          var pos = positions[idx];
          // Only entries whose MustComputed holds produce an output force and position.
          if (pos.MustComputed)
          {
            InternalForce innerForce = null;
            InternalForce outerForce = null;
            if (pos.IndexPrimary > -1)
            {
              innerForce = primaryData[pos.IndexPrimary] as InternalForce;
            }
            else
            {
              // Finds the primary interval around the point and interpolates. For example, pnow 2,
              // pnext 4 and a point at 3 give val 0.5, so the result is before plus half of (after
              // minus before).
              for (int i = 0; i < primaryPositions.Count; i++)
              {
                var pnow = primaryPositions[i] * length;
                if (i < primaryPositions.Count - 1)
                {
                  var pnext = primaryPositions[i + 1] * length;
                  if (ZValues.Compare(pnow, pos.Point * length) && ZValues.IsGreaterOrEqual(pnext, pos.Point * length))
                  {
                    double val = (pos.Point * length - pnow) / (pnext - pnow);
                    var before = primaryData[i] as InternalForce;
                    var after = primaryData[i + 1] as InternalForce;
                    innerForce = InternalForceOperations.Add(before, ((after - before) * val) as InternalForce) as InternalForce;
                    break;
                  }
                }
                else
                {
                  // When no interval matched before the last primary point, its value is used.
                  innerForce = primaryData[i] as InternalForce;
                  break;
                }
              }
            }
            if (pos.IndexTotal > -1)
            {
              outerForce = totalForces[pos.IndexTotal] as InternalForce;
            }
            else
            {
              for (int i = 0; i < totalPositions.Count; i++)
              {
                var pnow = totalPositions[i] * length;
                if (i < totalPositions.Count - 1)
                {
                  var pnext = totalPositions[i + 1] * length;
                  if (ZValues.Compare(pnow, pos.Point * length) && ZValues.IsGreaterOrEqual(pnext, pos.Point * length))
                  {
                    double val = (pos.Point * length - pnow) / (pnext - pnow);
                    var before = totalForces[i] as InternalForce;
                    var after = totalForces[i + 1] as InternalForce;
                    outerForce = InternalForceOperations.Add(before, ((after - before) * val) as InternalForce) as InternalForce;
                    break;
                  }
                }
                else
                {
                  outerForce = totalForces[i] as InternalForce;
                  break;
                }
              }
            }
            // The secondary force is the total (outer) force minus the primary (inner) force at
            // the same position.
            var secForce = InternalForceOperations.Substract(outerForce, innerForce);
            secondaryForces.Add(secForce);
            secondaryPositions.Add(pos.Point);
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Sets nn to act unless act differs from both pre and aft by more than a tenth of each. For
    /// example, pre 10, act 50 and aft 12 give nn 12 and true.
    /// </summary>
    private static bool SmothValue(double pre, double act, double aft, out double nn)
    {
      nn = act;
      var prPoint = pre * 0.1;
      var afPoint = aft * 0.1;
      if (!ZValues.AreEqual(act, pre, prPoint))
      {
        if (!ZValues.AreEqual(act, aft, afPoint))
        {
          nn = aft;
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// True when the next position equals the current one, which is a doubled point at a jump. The
    /// last index always gives false.
    /// </summary>
    private static bool GetIsBefore(int pos, IList<double> totals)
    {
      if (pos < totals.Count - 1)
      {
        var next = totals[pos + 1];
        var cur = totals[pos];
        if (cur <= next)
        {
          if (ZValues.AreEqual(cur, next))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Clamps positions to the range 0 to 1. It then drops the first entry when the first two lie
    /// within 0.0005, and drops trailing entries above 0.999 that match their predecessor. For
    /// example, 0, 0.0003, 0.5, 1, 1 becomes 0.0003, 0.5, 1.
    /// </summary>
    private static void PreparePositions(IList<IInternalForce> totals, IList<double> totalPositions)
    {
      for (int i = 0; i < totals.Count; i++)
      {
        if (totalPositions[i] > 1)
          totalPositions[i] = 1.0;
        else if (totalPositions[i] < 0)
          totalPositions[i] = 0.0;
      }
      double limit = 0.0005;
      if (totals.Count > 1)
      {
        var p1 = totalPositions[0];
        var p2 = totalPositions[1];
        if (ZValues.AreEqual(p1, p2, limit))
        {
          totalPositions.RemoveAt(0);
          totals.RemoveAt(0);
        }
      }
      // Walking backward keeps the indices still to be visited valid after a RemoveAt.
      for (int i = totals.Count - 1; i > 0; i--)
      {
        var p1 = totalPositions[i];
        var p2 = totalPositions[i - 1];
        if (p1 > 0.999)
        {
          if (ZValues.AreEqual(p1, p2, limit))
          {
            totalPositions.RemoveAt(i);
            totals.RemoveAt(i);
          }
        }
      }
    }

    /// <summary>
    /// Returns the last index of the run of positions within 0.001 of the one at pos. For example,
    /// 0.2, 0.2005, 0.5 with pos 0 gives 1.
    /// </summary>
    private static int GetIndexPositions(IList<double> totalPositions, int pos)
    {
      double limit = 0.001;
      var cur = totalPositions[pos];
      for (int i = pos + 1; i < totalPositions.Count; i++)
      {
        if (ZValues.AreEqual(cur, totalPositions[i], limit))
          pos = i;
        else
          return pos;
      }
      return pos;
    }

    /// <summary>
    /// Finds the first primary index within limit of the total position. At a doubled primary point
    /// it returns the second index unless before is set. The index is 0 when the method returns
    /// false.
    /// </summary>
    private static bool GetIndexAtPosition(IList<double> primaryPositions, double totalPosition, double limit, bool before, out int index)
    {
      index = 0;
      for (int i = 0; i < primaryPositions.Count; i++)
      {
        if (ZValues.AreEqual(primaryPositions[i], totalPosition, limit))
        {
          if (i < primaryPositions.Count - 1)
          {
            if (ZValues.AreEqual(primaryPositions[i + 1], totalPosition, limit) && !before)
            {
              index = i + 1;
              return true;
            }
          }
          index = i;
          return true;
        }
      }
      return false;
    }
  }
}
