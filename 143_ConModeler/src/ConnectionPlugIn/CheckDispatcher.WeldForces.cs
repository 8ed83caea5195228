/*
 * Turns the nodal weld forces of an analysis model into weld stresses or Eurocode resistance
 * checks, and records the governing load case in a WeldCheckResData. Three evaluation paths (worst
 * segment, summed force, and a linear distribution fitted over the weld) each walk consecutive
 * force nodes and transform forces into plate or weld-plane coordinate systems. Each path then
 * branches on DesignCode: the Eurocode branch passes forces to WeldResistanceForces, and the other
 * branch forms sigma-perpendicular, tau-x, tau-y and an equivalent stress. The non-Eurocode
 * branches compare against MaxEquivalentStress, which is already stored in weldCheckData, so
 * repeated calls over load cases keep the worst one. Whenever a load case governs, SetWeldForces
 * rebuilds ForcesAllItems from node intensities and segment stresses in the order of Items, and
 * CheckOrder can first rearrange Items into a chain of shared end nodes.
 */
namespace ConModeler.ConnectionPlugIn
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using AnalysisModel;
  using SyneLin.Connections;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.ConnectionCalculator;
  using SyneLin.WsLibCssService;
  using CI.Geometry3D;

  public partial class CheckDispatcher
  {
    /// <summary>
    /// Chooses the leg size handed to the Eurocode resistance check. Two-sided welds take the
    /// larger of LegSize(weld, true) and LegSize(weld, false). Other welds call LegSize once,
    /// passing true only when the type equals DoubleFillet exactly, so any other flag combination
    /// gets the false variant.
    /// </summary>
    private double GetWeldLegSizeElastic(IWeld weldData)
    {
      double weldLegSize = 0;
      if (weldData.WeldType.HasFlag(WeldTypeCode.TwoSided))
      {
        double legSize1 = LegSize(weldData, true);
        double legSize2 = LegSize(weldData, false);
        weldLegSize = Math.Max(legSize1, legSize2);
      }
      else
      {
        bool legSizeD1 = weldData.WeldType == WeldTypeCode.DoubleFillet;
        weldLegSize = LegSize(weldData, legSizeD1);
      }

      return weldLegSize;
    }

    /// <summary>
    /// Reorders weldCheckData.Items in place so that each item's last force node is the next item's
    /// first force node. Each item is reduced to [first key, last key] in the order its force map
    /// enumerates. The method walks backward from Items[0] to the head of the chain, then forward
    /// collecting items. Example: A=[5,9], B=[1,5], C=[9,12] with Items [A,B,C]; the backward walk
    /// goes A to B, the forward walk goes B, A, C, and Items becomes [B,A,C].
    /// </summary>
    private void CheckOrder(WeldCheckResData weldCheckData, IDictionary<int, IDictionary<int, float[]>> weldForces)
    {
      IList<int> newItemOrder = new List<int>();
      IDictionary<int, int[]> itemsNodes = new Dictionary<int, int[]>();
      foreach (int idw in weldCheckData.Items)
      {
        if (weldForces.TryGetValue(idw, out IDictionary<int, float[]> oneWeldForces))
        {
          IList<int> addresses = oneWeldForces.Keys.ToList();
          // Items with fewer than two force nodes get no interval, so they cannot join the chain,
          // and the final check then leaves Items unchanged.
          if (addresses.Count > 1)
          {
            int[] bg = new int[2];
            bg[0] = addresses[0];
            bg[1] = addresses[addresses.Count - 1];
            itemsNodes.Add(idw, bg);
          }
        }
      }

      // A single item is already in order.
      if (weldCheckData.Items.Count > 1)
      {
        int startItem = weldCheckData.Items[0];
        int num = 0;
        bool foundBefore = true;
        while (foundBefore)
        {
          foundBefore = this.GetItemBefore(itemsNodes, ref startItem);
          num += 1;
          // The counter caps the backward walk at Items.Count steps, so a closed ring of items
          // cannot loop forever; the head is then wherever the walk stopped.
          if (num >= weldCheckData.Items.Count)
          {
            foundBefore = false;
          }
        }

        num = 0;
        newItemOrder.Add(startItem);
        bool foundAfter = true;
        while (foundAfter)
        {
          foundAfter = this.GetItemAfter(itemsNodes, ref startItem);
          num += 1;
          if (foundAfter)
          {
            newItemOrder.Add(startItem);
            // The cap is tested only after a successful step. On a closed ring the walk adds a
            // repeated item before it stops, and the test below rejects that list.
            if (num >= weldCheckData.Items.Count)
            {
              foundAfter = false;
            }
          }
        }

        // The count test catches chains that miss items, and the distinct test catches a list of
        // the right length that repeats an item; only a full chain with no repeats replaces Items.
        if (newItemOrder.Count == weldCheckData.Items.Count && newItemOrder.Distinct().Count() == weldCheckData.Items.Count)
        {
          for (int i = 0; i < newItemOrder.Count; i++)
          {
            weldCheckData.Items[i] = newItemOrder[i];
          }
        }
      }
    }

    /// <summary>
    /// Moves startItem to the first other item, in dictionary enumeration order, whose first node
    /// equals startItem's last node, and returns true. It returns false and leaves startItem
    /// unchanged when startItem has no interval or nothing follows it. When several items could
    /// follow, enumeration order alone decides.
    /// </summary>
    private bool GetItemAfter(IDictionary<int, int[]> itemsNodes, ref int startItem)
    {
      int[] interval1 = new int[2];
      if (itemsNodes.TryGetValue(startItem, out interval1))
      {
        foreach (KeyValuePair<int, int[]> item in itemsNodes)
        {
          if (item.Key != startItem)
          {
            int[] interval2 = item.Value;
            if (interval1[1] == interval2[0])
            {
              startItem = item.Key;
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Mirror of GetItemAfter: finds an item whose last node equals startItem's first node, so
    /// CheckOrder can step toward the head of the chain.
    /// </summary>
    private bool GetItemBefore(IDictionary<int, int[]> itemsNodes, ref int startItem)
    {
      int[] interval1 = new int[2];
      if (itemsNodes.TryGetValue(startItem, out interval1))
      {
        foreach (KeyValuePair<int, int[]> item in itemsNodes)
        {
          if (item.Key != startItem)
          {
            int[] interval2 = item.Value;
            if (interval1[0] == interval2[1])
            {
              startItem = item.Key;
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <param name="weldForces">Weld address - (node address - forces)</param>
    /// <param name="oneWeldForces">weld node address - weld forces</param>
    private void ForceMaximumAction(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces, IDictionary<int, float[]> oneWeldForces, IDictionary<int, double> weldForceDivider, IMatrix44 weldPlateLCS, IMatrix44 weldPlaneLCS, IMatrix44 weldPlaneLCS90, ICalculator connectionCalculator, IWeld weldData, bool isuncoiled, string loadCaseName, int loadCaseId, WeldCheckResData weldCheckData)
    {
      // suma
      WeldSumaForce weldSumaForce = new WeldSumaForce();
      double weldLengthWhole = 0;
      IList<int> nodeAddressAll;
      nodeAddressAll = oneWeldForces.Keys.ToList();
      // Each pair of consecutive force nodes forms one segment, so n nodes give n−1 segments and a
      // weld with fewer than two nodes records nothing. The result is the single worst segment,
      // not a total.
      for (int i = 0; i < nodeAddressAll.Count - 1; i++)
      {
        // init
        int nodeAddressFirst = nodeAddressAll[i];
        int nodeAddressSecond = nodeAddressAll[i + 1];
        IPoint3D node1 = analysisModel.MapedNodes[nodeAddressFirst];
        IPoint3D node2 = analysisModel.MapedNodes[nodeAddressSecond];
        float[] forces1 = oneWeldForces[nodeAddressFirst];
        float[] forces2 = oneWeldForces[nodeAddressSecond];
        double div1 = 1.0;
        double div2 = 1.0;
        weldForceDivider.TryGetValue(nodeAddressFirst, out div1);
        weldForceDivider.TryGetValue(nodeAddressSecond, out div2);

        // force average
        double[] weldElementForce = new double[3];
        // The segment force is built from both nodal force arrays and the two per-node dividers
        // looked up just above.
        this.CalculateWeldElementForce(div1, div2, forces1, forces2, ref weldElementForce);

        // suma weld force
        double distance = GeomOperation.Distance(node1, node2);
        weldLengthWhole += distance;
        // In the Eurocode branch the force goes to plate coordinates and is divided by the segment
        // length, so WeldResistanceForces receives a force per unit length. Each segment for which
        // it returns true records its load case and rebuilds ForcesAllItems, so a later segment
        // can overwrite an earlier one.
        if (this.DesignCode == CodeType.EurocodeEN1993_3_2006)
        {
          double weldThickness = GetWeldThickness(weldData);
          double legSize = this.GetWeldLegSizeElastic(weldData);

          TransformWeldElementForce(weldPlateLCS, ref weldElementForce);
          Vector3D weldForceA = new Vector3D(weldElementForce[0], weldElementForce[1], weldElementForce[2]);
          // Example: a segment 50 long carrying (0, 0, 1000) becomes (0, 0, 20) per unit length.
          weldForceA /= distance;
          if (this.WeldResistanceForces(weldForceA, weldThickness, legSize, distance, weldData.Material, connectionCalculator, weldCheckData, weldPlateLCS))
          {
            // comp result
            weldCheckData.DesignedThickness = weldData.Size;
            weldCheckData.LegSize = legSize;
            // load case
            weldCheckData.LoadCase = loadCaseName;
            weldCheckData.LoadCaseId = loadCaseId;

            SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
          }
        }
        else
        {
          #region proudovy model

          // tau max
          TransformWeldElementForce(weldPlaneLCS, ref weldElementForce);
          
          // thickness
          double weldThickness = weldData.Size;

          // area
          double area = distance * weldThickness;
          // Two-sided welds have two throats, so the area doubles. Example: distance 40 and Size 5
          // give 200, or 400 if two-sided; a Z force of 2000 over 400 gives sigma-perpendicular 5.
          if (weldData.WeldType.HasFlag(WeldTypeCode.TwoSided))
          {
            area *= 2;
          }

          weldSumaForce.AddSumaForces(weldElementForce, area, distance);

          // calculate
          double sigmaPerpend = weldElementForce[2] / area;
          double tauX = weldElementForce[0] / area;
          double tauY = weldElementForce[1] / area;
          double wEquivalentStress = connectionCalculator.EquivalentStress(sigmaPerpend, tauX, tauY);

          // Equivalent stresses within 0.001 of zero are ignored, so near-unloaded segments never
          // become governing.
          if (!GALVENO.Extension.IsEqual(wEquivalentStress, 0.0, 0.001))
          {
            // maximum component
            if (weldCheckData.MaxEquivalentStress < wEquivalentStress)
            {
              weldCheckData.Taux = tauX;
              weldCheckData.Tauy = tauY;
              weldCheckData.SigmaPerpendicular = sigmaPerpend;
              weldCheckData.MaxEquivalentStress = wEquivalentStress;
              // load case
              weldCheckData.LoadCase = loadCaseName;
              weldCheckData.LoadCaseId = loadCaseId;

              // ForcesAllItems is rebuilt for each new maximum, so it always reflects the load
              // case that last raised MaxEquivalentStress.
              SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
            }
          }

          #endregion
        }
      }

    }

    /// <param name="weldForces">Weld address - (node address - forces)</param>
    /// <param name="oneWeldForces">weld node address - weld forces</param>
    private void ForceAverageAction(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces, IDictionary<int, float[]> oneWeldForces, IDictionary<int, double> weldForceDivider, IMatrix44 weldPlateLCS, IMatrix44 weldPlaneLCS, IMatrix44 weldPlaneLCS90, ICalculator connectionCalculator, IWeld weldData, bool isuncoiled, string loadCaseName, int loadCaseId, WeldCheckResData weldCheckData)
    {
      // suma
      // force
      WeldSumaForce weldSumaForce = new WeldSumaForce();
      // Three running sums are kept for the same segments: one in the weld plane, one in the
      // rotated plane90 system, and one in plate coordinates for the Eurocode path. Each receives
      // the same area and length.
      WeldSumaForce weldSumaForce90 = new WeldSumaForce();
      WeldSumaForce weldSumaForceElastic = new WeldSumaForce();
      double weldLengthWhole = 0;
      IList<int> nodeAddressAll;
      nodeAddressAll = oneWeldForces.Keys.ToList();
      for (int i = 0; i < nodeAddressAll.Count - 1; i++)
      {
        // init
        int nodeAddressFirst = nodeAddressAll[i];
        int nodeAddressSecond = nodeAddressAll[i + 1];
        IPoint3D node1 = analysisModel.MapedNodes[nodeAddressFirst];
        IPoint3D node2 = analysisModel.MapedNodes[nodeAddressSecond];
        float[] forces1 = oneWeldForces[nodeAddressFirst];
        float[] forces2 = oneWeldForces[nodeAddressSecond];
        double div1 = 1.0;
        double div2 = 1.0;
        weldForceDivider.TryGetValue(nodeAddressFirst, out div1);
        weldForceDivider.TryGetValue(nodeAddressSecond, out div2);

        // force average
        double[] weldElementForce = new double[3];
        double[] weldElementForce90 = new double[3];
        this.CalculateWeldElementForce(div1, div2, forces1, forces2, ref weldElementForce);
        //加算elastic
        double[] weldElementForceElastic = new double[3]{weldElementForce[0],weldElementForce[1],weldElementForce[2]};
        weldElementForce90[0] = weldElementForce[0];
        weldElementForce90[1] = weldElementForce[1];
        weldElementForce90[2] = weldElementForce[2];

        // suma weld force
        double distance = GeomOperation.Distance(node1, node2);
        weldLengthWhole += distance;
        TransformWeldElementForce(weldPlaneLCS, ref weldElementForce);
        TransformWeldElementForce(weldPlaneLCS90, ref weldElementForce90);

        // thickness
        double weldThickness = weldData.Size;

        // area
        double area = distance * weldThickness;
        // The two-sided doubling applies to all three sums alike.
        if (weldData.WeldType.HasFlag(WeldTypeCode.TwoSided))
        {
          area *= 2;
        }

        weldSumaForce.AddSumaForces(weldElementForce, area, distance);
        weldSumaForce90.AddSumaForces(weldElementForce90, area, distance);

        //加算elasitic
        TransformWeldElementForce(weldPlateLCS, ref weldElementForceElastic);
        weldSumaForceElastic.AddSumaForces(weldElementForceElastic,area,distance);
      }

      // The summed plate-coordinate force is checked twice, once as ForcePlus over LengthPlus and
      // once as ForceMinus over LengthMinus. CalcIntensity must fill those values first. If either
      // check returns true, the load case is recorded.
      if (this.DesignCode == CodeType.EurocodeEN1993_3_2006) /* Eurocode */
      {
        // load
        double weldThickness = GetWeldThickness(weldData);
        double legSize = this.GetWeldLegSizeElastic(weldData);

        weldSumaForceElastic.CalcIntensity();

        {
          Vector3D weldForcePlus = new Vector3D(weldSumaForceElastic.ForcePlus.X, weldSumaForceElastic.ForcePlus.Y, weldSumaForceElastic.ForcePlus.Z);
          Vector3D weldForceMinus = new Vector3D(weldSumaForceElastic.ForceMinus.X, weldSumaForceElastic.ForceMinus.Y, weldSumaForceElastic.ForceMinus.Z);
          bool underground1 = WeldResistanceForces(weldForcePlus, weldThickness, legSize, weldSumaForceElastic.LengthPlus, weldData.Material, connectionCalculator, weldCheckData, weldPlateLCS);
          bool underground2 = WeldResistanceForces(weldForceMinus, weldThickness, legSize, weldSumaForceElastic.LengthMinus, weldData.Material, connectionCalculator, weldCheckData, weldPlateLCS);

          if (underground1 || underground2)
          {
            // comp result
            weldCheckData.DesignedThickness = weldData.Size;
            weldCheckData.LegSize = legSize;
            // load case
            weldCheckData.LoadCase = loadCaseName;
            weldCheckData.LoadCaseId = loadCaseId;

            SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
            return;
          }
        }

      }
      else
      { /* CSN */

        // max value
        double vSigmaEquiv = 0;
        double vSigmaPerpend = 0;
        double vTaux = 0;
        double vTauy = 0;
        double weldArea = 0;
        this.GetWeldValues(connectionCalculator, weldSumaForce90, ref vSigmaEquiv, ref vSigmaPerpend, ref vTaux, ref vTauy, ref weldArea);

        // comparison
        double vSigmaEquiv2 = 0;
        double vSigmaPerpend2 = 0;
        double vTaux2 = 0;
        double vTauy2 = 0;
        double weldArea2 = 0;
        this.GetWeldValues(connectionCalculator, weldSumaForce, ref vSigmaEquiv2, ref vSigmaPerpend2, ref vTaux2, ref vTauy2, ref weldArea2);
        if (vSigmaEquiv2 < vSigmaEquiv)
        {
          vSigmaEquiv2 = vSigmaEquiv;
          vSigmaPerpend2 = vSigmaPerpend;
          vTaux2 = vTaux;
          vTauy2 = vTauy;
          weldArea2 = weldArea;
        }

        // write suma
        if (weldCheckData.MaxEquivalentStress < vSigmaEquiv2)
        {
          // comp
          weldCheckData.SigmaPerpendicular = vSigmaPerpend2;
          weldCheckData.Taux = vTaux2;
          weldCheckData.Tauy = vTauy2;
          weldCheckData.WeldArea = weldArea2;
          weldCheckData.MaxEquivalentStress = vSigmaEquiv2;
          // load case
          weldCheckData.LoadCase = loadCaseName;
          weldCheckData.LoadCaseId = loadCaseId;

          SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
          // Must follow SetWeldForces, because that call clears ForcesAllItems and writes
          // per-segment stresses, which this then replaces with the single summed stress.
          this.SetAverageValue(weldCheckData, vSigmaEquiv2);

        }
      }
    }

    /// <param name="weldForces">Weld address - (node address - forces)</param>
    /// <param name="oneWeldForces">weld node address - weld forces</param>
    private void LinearInterpolationAction(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces, IDictionary<int, float[]> oneWeldForces, IDictionary<int, double> weldForceDivider, IMatrix44 weldPlateLCS, IMatrix44 weldPlaneLCS, IMatrix44 weldPlaneLCS90, ICalculator connectionCalculator, IWeld weldData, bool isuncoiled, string loadCaseName, int loadCaseId, WeldCheckResData weldCheckData)
    {
      // stresses
      double weldLengthWhole = 0;
      Vector3D vecBeg = new Vector3D();
      Vector3D vecEnd = new Vector3D();

      // LinearInterpolation returns the end intensities in plate coordinates and the summed
      // polyline length. With fewer than two nodes, or a chord under 0.001, the vectors stay as
      // constructed and the length is 0.
      this.LinearInterpolation(analysisModel, oneWeldForces, weldForceDivider, weldPlateLCS, ref vecBeg, ref vecEnd, out weldLengthWhole);
      double wEquivalentStress = this.GetSigmaEqualPlane(connectionCalculator, weldPlateLCS, weldPlaneLCS, vecBeg, vecEnd, weldData.Size);
      double wEquivalentStress90 = this.GetSigmaEqualPlane(connectionCalculator, weldPlateLCS, weldPlaneLCS90, vecBeg, vecEnd, weldData.Size);
      // The plane orientation with the larger end stress is kept for the CSN branch and for
      // SetWeldForces; on a tie weldPlaneLCS stays. This comparison divides by the single Size,
      // before the two-sided doubling below.
      if (wEquivalentStress90 > wEquivalentStress)
      {
        weldPlaneLCS = weldPlaneLCS90;
      }

      double weldThickness = weldData.Size;
      if (weldData.WeldType.HasFlag(WeldTypeCode.TwoSided))
      {
        weldThickness *= 2;
      }

      double legSize = this.GetWeldLegSizeElastic(weldData);
      if (this.DesignCode == CodeType.EurocodeEN1993_3_2006) /* Eurocode */
      {
        // Both ends are checked against the whole weld length, not a segment length.
        bool underground1 = this.WeldResistanceForces(vecBeg, weldThickness, legSize, weldLengthWhole, weldData.Material, connectionCalculator, weldCheckData, weldPlateLCS);
        bool underground2 = this.WeldResistanceForces(vecEnd, weldThickness, legSize, weldLengthWhole, weldData.Material, connectionCalculator, weldCheckData, weldPlateLCS);

        if (underground1 || underground2)
        {
          // comp result
          weldCheckData.LegSize = legSize;
          weldCheckData.DesignedThickness = weldData.Size;
          // load case
          weldCheckData.LoadCase = loadCaseName;
          weldCheckData.LoadCaseId = loadCaseId;

          SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
          return;
        }
      }
      else /* CSN */
      {
        // In the CSN branch both end intensities move from plate coordinates to the chosen plane
        // before the stresses are formed.
        this.TransLocalLocal(weldPlateLCS, weldPlaneLCS, ref vecBeg);
        this.TransLocalLocal(weldPlateLCS, weldPlaneLCS, ref vecEnd);
        if (this.WeldEquivalentStresss(vecBeg, vecEnd, weldThickness, connectionCalculator, weldCheckData))
        {
          // load case
          weldCheckData.LoadCase = loadCaseName;
          weldCheckData.LoadCaseId = loadCaseId;

          SetWeldForces(weldCheckData, weldData, weldForces, weldPlateLCS, weldPlaneLCS, weldForceDivider, connectionCalculator, isuncoiled);
          // As in ForceAverageAction, this overwrites the per-segment stresses that SetWeldForces
          // has just written.
          this.SetAverageValue(weldCheckData, weldCheckData.MaxEquivalentStress);
        }
      }
    }

    /// <summary>
    /// Turns two end force intensities into stresses by dividing by the throat thickness: Z gives
    /// sigma-perpendicular, and X and Y give the taus. The end with the larger equivalent stress is
    /// kept, the beginning on a tie. The components are stored and true is returned only when that
    /// stress exceeds weldCheckData.MaxEquivalentStress.
    /// </summary>
    private bool WeldEquivalentStresss(Vector3D vecBeg, Vector3D vecEnd, double weldThickness, ICalculator connectionCalculator, WeldCheckResData weldCheckData)
    {
      double vSigmaPerpendBeg = vecBeg.DirectionZ / weldThickness;
      double vTauxBeg = vecBeg.DirectionX / weldThickness;
      double vTauyBeg = vecBeg.DirectionY / weldThickness;
      double vSigmaPerpendEnd = vecEnd.DirectionZ / weldThickness;
      double vTauxEnd = vecEnd.DirectionX / weldThickness;
      double vTauyEnd = vecEnd.DirectionY / weldThickness;
      double beg = connectionCalculator.EquivalentStress(vSigmaPerpendBeg, vTauxBeg, vTauyBeg);
      double end = connectionCalculator.EquivalentStress(vSigmaPerpendEnd, vTauxEnd, vTauyEnd);

      // values
      double wEquivalentStress = beg;
      double vSigmaPerpend = vSigmaPerpendBeg;
      double vTaux = vTauxBeg;
      double vTauy = vTauyBeg;
      if (beg < end)
      {
        wEquivalentStress = end;
        vSigmaPerpend = vSigmaPerpendEnd;
        vTaux = vTauxEnd;
        vTauy = vTauyEnd;
      }

      // maximum component
      if (weldCheckData.MaxEquivalentStress < wEquivalentStress)
      {
        weldCheckData.Taux = vTaux;
        weldCheckData.Tauy = vTauy;
        weldCheckData.SigmaPerpendicular = vSigmaPerpend;
        weldCheckData.MaxEquivalentStress = wEquivalentStress;

        return true;
      }

      return false;
    }

    /// <summary>
    /// Uses the same stress evaluation as WeldEquivalentStresss, applied after transforming both
    /// ends into the given plane, and stores nothing. It returns the larger end value so that two
    /// plane orientations can be compared.
    /// </summary>
    private double GetSigmaEqualPlane(ICalculator connectionCalculator, IMatrix44 weldPlateLCS, IMatrix44 weldPlaneLCS, Vector3D vecBeg, Vector3D vecEnd, double weldThickness)
    {
      this.TransLocalLocal(weldPlateLCS, weldPlaneLCS, ref vecBeg);
      this.TransLocalLocal(weldPlateLCS, weldPlaneLCS, ref vecEnd);
      double vSigmaPerpendBeg = vecBeg.DirectionZ / weldThickness;
      double vTauxBeg = vecBeg.DirectionX / weldThickness;
      double vTauyBeg = vecBeg.DirectionY / weldThickness;
      double vSigmaPerpendEnd = vecEnd.DirectionZ / weldThickness;
      double vTauxEnd = vecEnd.DirectionX / weldThickness;
      double vTauyEnd = vecEnd.DirectionY / weldThickness;
      double beg = connectionCalculator.EquivalentStress(vSigmaPerpendBeg, vTauxBeg, vTauyBeg);
      double end = connectionCalculator.EquivalentStress(vSigmaPerpendEnd, vTauxEnd, vTauyEnd);
      return Math.Max(beg, end);
    }

    /// <summary>
    /// Fits a linearly varying intensity q(x) = a + b·x along the straight chord from the first to
    /// the last node, with x measured from the chord midpoint. The nodal forces give a total N = ΣF
    /// and a moment M = ΣF·x. For a linear load over length L, N = a·L and M = b·L³/12, so a = N/L,
    /// b = 12M/L³, and the end values are a ∓ b·L/2.
    /// </summary>
    private void LinearInterpolation(IAnalysisModel analysisModel, IDictionary<int, float[]> oneWeldForces, IDictionary<int, double> weldForceDivider, IMatrix44 weldPlateLCS, ref Vector3D vecBeg, ref Vector3D vecEnd, out double weldLengthWhole)
    {
      weldLengthWhole = 0;
      IList<int> nodeAddressAll = oneWeldForces.Keys.ToList();
      if (nodeAddressAll.Count > 1)
      {
        int nodeAddressFirst = nodeAddressAll[0];
        int nodeAddressSecond = nodeAddressAll[nodeAddressAll.Count - 1];
        IPoint3D node1 = analysisModel.MapedNodes[nodeAddressFirst];
        IPoint3D node2 = analysisModel.MapedNodes[nodeAddressSecond];
        double length = GeomOperation.Distance(node1, node2);
        // t is the half chord, the offset of each end from the midpoint; t3 is L³ for the moment
        // formula.
        double t = length * 0.5;
        double t3 = Math.Pow(length, 3);

        if (length < 0.001)
        {
          // length can't be 0 -> can t render the image of a weld
          return;
        }

        for (int i = 0; i < nodeAddressAll.Count - 1; i++)
        {
          int nodeAddressFirst2 = nodeAddressAll[i];
          int nodeAddressSecond2 = nodeAddressAll[i + 1];
          IPoint3D node1_2 = analysisModel.MapedNodes[nodeAddressFirst2];
          IPoint3D node2_2 = analysisModel.MapedNodes[nodeAddressSecond2];

          // suma lenght
          double distance = GeomOperation.Distance(node1_2, node2_2);
          // weldLengthWhole sums the polyline segments, so it can exceed the chord length used for
          // the fit.
          weldLengthWhole += distance;
        }

        // suma forces
        double[] forceSuma = new double[3];
        double[] forceSumaMoment = new double[3];
        double[] tempForce3 = new double[3];
        foreach (int nodeAddress in nodeAddressAll)
        {
          IPoint3D node = analysisModel.MapedNodes[nodeAddress];
          // x is the straight-line distance from node1 minus half the chord, so it runs from −L/2
          // to L/2 for nodes lying on the chord.
          double distance = GeomOperation.Distance(node1, node) - ((length * 0.5));
          double dividi = 1;
          float[] forces2 = oneWeldForces[nodeAddress];
          tempForce3[0] = forces2[0] / dividi;
          tempForce3[1] = forces2[1] / dividi;
          tempForce3[2] = forces2[2] / dividi;

          TransformWeldElementForce(weldPlateLCS, ref tempForce3);

          // vectory sil v rovine pasu
          forceSumaMoment[0] += tempForce3[0];
          forceSumaMoment[1] += tempForce3[1];
          forceSumaMoment[2] += tempForce3[2];

          forceSuma[0] += tempForce3[0] * distance;
          forceSuma[1] += tempForce3[1] * distance;
          forceSuma[2] += tempForce3[2] * distance;
        }

        // ohyby od momentu vuci ose pasu
        double aMom0 = (forceSuma[0] * 12) / t3;
        double aMom1 = (forceSuma[1] * 12) / t3;
        double aMom2 = (forceSuma[2] * 12) / t3;

        double aNorm0 = forceSumaMoment[0] / length;
        double aNorm1 = forceSumaMoment[1] / length;
        double aNorm2 = forceSumaMoment[2] / length;

        vecBeg.DirectionX = aMom0 * (-t) + aNorm0;
        vecBeg.DirectionY = aMom1 * (-t) + aNorm1;
        vecBeg.DirectionZ = aMom2 * (-t) + aNorm2;
        vecEnd.DirectionX = aMom0 * (t) + aNorm0;
        vecEnd.DirectionY = aMom1 * (t) + aNorm1;
        vecEnd.DirectionZ = aMom2 * (t) + aNorm2;
      }

    }

    /// <summary>
    /// Writes one stress into both stress slots, 3 and 4, of every node array already in
    /// ForcesAllItems for the listed items. Items with no entry are skipped. It depends on
    /// SetWeldForces having created the six-element arrays.
    /// </summary>
    private void SetAverageValue(WeldCheckResData weldCheckData, double equivalentStress)
    {
      foreach (int idw in weldCheckData.Items)
      {
        if (weldCheckData.ForcesAllItems.TryGetValue(idw, out IDictionary<int, float[]> oneWeldForces))
        {
          foreach (var oneNodeForces in oneWeldForces)
          {
            var forces = oneNodeForces.Value;
            forces[3] = (float)equivalentStress;
            forces[4] = (float)equivalentStress;
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds ForcesAllItems for the governing load case. Each item maps node ids to six floats:
    /// slots 0–2 hold the nodal force divided by its tributary length, in plate coordinates, and
    /// slots 3 and 4 hold the equivalent stress of the segment after and before the node. A node
    /// whose tributary length is still at or below 0.0001 after the fallback is left out, and its
    /// stress writes are skipped.
    /// </summary>
    private void SetWeldForces(WeldCheckResData weldCheckData, IWeld weldData, IDictionary<int, IDictionary<int, float[]>> weldForces, IMatrix44 weldPlateLCS, IMatrix44 weldPlaneLCS, IDictionary<int, double> weldForceDivider, ICalculator connectionCalculator, bool uncoiled)
    {
      double[] weldElementArea = new double[3];

      // comp result
      weldCheckData.ForcesAllItems.Clear();
      IList<int> dataItems;
      if (uncoiled)
      {
        dataItems = new List<int>();
        // Uncoiled output walks the items in reverse, which sets the order of both ForcesAllItems
        // and the node list; weldCheckData.Items itself is not changed.
        for (int i = weldCheckData.Items.Count - 1; i >= 0; i--)
        {
          dataItems.Add(weldCheckData.Items[i]);
        }
      }
      else
      {
        dataItems = weldCheckData.Items;
      }

      // create list nodes list
      IList<int> nodeIds = this.GetNodeIdsAll(dataItems, weldForces);
      // The node ids of all items form one list, so a node shared by neighbouring items gets a
      // tributary length spanning both.
      IDictionary<int, double> forceIntenzity = this.GetForceIntenzity(this.conItemFEM.AnalysisModel, nodeIds, weldForceDivider);
      foreach (int idw in dataItems)
      {
        // new item
        IDictionary<int, float[]> oneWeldForcesAll = new Dictionary<int, float[]>();
        weldCheckData.ForcesAllItems.Add(idw, oneWeldForcesAll);
        if (weldForces.TryGetValue(idw, out IDictionary<int, float[]> oneWeldForces))
        {
          IList<int> addresses = oneWeldForces.Keys.ToList();
          foreach (KeyValuePair<int, float[]> item in oneWeldForces)
          {
            int nodeId = item.Key;
            if (forceIntenzity.TryGetValue(nodeId, out double divider))
            {
              // A near-zero tributary length, as for a lone node with no neighbours, falls back to
              // the full length of the weld's first line, provided the weld is found in
              // ConnectionModel.Welds.
              if (divider < 0.0001)
              {
                if (this.ConnectionModel.Welds.TryGetValue(idw, out IWeld currWeld))
                {
                  divider = GeomOperation.GetLength(currWeld.Geometry.Line1);
                }
              }

              if (divider > 0.0001)
              {
                float[] forces = oneWeldForces[nodeId];
                weldElementArea[0] = forces[0] / divider;
                weldElementArea[1] = forces[1] / divider;
                weldElementArea[2] = forces[2] / divider;
                this.TransformWeldElementForce(weldPlateLCS, ref weldElementArea);

                float[] setValues = new float[6];
                setValues[0] = (float)weldElementArea[0];
                setValues[1] = (float)weldElementArea[1];
                setValues[2] = (float)weldElementArea[2];
                oneWeldForcesAll.Add(nodeId, setValues);
              }
            }
          }

          // Slot 3 takes the stress of the segment starting at the node and slot 4 the stress of
          // the segment ending there, and the two end nodes copy their only segment into both
          // slots. Example: nodes n0, n1, n2 with segment stresses s0 and s1 give n0 (s0, s0), n1
          // (s1, s0) and n2 (s1, s1).
          for (int i = 0; i < addresses.Count - 1; i++)
          {
            int nodeAddressFirst1 = addresses[i];
            int nodeAddressFirst2 = addresses[i + 1];

            IPoint3D node1 = this.conItemFEM.AnalysisModel.MapedNodes[nodeAddressFirst1];
            IPoint3D node2 = this.conItemFEM.AnalysisModel.MapedNodes[nodeAddressFirst2];
            float[] forces1 = oneWeldForces[nodeAddressFirst1];
            float[] forces2 = oneWeldForces[nodeAddressFirst2];
            double div1 = 1.0;
            double div2 = 1.0;
            weldForceDivider.TryGetValue(nodeAddressFirst1, out div1);
            weldForceDivider.TryGetValue(nodeAddressFirst2, out div2);
            this.CalculateWeldElementForce(div1, div2, forces1, forces2, ref weldElementArea);

            // tensor of sigma
            double distance = GeomOperation.Distance(node1, node2);
            // Segment stresses use weld-plane coordinates and the throat area, the same way as the
            // non-Eurocode branch of ForceMaximumAction.
            this.TransformWeldElementForce(weldPlaneLCS, ref weldElementArea);

            double a = weldData.Size;
            double area = distance * a;
            if (weldData.WeldType.HasFlag(WeldTypeCode.TwoSided))
            {
              area *= 2;
            }

            // calculate
            double sigmaPerpend = weldElementArea[2] / area;
            double tauX = weldElementArea[0] / area;
            double tauY = weldElementArea[1] / area;
            double wEquivalentStress = connectionCalculator.EquivalentStress(sigmaPerpend, tauX, tauY);
            if (oneWeldForcesAll.TryGetValue(nodeAddressFirst1, out float[] valueNode1))
            {
              // begin node
              if (i == 0)
              {
                valueNode1[4] = (float)wEquivalentStress;
              }

              valueNode1[3] = (float)wEquivalentStress;
            }

            if (oneWeldForcesAll.TryGetValue(nodeAddressFirst2, out float[] valueNode2))
            {
              valueNode2[4] = (float)wEquivalentStress;

              // end node
              if (i == addresses.Count - 2)
              {
                valueNode2[3] = (float)wEquivalentStress;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Concatenates the node ids of the items in the given order and keeps only the first
    /// occurrence of each. An end node shared by two consecutive items therefore appears once, and
    /// the list runs on across item boundaries when the items are chained.
    /// </summary>
    private IList<int> GetNodeIdsAll(IList<int> dataItems, IDictionary<int, IDictionary<int, float[]>> weldForces)
    {
      IList<int> nodeIds = new List<int>();
      foreach (int idw in dataItems)
      {
        if (weldForces.TryGetValue(idw, out IDictionary<int, float[]> oneWeldForces))
        {
          foreach (int nodeIndex in oneWeldForces.Keys.ToList())
          {
            if (!nodeIds.Contains(nodeIndex))
            {
              nodeIds.Add(nodeIndex);
            }
          }
        }
      }

      return nodeIds;
    }

    /// <summary>
    /// Gives each node a tributary length from its neighbours in the list: half the distance to the
    /// previous node plus half the distance to the next, with one side missing at either end. A
    /// node with an entry in weldForceDivider instead gets half the larger neighbour distance times
    /// that divider. Example: spacings of 10 and 20 give 5, 15 and 10, and a divider of 2 on the
    /// middle node makes it 20.
    /// </summary>
    private IDictionary<int, double> GetForceIntenzity(IAnalysisModel analysisModel, IList<int> nodeIds, IDictionary<int, double> weldForceDivider)
    {
      IDictionary<int, double> forceIntenzity = new Dictionary<int, double>();
      for (int i = 0; i < nodeIds.Count; i++)
      {
        int nodeId = nodeIds[i];
        IPoint3D inodemap = analysisModel.MapedNodes[nodeId];
        double disatancePrev = 0;
        double distanceNext = 0;
        if (i > 0)
        {
          // Neighbours are positions in nodeIds, so the result depends on the list running in
          // order along the weld.
          int nodeIndexPrev = nodeIds[i - 1];
          disatancePrev = GeomOperation.Distance(analysisModel.MapedNodes[nodeIndexPrev], inodemap);
        }

        if (i < nodeIds.Count - 1)
        {
          int nodeIndexNext = nodeIds[i + 1];
          distanceNext = GeomOperation.Distance(analysisModel.MapedNodes[nodeIndexNext], inodemap);
        }

        double divider = 1;
        double neighbor = Math.Max(disatancePrev, distanceNext);
        double forceDist = (disatancePrev * 0.5) + (distanceNext * 0.5);
        if (weldForceDivider.TryGetValue(nodeId, out divider))
        {
          forceDist = neighbor * 0.5 * divider;
        }

        // A repeated id keeps its first value.
        if (!forceIntenzity.ContainsKey(nodeId))
        {
          forceIntenzity.Add(nodeId, forceDist);
        }
      }

      return forceIntenzity;
    }

    /// <summary>
    /// Adds every segment of the listed welds into one WeldSumaForce, so several welds can be
    /// evaluated as one group. Segment area and length are handled as in ForceAverageAction. The
    /// weld-plane system comes from the weld line and the first plate, and is rotated about its own
    /// X axis by half the angle between the two plates' Z axes, with a positive angle for the
    /// normal plane and a negative one for plane90.
    /// </summary>
    private void CreateSumaForce(WeldSumaForce weldSumaForce, IList<int> itemWelds, IDictionary<int, IDictionary<int, float[]>> weldForces, IDictionary<int, double> weldForceDivider, bool plane90)
    {

      foreach (int idw in itemWelds)
      {
        // Welds are matched by UniqueId, and ids with no matching weld add nothing.
        IWeld weld = this.ConnectionModel.Welds.Values.Where(dd => dd != null && dd.UniqueId == idw).FirstOrDefault();
        if (weld != null)
        {
          // Both connected parts are cast to IPlate and their LCS to Matrix44, then dereferenced,
          // so each part must be a plate with a Matrix44 LCS or this line throws.
          Vector3D vectProd1 = ((weld.ConnectedParts[0] as IPlate).LCS as Matrix44).AxisZ;
          Vector3D vectProd2 = ((weld.ConnectedParts[1] as IPlate).LCS as Matrix44).AxisZ;
          double rotate = GeomOperation.GetAngle(vectProd1, vectProd2);
          IPolyLine3D weldLine = weld.Geometry.Line1;
          double weldLength = 0;
          IMatrix44 weldPlaneLCS = this.GetWeldLCS(weldLine, (weld.ConnectedParts[0] as IPlate).LCS);
          if (weldPlaneLCS != null)
          {
            if (plane90)
            {
              weldPlaneLCS.Rotate(-rotate * 0.5, weldPlaneLCS.AxisX);
            }
            else
            {
              weldPlaneLCS.Rotate(rotate * 0.5, weldPlaneLCS.AxisX);
            }
          }

          if (weldForces.TryGetValue(idw, out IDictionary<int, float[]> oneWeldForces))
          {
            IList<int> nodeAddressAll = oneWeldForces.Keys.ToList();
            for (int i = 0; i < nodeAddressAll.Count - 1; i++)
            {
              int nodeAddressFirst = nodeAddressAll[i];
              int nodeAddressSecond = nodeAddressAll[i + 1];
              IPoint3D node1 = this.conItemFEM.AnalysisModel.MapedNodes[nodeAddressFirst];
              IPoint3D node2 = this.conItemFEM.AnalysisModel.MapedNodes[nodeAddressSecond];
              float[] forces1 = oneWeldForces[nodeAddressFirst];
              float[] forces2 = oneWeldForces[nodeAddressSecond];
              double div1 = 1.0;
              double div2 = 1.0;
              weldForceDivider.TryGetValue(nodeAddressFirst, out div1);
              weldForceDivider.TryGetValue(nodeAddressSecond, out div2);

              // force average
              double[] weldElementForce = new double[3];
              this.CalculateWeldElementForce(div1, div2, forces1, forces2, ref weldElementForce);

              // suma weld force
              double distance = GeomOperation.Distance(node1, node2);
              weldLength += distance;
              this.TransformWeldElementForce(weldPlaneLCS, ref weldElementForce);

              // thickness
              double weldThickness = weld.Size;

              // area
              double area = distance * weldThickness;
              if (weld.WeldType.HasFlag(WeldTypeCode.TwoSided))
              {
                area *= 2;
              }

              weldSumaForce.AddSumaForces(weldElementForce, area, distance);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true when the normal-plane sum gives an equivalent stress at least as large as the
    /// plane90 sum, ties included. The other components computed by GetWeldValues take no part in
    /// the decision.
    /// </summary>
    private bool SumaCriticall(ICalculator connectionCalculator, WeldSumaForce weldSumaForce, WeldSumaForce weldSumaForce90)
    {
      double vEquivalentStress = 0;
      double vSigmaPerpend = 0;
      double vTaux = 0;
      double vTauy = 0;
      double weldArea = 0;
      this.GetWeldValues(connectionCalculator, weldSumaForce, ref vEquivalentStress, ref vSigmaPerpend, ref vTaux, ref vTauy, ref weldArea);

      double vEquivalentStress2 = 0;
      double vSigmaPerpend2 = 0;
      double vTaux2 = 0;
      double vTauy2 = 0;
      double weldArea2 = 0;
      this.GetWeldValues(connectionCalculator, weldSumaForce90, ref vEquivalentStress2, ref vSigmaPerpend2, ref vTaux2, ref vTauy2, ref weldArea2);

      if (vEquivalentStress < vEquivalentStress2)
      {
        return false;
      }

      return true;
    }
  }
}
