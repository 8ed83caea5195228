/*
 * Turns finite-element weld results and model geometry into per-weld check records
 * (WeldCheckResData) that hold stresses, resistances, plastic capacity, unity checks and a pass
 * flag. CalculateWeldResistances and AddWeldCheckResData create and group records by connected
 * beam and joint, and add every new record to the shared weldCheckDatas dictionary under the
 * UniqueId of its first weld. SetCheckResultsWeldsPlastic runs per filtered load case: it reads
 * weld stresses and criteria, records butt and midline welds as NaN placeholders, evaluates fillet
 * welds one face at a time, and merges the welds of each connected-beam group into combined
 * records. WeldCheckStatus then derives unity checks and the pass flag from the stored stresses
 * and resistances.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Public;
using System;
using System.Linq;
using CI.MemberModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Connection;
using System.Collections;
using CI.DataModel;

namespace ConModeler.ConnectionPlugIn
{
  public partial class CheckDispatcher
  {
    /// <summary>
    /// Runs the single-force overload once for weldSumaForce and once for weldSumaForce90, then
    /// copies out the full set of values from whichever case gives the larger equivalent stress. On
    /// a tie the first case (weldSumaForce) wins, because only a strictly larger value from the
    /// second case replaces it. Stress, components and area always come from the same case, so they
    /// stay consistent with each other.
    /// </summary>
    private void GetWeldValues(ICalculator connectionCalculator, WeldSumaForce weldSumaForce, WeldSumaForce weldSumaForce90, ref double equivalentStress, ref double sigmaPerpendicular, ref double taux, ref double tauy, ref double weldArea)
    {
      double equivalentStress0 = 0;
      double sigmaPerpendicular0 = 0;
      double taux0 = 0;
      double tauy0 = 0;
      double weldArea0 = 0;

      GetWeldValues(connectionCalculator, weldSumaForce, ref equivalentStress0, ref sigmaPerpendicular0, ref taux0, ref tauy0, ref weldArea0);


      double equivalentStress1 = 0;
      double sigmaPerpendicular1 = 0;
      double taux1 = 0;
      double tauy1 = 0;
      double weldArea1 = 0;

      GetWeldValues(connectionCalculator, weldSumaForce90, ref equivalentStress1, ref sigmaPerpendicular1, ref taux1, ref tauy1, ref weldArea1);
      if (equivalentStress0 < equivalentStress1)
      {
        equivalentStress = equivalentStress1;
        sigmaPerpendicular = sigmaPerpendicular1;
        taux = taux1;
        tauy = tauy1;
        weldArea = weldArea1;
      }
      else
      {
        equivalentStress = equivalentStress0;
        sigmaPerpendicular = sigmaPerpendicular0;
        taux = taux0;
        tauy = tauy0;
        weldArea = weldArea0;
      }
    }


    /// <summary>
    /// Evaluates the positive and negative stress states of one force sum and keeps the one with
    /// the larger equivalent stress, as reported by the calculator. The area follows the chosen
    /// state: Areap for positive, Aream for negative. A tie goes to the negative state, because the
    /// positive state is kept only when the negative equivalent stress is strictly smaller.
    /// </summary>
    private void GetWeldValues(ICalculator connectionCalculator, WeldSumaForce weldSumaForce, ref double equivalentStress, ref double sigmaPerpendicular, ref double taux, ref double tauy, ref double weldArea)
    {
      double sigmaPerpendicular0 = 0;
      double taux0 = 0;
      double tauy0 = 0;
      weldSumaForce.CalculateStressesPositive(ref sigmaPerpendicular0, ref taux0, ref tauy0);

      double equivalentStringStress0 = connectionCalculator.EquivalentStress(sigmaPerpendicular0, taux0, tauy0);

      double sigmaPerpendicular1 = 0;
      double taux1 = 0;
      double tauy1 = 0;

      weldSumaForce.CalculateStressesNegative(ref sigmaPerpendicular1, ref taux1, ref tauy1);
      double equivalentStringStress1 = connectionCalculator.EquivalentStress(sigmaPerpendicular1, taux1, tauy1);

      // Example: positive equivalent stress 120, negative 150; 150 < 120 is false, so the negative
      // values and Aream are returned.
      if (equivalentStringStress1 < equivalentStringStress0)
      {
        equivalentStress = equivalentStringStress0;
        sigmaPerpendicular = sigmaPerpendicular0;
        tauy = tauy0;
        taux = taux0;
        weldArea = weldSumaForce.Areap;
      }
      else
      {
        equivalentStress = equivalentStringStress1;
        sigmaPerpendicular = sigmaPerpendicular1;
        tauy = tauy1;
        taux = taux1;
        weldArea = weldSumaForce.Aream;
      }

    }

    /// <summary>
    /// Finds the record that covers a weld id. A direct key hit is returned first; otherwise every
    /// record's Items list is scanned. This catches welds merged into a group, whose own ids are
    /// not keys. If several records list the id, the first found in enumeration order is returned.
    /// Gives null and false when nothing matches.
    /// </summary>
    private bool WeldCheckDatasTryGetValue(IDictionary<int, WeldCheckResData> weldCheckDatas, int uid, out WeldCheckResData weldCheckData)
    {
      WeldCheckResData weldCheckData0;
      if (weldCheckDatas.TryGetValue(uid, out weldCheckData0))
      {
        weldCheckData = weldCheckData0;
        return true;
      }

      foreach (KeyValuePair<int, WeldCheckResData> keyValuePair in weldCheckDatas)
      {
        foreach (int id in keyValuePair.Value.Items)
        {
          if (id == uid)
          {
            weldCheckData = keyValuePair.Value;
            return true;
          }
        }
      }

      weldCheckData = null;
      return false;
    }

    /// <summary>
    /// Works only when the model has exactly one beam. Each weld's local stress resultants are
    /// turned into forces by multiplying by the weld area: Taux and Tauy give the x and y
    /// components and SigmaPerpendicular gives z. These forces are transformed from the weld LCS to
    /// global and summed.
    /// </summary>
    private void CheckWeldBalance(IList<WeldBalance> weldBalances, IConnectionCalcCase connectionCalcCase)
    {
      Vector3D sumRgc = new Vector3D();
      if (connectionCalcCase.Model != null && connectionCalcCase.Model.Beams.Count == 1)
      {
        foreach (WeldBalance weldBalance in weldBalances)
        {
          double fx = weldBalance.Area * weldBalance.Taux;
          double fy = weldBalance.Area * weldBalance.Tauy;
          double fz = weldBalance.Area * weldBalance.SigmaPerpendicular;
          Vector3D rl = new Vector3D(fx, fy, fz);
          Vector3D rg = ((Matrix44)weldBalance.WeldLCS).TransformToGCS(rl); //free to boundary
          sumRgc += rg; //Boundary to OG
        }
        // The first segment force is read as a vector (N, Qy, Qz) in the beam's local system and
        // transformed to global.
        InternalForceOnSegmentData forceOnSegmentData = connectionCalcCase.ForcesOnSegments[0];
        if (connectionCalcCase.Model.Beams.TryGetValue(forceOnSegmentData.BeamSegmentId, out IConnectedBeam connectedBeam))
        {
          Matrix44 beamAxis = (Matrix44)connectedBeam.LCS; //beam to BoundaryCubs
          Vector3D rlf = new Vector3D(forceOnSegmentData.N, forceOnSegmentData.Qy, forceOnSegmentData.Qz);
          Vector3D ooo = beamAxis.TransformToGCS(rlf);
        }
      }
    }

    /// <summary>
    /// Computes unity checks and pass status for every non-butt record. Butt records keep the NaN
    /// values written by SetButtWelds. The load-case name used as a fallback is taken from the
    /// first filtered calc case, or left empty when there are none.
    /// </summary>
    private void WeldCheckStatus(Dictionary<int, WeldCheckResData> weldCheckDatas, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
    {
      string comConItemName = string.Empty;
      if (calcCasesFiltered.Any())
      {
        var firstCalcCase = calcCasesFiltered.Values.FirstOrDefault();
        if (firstCalcCase != null)
        {
          comConItemName = firstCalcCase.Name;
        }
      }

      foreach (KeyValuePair<int, WeldCheckResData> weldCheckData in weldCheckDatas)
      {
        if (weldCheckData.Value.WeldType2 != WeldTypeCode.WT_BUTTE)
        {
          // An equivalent resistance of 0.001 or less counts as no resistance: unity checks and
          // plastic capacity are zeroed instead of divided.
          if (0.001 < weldCheckData.Value.EquivalentStressResistance)
          {
            // The stress unity check is the larger of |sigma perpendicular| / its resistance and
            // equivalent stress / equivalent resistance. For example, 90/180 = 0.5 and 200/250 =
            // 0.8 give 0.8. MaxUnityCheck is set to the same value.
            double sigmaUnityCheck = Math.Abs(weldCheckData.Value.SigmaPerpendicular) / weldCheckData.Value.SigmaPerpendicularResistance;
            double tauUnityCheck = weldCheckData.Value.MaxEquivalentStress / weldCheckData.Value.EquivalentStressResistance;

            weldCheckData.Value.UnityCheckStress = Math.Max(sigmaUnityCheck, tauUnityCheck);
            weldCheckData.Value.MaxUnityCheck = weldCheckData.Value.UnityCheckStress;
          }
          else
          {
            weldCheckData.Value.UnityCheckStress = 0;
            weldCheckData.Value.MaxUnityCheck = 0;
            weldCheckData.Value.PlasticCapacity = 0;
          }

          // A null setup leaves WeldEval unchanged; SetCheckResultsWeldsPlastic passes null.
          if (connectionSetup != null)
          {
            weldCheckData.Value.WeldEval = (int)connectionSetup.WeldEvaluationData;
          }

          // A unity check of exactly 1 still passes; only values above 1 fail.
          if (1 < weldCheckData.Value.UnityCheckStress)
          {
            weldCheckData.Value.CheckStatus = false;
          }
          else
          {
            weldCheckData.Value.CheckStatus = true;
          }
          if (string.IsNullOrEmpty(weldCheckData.Value.LoadCase))
          {
            weldCheckData.Value.LoadCase = comConItemName;
          }
        }
      }
    }

    /// <summary>
    /// Re-expresses vecEnd, given in the 'from' local system, in the 'to' local system by going
    /// through global coordinates, and writes the three components back into vecEnd.
    /// </summary>
    private void TransLocalLocal(IMatrix44 from, IMatrix44 to, ref Vector3D vecEnd)
    {
      Vector3D vecGlobal = from.TransformToGCS(vecEnd);
      Vector3D vecResult = to.TransformToLCS(vecGlobal);
      vecEnd.DirectionX = vecResult.DirectionX;
      vecEnd.DirectionY = vecResult.DirectionY;
      vecEnd.DirectionZ = vecResult.DirectionZ;
    }

    /// <summary>
    /// Replaces the first three entries of elementForce, read as a global vector, with their
    /// components in the weld-plane LCS. Any further entries are left untouched. The array needs at
    /// least three entries.
    /// </summary>
    private void TransformWeldElementForce(IMatrix44 weldPlaneLCS, ref double[] elementForce)
    {
      Vector3D resultEnd = new Vector3D(elementForce[0], elementForce[1], elementForce[2]);
      Vector3D resultEnd2 = weldPlaneLCS.TransformToLCS(resultEnd);
      elementForce[0] = resultEnd2.DirectionX;
      elementForce[1] = resultEnd2.DirectionY;
      elementForce[2] = resultEnd2.DirectionZ;
    }

    /// <summary>
    /// Copies matrix44 and moves its origin to the start of the line's first segment. It then maps
    /// the local point (0,0,1) to global, which is one unit along the local z axis from the new
    /// origin. The returned LCS is built from the first segment's start and end points and that
    /// point, using Plane.XY. Only the first segment of the polyline is used.
    /// </summary>
    private IMatrix44 GetWeldLCS(IPolyLine3D lineInPlate, IMatrix44 matrix44)
    {

      Matrix44 lcsMatrix44 = new Matrix44(matrix44);

      lcsMatrix44.Origin = lineInPlate[0].StartPoint;

      IPoint3D p2 = new Point3D(0, 0, 1);
      IPoint3D p2new = lcsMatrix44.TransformToGCS(p2);
      return GeomOperation.GetLCSMatrix(lineInPlate[0].StartPoint, lineInPlate[0].EndPoint, p2new, Plane.XY);
    }

    /// <summary>
    /// Sums the begin-node force divided by divb and the end-node force divided by dive, component
    /// by component, for three components. Example: begin x = 10, divb = 2, end x = 6, dive = 3
    /// gives 5 + 2 = 7. retForce must already hold at least three entries, and its first three are
    /// overwritten.
    /// </summary>
    private void CalculateWeldElementForce(double divb, double dive, float[] nodeForceb, float[] nodeForcee, ref double[] retForce)
    {
      retForce[0] = nodeForceb[0] / divb;
      retForce[1] = nodeForceb[1] / divb;
      retForce[2] = nodeForceb[2] / divb;
      retForce[0] += nodeForcee[0] / dive;
      retForce[1] += nodeForcee[1] / dive;
      retForce[2] += nodeForcee[2] / dive;
    }

    /// <summary>
    /// Creates connected beams with some items
    /// </summary>
    private IDictionary<IConnectedBeam, IDictionary<int, WeldCheckResData>> CalculateWeldResistances(
      Dictionary<int, WeldCheckResData> weldCheckDatas,
      IDictionary<IWeld, IConnectedBeam> weldBeamPairs,
      ICalculator connectionCalculator, ICalculatorFormulas calculatorFormulas)
    {
      // Maps each connected beam to its records, keyed by the weld OperationId (the joined point),
      // so welds sharing a beam and an operation end up in one record.
      IDictionary<IConnectedBeam, IDictionary<int, WeldCheckResData>> sorteddForMembers =
        new Dictionary<IConnectedBeam, IDictionary<int, WeldCheckResData>>();

      // Lookup by UniqueId used by ExistingEdge to fetch the geometry of welds already placed in a
      // group.
      IDictionary<int, IWeld> mappedWelds = CreateMappedWelds(ConnectionModel.Welds);
      #region Create welds
      foreach (KeyValuePair<int, IWeld> weldKeyValuePair in ConnectionModel.Welds)
      {
        // Only non-null MPC welds with a Line1 length of at least 0.001 and exactly two connected
        // parts are processed; all other welds get no record here.
        if (weldKeyValuePair.Value == null) continue;
        if (!weldKeyValuePair.Value.UseMPC) continue;
        var weldLength = GeomOperation.GetLength(weldKeyValuePair.Value.Geometry.Line1);
        if (weldLength < 0.001) continue;

        if (weldKeyValuePair.Value.ConnectedParts.Length != 2) continue;

        // Welds without a beam pair, or that conItemChecks will not collect, still get their own
        // standalone record in weldCheckDatas, but they stay out of the beam grouping.
        if (!weldBeamPairs.TryGetValue(weldKeyValuePair.Value, out IConnectedBeam connectedBeam))
        {
          AddWeldCheckResData(weldKeyValuePair.Value, weldCheckDatas, connectionCalculator, calculatorFormulas);
          continue;
        }

        if (!conItemChecks.CanCollect(weldKeyValuePair.Value, weldBeamPairs))
        {
          AddWeldCheckResData(weldKeyValuePair.Value, weldCheckDatas, connectionCalculator, calculatorFormulas);
          continue;
        }

        int joinedPointId = weldKeyValuePair.Value.OperationId;
        IDictionary<int, WeldCheckResData> weldCheckDatasForMember;


        if (sorteddForMembers.TryGetValue(connectedBeam, out weldCheckDatasForMember))
        {
          WeldCheckResData weldCheckDataForMemberPoint;
          if (weldCheckDatasForMember.TryGetValue(joinedPointId, out weldCheckDataForMemberPoint))
          {
            // A later weld joins the existing group record: its id is always added to Items, but
            // its length counts only if its first Line2 segment does not match a segment already
            // in the group. Because the weld is not added to weldCheckDatas under its own id,
            // WeldCheckDatasTryGetValue finds it by scanning Items.
            if (!ExistingEdge(mappedWelds, weldCheckDataForMemberPoint.Items, weldKeyValuePair.Value))
            {
              weldCheckDataForMemberPoint.Length += weldLength;
            }

            weldCheckDataForMemberPoint.Items.Add(weldKeyValuePair.Value.UniqueId);
          }
          else
          {
            // The first weld of a joint creates the record. Its Length is then reset to this
            // weld's Line1 length, replacing the WeldTools value set in AddWeldCheckResData.
            weldCheckDataForMemberPoint = AddWeldCheckResData(weldKeyValuePair.Value, weldCheckDatas, connectionCalculator, calculatorFormulas);
            weldCheckDataForMemberPoint.JoinedItemName = connectedBeam.Name + string.Format("-{0}", joinedPointId);
            weldCheckDataForMemberPoint.Length = weldLength;
            weldCheckDatasForMember.Add(joinedPointId, weldCheckDataForMemberPoint);
          }
        }
        else
        {
          // The first weld seen for a beam creates both the beam's inner dictionary and the first
          // joint record.
          weldCheckDatasForMember = new Dictionary<int, WeldCheckResData>();
          sorteddForMembers.Add(connectedBeam, weldCheckDatasForMember);
          WeldCheckResData weldCheckDataForMemberPoint = AddWeldCheckResData(weldKeyValuePair.Value, weldCheckDatas, connectionCalculator, calculatorFormulas);
          weldCheckDataForMemberPoint.JoinedItemName = connectedBeam.Name + string.Format("-{0}", joinedPointId);
          weldCheckDataForMemberPoint.Length = weldLength;
          weldCheckDatasForMember.Add(joinedPointId, weldCheckDataForMemberPoint);
        }
      }
      #endregion Create Welds

      return sorteddForMembers;
    }

    /// <summary>
    /// Re-keys welds by UniqueId, skipping null entries. When two entries share a UniqueId, the
    /// first one encountered is kept.
    /// </summary>
    private IDictionary<int, IWeld> CreateMappedWelds(IDictionary<int, IWeld> connectionModelWelds)
    {
      IDictionary<int, IWeld> mappedWelds = new Dictionary<int, IWeld>();
      foreach (KeyValuePair<int, IWeld> weld in connectionModelWelds)
      {
        if (weld.Value == null) continue;
        if (mappedWelds.ContainsKey(weld.Value.UniqueId)) continue;
        mappedWelds.Add(weld.Value.UniqueId, weld.Value);
      }
      return mappedWelds;
    }

    /// <summary>
    /// Reports whether newItem's first Line2 segment matches, within 0.0001, the first Line2
    /// segment of any weld already listed in weldItems. Ids that are not in the map are skipped
    /// rather than treated as matches. An empty list gives false.
    /// </summary>
    private bool ExistingEdge(IDictionary<int, IWeld> welds, IList<int> weldItems, IWeld newItem)
    {
      var newItemSegment = newItem.Geometry.Line2[0];
      foreach (int weldItem in weldItems)
      {
        IWeld wl;
        if (!welds.TryGetValue(weldItem, out wl))
          continue;

        var weldSegment = wl.Geometry.Line2[0];
        if (IsEqualSegments(weldSegment, newItemSegment, 0.0001))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Segments count as equal in either direction: start-to-start and end-to-end, or start-to-end
    /// and end-to-start. Each point comparison uses the given tolerance.
    /// </summary>
    private bool IsEqualSegments(ISegment3D segment1, ISegment3D segment2, double tolerance)
    {
      if (GeomOperation.IsEqual(segment1.StartPoint, segment2.StartPoint, tolerance) &&
        GeomOperation.IsEqual(segment1.EndPoint, segment2.EndPoint, tolerance))
      {
        return true;
      }

      if (GeomOperation.IsEqual(segment1.StartPoint, segment2.EndPoint, tolerance) &&
        GeomOperation.IsEqual(segment1.EndPoint, segment2.StartPoint, tolerance))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Builds a record for one weld and adds it to weldCheckDatas under the weld's UniqueId.
    /// Dictionary.Add throws if that key is already present. The name comes from the first
    /// connected part and the joined name from the second, and each is set only when that part is
    /// an IPlate.
    /// </summary>
    private WeldCheckResData AddWeldCheckResData(IWeld weld,
      Dictionary<int, WeldCheckResData> weldCheckDatas, ICalculator connectionCalculator, ICalculatorFormulas calculatorFormulas)
    {
      IPlate plate = weld.ConnectedParts[0] as IPlate;
      IPlate plate2 = weld.ConnectedParts[1] as IPlate;

      WeldCheckResData weldCheckResData = new WeldCheckResData(true);

      weldCheckResData.Id = weld.UniqueId;
      weldCheckResData.Items.Add(weld.UniqueId);
      if (plate != null)
      {
        weldCheckResData.Name = ConnectionModelHelper.GetPlateName(plate, ConnectionModel);
      }
      if (plate2 != null)
      {
        weldCheckResData.JoinedItemName = ConnectionModelHelper.GetPlateName(plate2, ConnectionModel);
      }

      double fu = 0;
      // Resistances are computed only for steel material. Otherwise fu stays 0, the resistances
      // keep their defaults, and MaterialFu and BetaW are derived from fu = 0.
      if (weld.Material is IMatSteel)
      {
        fu = ConnectionModelHelper.WeldFu(weld);
        weldCheckResData.SigmaPerpendicularResistance = connectionCalculator.WeldPerpendicularResistance(fu);
        weldCheckResData.EquivalentStressResistance = connectionCalculator.WeldEquivalentStressResistance(fu);
      }
      weldCheckResData.MaterialName = weld.Material.Name;
      weldCheckResData.Length = WeldTools.WeldLength(weld);
      weldCheckResData.DesignedThickness = weld.Size;
      weldCheckResData.LoadCase = string.Empty;
      weldCheckResData.MaterialFu = fu;
      weldCheckResData.BetaW = connectionCalculator.GetCorelationCoeff(fu);
      weldCheckDatas.Add(weld.UniqueId, weldCheckResData);
      weldCheckResData.WeldType2 = weld.WeldType;
      // Formulas are set last, after WeldType2 and all other values are filled in.
      calculatorFormulas.SetFormulasWelds(weldCheckResData);
      return weldCheckResData;
    }

    /// <summary>
    /// Returns the weld size, doubled for double fillet welds. For example, size 5 gives 10 when
    /// WT_DOUBLE_FILLET is set and 5 otherwise.
    /// </summary>
    private double GetWeldThickness(IWeld weldData)
    {
      double thicknessA = weldData.Size;
      if (weldData.WeldType.HasFlag(WeldTypeCode.WT_DOUBLE_FILLET))
      {
        thicknessA *= 2.0;
      }

      return thicknessA;
    }

    public void SetCheckResultsWeldsPlastic(Dictionary<int, WeldCheckResData> weldCheckDatas,
      IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, IConnectionSetup connectionSetup, ICalculatorFormulas calculatorFormulas)
    {
      // This list is passed to GetSortedWelds, and the fillet loop below later reads the welds
      // from it.
      IList<IWeld> weldsWithModifiedThickness = new List<IWeld>();
      IDictionary<int, IFemElement2D> femElementsMappedById = AnalysisModelOperation.GetMappedFemElems(conItemFEM.AnalysisModel);
      IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> sortedWeldDictionary = ConnectionModelHelper.GetSortedWelds(ConnectionModel, weldsWithModifiedThickness);

      foreach (KeyValuePair<int, ConnectionCalcCase> item in calcCasesFiltered)
      {
        ISolverStatus status;
        string loadCaseName = item.Value.Name;
        int loadCaseId = item.Key;
        string foundNasFilePath = string.Empty;
        // A load case is processed only when a result-file path is stored for its id. The analysis
        // model directory is then pointed at that file's folder, and reading continues only if
        // SolverStatus succeeds.
        if (nasPaths.TryGetValue(loadCaseId, out foundNasFilePath))
        {
          conItemFEM.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(foundNasFilePath);
          if (conItemFEM.AnalysisModel.SolverStatus(out status))
          {
            IDictionary<int, IDictionary<int, float[]>> weldStresses = ReadWeldStresses(conItemFEM, ConnectionModel);
            IDictionary<int, IDictionary<int, float[]>> resultForceCriteria = ReadWeldCriteria(conItemFEM, ConnectionModel);

            // Butt and midline placeholders are written first, so the fillet loop below skips any
            // weld that already has a record.
            SetButtWelds(weldStresses, ConnectionModel.Welds, weldCheckDatas, loadCaseName, loadCaseId);

            //fillets
            foreach (IWeld weld in weldsWithModifiedThickness)
            {
              // Midline welds and welds that already have a record are skipped.
              if (weld.Placement == WeldLinePlacemet.Midline || weldCheckDatas.ContainsKey(weld.UniqueId)) continue;

              // A double fillet is checked as two separate results, one per face (false for the
              // start face, true for the end face). Each result is stored through StoreMaximum
              // under the id of its own face plate.
              if (weld.WeldType.HasFlag(WeldTypeCode.WT_DOUBLE_FILLET))
              {
                WeldCheckResData weldCheckData = new WeldCheckResData(true);
                calculatorFormulas.SetFormulasWelds(weldCheckData);
                int startFace = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, false);
                SetDataWeldCheck(connectionCalculator, weldCheckData, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, false, femElementsMappedById);
                SetDataWeldCheckCapacity(startFace, weldCheckData, resultForceCriteria, conItemFEM.AnalysisModel);
                SetDataWeldCheckCapacity(weldCheckData);
                StoreMaximum(startFace, weldCheckDatas, weldCheckData);

                WeldCheckResData weldCheckData2Face = new WeldCheckResData(true);
                calculatorFormulas.SetFormulasWelds(weldCheckData2Face);
                int endFace = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, true);
                SetDataWeldCheck(connectionCalculator, weldCheckData2Face, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, true, femElementsMappedById);
                SetDataWeldCheckCapacity(endFace, weldCheckData2Face, resultForceCriteria, conItemFEM.AnalysisModel);
                SetDataWeldCheckCapacity(weldCheckData2Face);
                StoreMaximum(endFace, weldCheckDatas, weldCheckData2Face);
              }
              else
              {
                // A single fillet is evaluated only on the face chosen by the
                // WT_SINGLE_FILLET_END1 flag.
                bool isEnd = weld.WeldType.HasFlag(WeldTypeCode.WT_SINGLE_FILLET_END1);
                WeldCheckResData weldCheckData = new WeldCheckResData(true);
                calculatorFormulas.SetFormulasWelds(weldCheckData);
                int filletProperFaceId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, isEnd);
                SetDataWeldCheck(connectionCalculator, weldCheckData, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, isEnd, femElementsMappedById);
                SetDataWeldCheckCapacity(filletProperFaceId, weldCheckData, resultForceCriteria, conItemFEM.AnalysisModel);
                SetDataWeldCheckCapacity(weldCheckData);
                StoreMaximum(filletProperFaceId, weldCheckDatas, weldCheckData);
              }
            }

            //Merging of several welds to one connected beam
            foreach (var item3 in sortedWeldDictionary)
            {
              string nameItem3 = item3.Key.Name;
              foreach (var item2 in item3.Value)
              {
                IList<IWeld> weldList = item2.Value;
                // The face ids come from the first weld of the group and are used as storage keys
                // for all merged results. An end-face index is set only for double fillets.
                int edge1Index = 0;
                int edge2Index = 0;
                WeldCheckResData weldCheckData2Edges = new WeldCheckResData(true);
                WeldCheckResData weldCheckData1Edge = new WeldCheckResData(true);
                IDictionary<int, IDictionary<int, float[]>> forceData2Edges = new Dictionary<int, IDictionary<int, float[]>>();
                IDictionary<int, IDictionary<int, float[]>> forceData1Edge = new Dictionary<int, IDictionary<int, float[]>>();
                if (weldList.Any())
                {
                  IWeld FirstWeld = weldList[0];
                  if (FirstWeld.WeldType.HasFlag(WeldTypeCode.WT_DOUBLE_FILLET))
                  {
                    edge1Index = AnalysisModelCreatorOperations.GetProperWeldPlateId(FirstWeld, false);
                    edge2Index = AnalysisModelCreatorOperations.GetProperWeldPlateId(FirstWeld, true);
                  }
                  else
                  {
                    bool isEnd = FirstWeld.WeldType.HasFlag(WeldTypeCode.WT_SINGLE_FILLET_END1);
                    edge1Index = AnalysisModelCreatorOperations.GetProperWeldPlateId(FirstWeld, isEnd);
                  }
                }

                foreach (IWeld weld in weldList)
                {
                  if (weld.WeldType.HasFlag(WeldTypeCode.WT_DOUBLE_FILLET))
                  {
                    // Per weld, face-false results accumulate into weldCheckData1Edge and their
                    // forces into forceData2Edges. Face-true results accumulate into
                    // weldCheckData2Edges and their forces into forceData1Edge.
                    WeldCheckResData weldCheckData0 = new WeldCheckResData(true);
                    calculatorFormulas.SetFormulasWelds(weldCheckData0);
                    SetDataWeldCheck(connectionCalculator, weldCheckData0, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, false, femElementsMappedById);
                    Append(forceData2Edges, weldCheckData0.ForcesAllItems);
                    StoreMaximumSaveAreas(weldCheckData1Edge, weldCheckData0);
                    int startFace = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, false);
                    SetDataWeldCheckCapacity(startFace, weldCheckData1Edge, resultForceCriteria, conItemFEM.AnalysisModel);

                    WeldCheckResData weldCheckData1 = new WeldCheckResData(true);
                    calculatorFormulas.SetFormulasWelds(weldCheckData1);
                    SetDataWeldCheck(connectionCalculator, weldCheckData1, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, true, femElementsMappedById);
                    Append(forceData1Edge, weldCheckData1.ForcesAllItems);
                    StoreMaximumSaveAreas(weldCheckData2Edges, weldCheckData1);
                    int endFace = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, true);
                    SetDataWeldCheckCapacity(endFace, weldCheckData2Edges, resultForceCriteria, conItemFEM.AnalysisModel);
                  }
                  else
                  {
                    bool isEnd = weld.WeldType.HasFlag(WeldTypeCode.WT_SINGLE_FILLET_END1);
                    WeldCheckResData weldCheckData0 = new WeldCheckResData(true);
                    calculatorFormulas.SetFormulasWelds(weldCheckData0);
                    SetDataWeldCheck(connectionCalculator, weldCheckData0, weld, resultForceCriteria, weldStresses, loadCaseName, loadCaseId, isEnd, femElementsMappedById);
                    Append(forceData2Edges, weldCheckData0.ForcesAllItems);
                    StoreMaximumSaveAreas(weldCheckData1Edge, weldCheckData0);
                    int filletProperFaceId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, isEnd);
                    SetDataWeldCheckCapacity(filletProperFaceId, weldCheckData1Edge, resultForceCriteria, conItemFEM.AnalysisModel);
                  }
                }

                // Whether the second-face record is finalized is decided by the first weld's type
                // only. That record lists every weld in the group, sums their full Line1 lengths,
                // takes the face-true forces, and is stored under edge2Index.
                if (weldList[0].WeldType.HasFlag(WeldTypeCode.WT_DOUBLE_FILLET))
                {
                  double Length = 0d;
                  weldCheckData2Edges.Items.Clear();
                  foreach (IWeld weld in weldList)
                  {
                    weldCheckData2Edges.Items.Add(weld.UniqueId);
                    Length += GeomOperation.GetLength(weld.Geometry.Line1);
                  }
                  weldCheckData2Edges.ForcesAllItems = forceData1Edge;
                  weldCheckData2Edges.Length = Length;
                  SetDataWeldCheckCapacity(weldCheckData2Edges);
                  StoreMaximum(edge2Index, weldCheckDatas, weldCheckData2Edges);
                }

                // For intermittent welds, the length of the first-face record uses only the
                // intermittent segments, not the full line.
                double Length4 = 0d;
                weldCheckData1Edge.Items.Clear();
                foreach (IWeld weld in weldList)
                {
                  weldCheckData1Edge.Items.Add(weld.UniqueId);
                  IWeldGeometry weldGeometry = weld.WeldType.HasFlag(WeldTypeCode.WT_INTERMITTENT) ? (weld as IIntermittentWeld).GetIntermittentSegments() : weld.Geometry;
                  Length4 += GeomOperation.GetLength(weldGeometry.Line1);
                }
                weldCheckData1Edge.LoadCase = loadCaseName;
                weldCheckData1Edge.LoadCaseId = loadCaseId;
                weldCheckData1Edge.WeldType2 = weldList[0].WeldType;
                weldCheckData1Edge.JoinedItemName = nameItem3;
                // Receives the face-false forces collected in forceData2Edges; the crossed names
                // match how the forces were appended above.
                weldCheckData1Edge.ForcesAllItems = forceData2Edges;
                weldCheckData1Edge.Length = Length4;
                SetDataWeldCheckCapacity(weldCheckData1Edge);
                SetBevel(weldList.FirstOrDefault(), weldCheckData1Edge);
                StoreMaximum(edge1Index, weldCheckDatas, weldCheckData1Edge);
              }
            }


          }
        }

      }

      // Outside Eurocode, status is set here with no setup, so WeldEval is not updated.
      if (DesignCode != CodeType.EUROCODE)
      {
        WeldCheckStatus(weldCheckDatas, calcCasesFiltered, null);
      }
    }

    /// <summary>
    /// Records a placeholder for each butt or midline weld that is not a splice, has no stress
    /// results for this load case, and has no record yet. Numeric results are set to NaN.
    /// </summary>
    private void SetButtWelds(IDictionary<int, IDictionary<int, float[]>> weldStresses, IDictionary<int, IWeld> welds, Dictionary<int, WeldCheckResData> weldCheckDatas, string loadCaseName, int loadCaseId)
    {
      foreach (KeyValuePair<int, IWeld> value in welds)
      {
        if (value.Value.WeldType.HasFlag(WeldTypeCode.WT_SPLICE)) continue;
        if (!value.Value.WeldType.HasFlag(WeldTypeCode.WT_BUTTE) && value.Value.Placement != WeldLinePlacemet.Midline) continue;
        if (weldStresses.ContainsKey(value.Value.UniqueId) || weldCheckDatas.ContainsKey(value.Value.UniqueId)) continue;
        WeldCheckResData weldCheckResData = new WeldCheckResData(true);
        weldCheckDatas.Add(value.Value.UniqueId, weldCheckResData);
        weldCheckResData.PlasticStrain = double.NaN;
        weldCheckResData.MaxEquivalentStress = double.NaN;
        weldCheckResData.SigmaPerpendicularResistance = double.NaN;
        weldCheckResData.SigmaPerpendicular = double.NaN;
        weldCheckResData.Taux = double.NaN;
        weldCheckResData.Tauy = double.NaN;
        weldCheckResData.UnityCheckStress = double.NaN;
        weldCheckResData.PlasticCapacity = double.NaN;
        weldCheckResData.Fn = double.NaN;
        weldCheckResData.Form = string.Empty;
        weldCheckResData.Items.Add(value.Value.UniqueId);
        weldCheckResData.LoadCase = loadCaseName;
        weldCheckResData.LoadCaseId = loadCaseId;
        weldCheckResData.Name = value.Value.Name;
        IWeldGeometry weldGeometry = value.Value.WeldType.HasFlag(WeldTypeCode.WT_INTERMITTENT) ? (value.Value as IIntermittentWeld).GetIntermittentSegments() : value.Value.Geometry;
        weldCheckResData.Length = GeomOperation.GetLength(weldGeometry.Line1);
        weldCheckResData.MaterialName = ConnectionModelHelper.GetCriticalMaterialName(value.Value);
        SetPlateName(value.Value, weldCheckResData, false);
        SetWeldProperty(value.Value, weldCheckResData, false);
        // WeldType2 is forced to butt, so WeldCheckStatus leaves these NaN values unchanged.
        weldCheckResData.WeldType2 = WeldTypeCode.WT_BUTTE;
      }
    }

    /// <summary>
    /// Plastic capacity is PlasticCapacityAreaVal divided by PlasticCapacityArea times the
    /// equivalent resistance. Example: area 100 and resistance 360 give 36000, and a value of 18000
    /// yields 0.5.
    /// </summary>
    private void SetDataWeldCheckCapacity(WeldCheckResData weldCheckData)
    {
      double area = weldCheckData.PlasticCapacityArea * weldCheckData.EquivalentStressResistance;
      weldCheckData.PlasticCapacity = weldCheckData.PlasticCapacityAreaVal / area;
    }

  }
}
