/*
 * Holds a map of reinforcement elements and prepares it for filling their volumes and embedment
 * within either 2D walls or 1D members. The public constructors pick the point-in-region strategy,
 * and the shared private constructor filters, validates and pre-processes the map. The fill
 * methods do nothing unless that validation passed; otherwise they clear the old volumes,
 * integrate the elements in parallel and, when the setup asks for it, compute embedment.
 */
using GALVENO;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
  public partial class ReinforcementEmbedmentDataProcessor
  {
    CancellationTokenSource CancelToken { get; set; }
    private IDictionary<int, RealReinforcementElement> ReinforcementMap { get; set; }
    private PointInsideRegionStrategy PointInsideRegionComparer { get; set; }
    private IntegrationPointBuilder IntegrationPointFactory { get; set; }
    private double ProximityLimitValueSquared { get; set; }
    private EmbedmentProcessorSetup Setup { get; set; }
    private bool DataIsValid { get; set; } = false;

    public ReinforcementEmbedmentDataProcessor(IDictionary<int, RealReinforcementElement> reinforcementMap,
      IList<SyneLin.DRDesign.MemberPart2D> wallList,
      EmbedmentProcessorSetup embedmentSetup,
      System.Threading.CancellationTokenSource cancelationToken)
      : this(reinforcementMap, embedmentSetup, cancelationToken)
    {
      // This runs after the private constructor, so nothing in that constructor can use the
      // comparer.
      PointInsideRegionComparer = new PointInsideRegionStrategy2D(wallList);
    }

    public ReinforcementEmbedmentDataProcessor(IDictionary<int, RealReinforcementElement> reinforcementMap,
      IList<RealMember1DEntity> memberList,
      EmbedmentProcessorSetup embedmentSetup,
      System.Threading.CancellationTokenSource cancelationToken)
      : this(reinforcementMap, embedmentSetup, cancelationToken)
    {
      PointInsideRegionComparer = new PointInsideRegionStrategy3D(memberList);
    }

    #region Constructors

    private ReinforcementEmbedmentDataProcessor(IDictionary<int, RealReinforcementElement> reinforcementMap,
     EmbedmentProcessorSetup embedmentSetup,
     System.Threading.CancellationTokenSource cancelationToken)
    {
      // A null token is replaced by a fresh source, so cancellation checks never have to test for
      // null.
      CancelToken = cancelationToken ?? new CancellationTokenSource();
      Setup = embedmentSetup;

      if (Setup.CalculationType == eCalculationType.Geometric)
      {
        // In geometric mode the map is rebuilt from only the entries that pass the element filter;
        // other modes keep the caller's dictionary itself.
        ReinforcementMap = reinforcementMap.Where(HasElement)
          .ToDictionary(ElementKeyOf, GetElementValue);
      }
      else
      {
        ReinforcementMap = reinforcementMap;
      }

      DataIsValid = ValidateReinforcementData();

      if (DataIsValid == false)
      {
        // On invalid data the squared limit stays 0 and the integration point set stays null,
        // which is why both public fill methods check DataIsValid first.
        return;
      }

      if (embedmentSetup.IsBasedOnPreviousStep
        && embedmentSetup.CalculationType == eCalculationType.ExactIntersections)
      {
        ReinforcementMap.ForEach(RefineElementFromPreviousStep);
      }

      if (embedmentSetup.CalculationType == eCalculationType.Geometric)
      {
        ReinforcementMap.ForEach(PrepareGeometricElement);
      }

      // Max cannot see an empty sequence here, because validation already rejected an empty map.
      // Example: a longest segment of 0.5 and a MinStrainCalcRange of 0.1 give 0.25 + 0.04 = 0.29.
      var maxSegmentLength = reinforcementMap.Values.Max(x => MaxSegmentLength(x));
      ProximityLimitValueSquared = Math.Pow(maxSegmentLength, 2) + Math.Pow(2 * embedmentSetup.MinStrainCalcRange, 2);

      IntegrationPointFactory = new IntegrationPointSet();
    }

    #endregion Constructors

    public IDictionary<int, RealReinforcementElement> GetReinforcementMap() => ReinforcementMap;

    #region Fill reinforcement volume

    public void FillReinforcementElementVolumes()
    {
      if (!DataIsValid)
        return;

      // Old volumes are cleared before integration so that the new results do not mix with stale
      // ones.
      ClearReinforcementVolumes();
      IntegrateElementsInParallel();

      if (Setup.CalculateEmbedment)
      {
        var isGeometric = Setup.CalculationType == eCalculationType.Geometric;
        FillReinforcementElementEmbedmentVolumesFromCalculation(isGeometric);
      }
    }

    /// <summary>
    /// Same flow as the full fill, but it clears only the previous-step data.
    /// </summary>
    public void FillReinforcementElementVolumesBasedOnThePreviousStep()
    {
      if (!DataIsValid)
        return;

      ClearPreviousStepVolumes();
      IntegrateElementsInParallel();

      if (Setup.CalculateEmbedment)
      {
        var isGeometric = Setup.CalculationType == eCalculationType.Geometric;
        FillReinforcementElementEmbedmentVolumesFromCalculation(isGeometric);
      }
    }

    #region Private methods

    /// <summary>
    /// Rejects an empty map and any element that is unassigned, has no segments, or has a near-zero
    /// segment or offset. The segment reference and owner checks apply only in previous-step mode.
    /// </summary>
    private bool ValidateReinforcementData()
    {
      if (ReinforcementMap == null || ReinforcementMap.Count == 0)
        return false;

      if (ReinforcementMap.Values.Any(IsNotAssigned))
        return false;

      if (ReinforcementMap.Values.Any(HasNoSegments))
        return false;

      if (ReinforcementMap.Values.Any(HasNearZeroSegment))
        return false;

      if (ReinforcementMap.Values.Any(HasNearZeroOffset))
        return false;

      if (Setup.IsBasedOnPreviousStep)
      {
        if (ReinforcementMap.Values.Any(HasNullSegmentReference))
          return false;
        if (ReinforcementMap.Values.Any(HasNullSegmentOwner))
          return false;
      }

      return true;
    }

    /// <summary>
    /// Returns a fixed 15.0 when either ratio term is within 1e-9 of zero, which also avoids
    /// dividing by zero. Example: value 10, numerator 4 and denominator 1 give 10 * 2 = 20.
    /// </summary>
    private double ScaleByRatio(double value, double numerator, double denominator) =>
      denominator.IsZero(1e-9) || numerator.IsZero(1e-9)
        ? 15.0
        : value * Math.Sqrt(numerator / denominator);

    /// <summary>
    /// With zero or one segment the given diameter is used as is. Example: 0.4 gives 2 * sqrt(0.16
    /// + 0.0225) ≈ 0.854.
    /// </summary>
    private double ComputeAnchorageLength(double borDiam, IList<ReinfSegment> segments)
    {
      if (segments.Count > 1)
      {
        // Is splitted to multiple segments
        borDiam = segments.Max(x => GetSegmentStart(x)) - segments.Min(x => GetSegmentEnd(x));
        // There are at least two segments here, so FirstOrDefault is not null.
        borDiam += segments.FirstOrDefault().InitStopHookTotalLength;
      }

      var transverseReinRatio = 0.3;

      return Math.Sqrt(Math.Pow(borDiam, 2) + Math.Pow(transverseReinRatio, 2) / 4) * 2;
    }

    private void ProcessReinforcementInParallel()
    {
      PrepareReinforcementData();

      var map = ReinforcementMap;

      Parallel.ForEach(map, DistributeRemainingEmbedment);
    }

    private void ClearReinforcementVolumes()
    {
      // A forced full collection runs before the per-element work starts.
      GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);

      var map = ReinforcementMap;
      map.ForEach(LogElementEntry);

      // Logging and reset run one after the other, and only the volume clearing runs in parallel.
      ReinforcementMap.ForEach(ResetElementEntry);

      Parallel.ForEach(ReinforcementMap, ClearElementVolume);
    }

    private IList<int> CopyIndexList(IList<int> weProceedData)
    {
      // Returns a new list, so changes to it leave the caller's list untouched.
      return weProceedData.ToList();
    }

    private void ClearPreviousStepVolumes()
    {
      GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);

      var map = ReinforcementMap;
      map.ForEach(CollectElementEntry);

      if (Setup.CalculationType == eCalculationType.ExactIntersections)
      {
        // Previous-step volumes are cleared only for exact intersections; other modes just collect
        // the entries.
        Parallel.ForEach(ReinforcementMap, ClearPreviousStepElementVolume);
      }
    }

    #endregion Private methods

    #endregion Fill reinforcement volume
  }
}
