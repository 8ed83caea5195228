/*
 * Collects one scalar result per node for structural 2D members from a FEM results provider and
 * derives value ranges and isoband breakpoints for colouring. ReadDataFromAnalysisModel is the
 * entry point. It chooses one of two readers, which fill the nested member, element and node
 * dictionaries and widen MinValue and MaxValue, and then PrepareResults fills the node dictionary
 * with cloned node positions, displaced when that is enabled. The readers and the isoband methods
 * share MinValue and MaxValue. These only widen across reads until Clear or ClearValues resets
 * them to zero. Node displacements in NodesDxyz feed Normalize, SetScalarLimits and
 * PrepareResults, and point reactions feed SetMinMaxValuesReactions.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel;
using System;
using System.Collections.Generic;
using AnalysisModel;

namespace GALVENO.Results.Presenter
{
  public class ResultsData : IResultsData
  {
    /// <summary>
    /// Cloned node positions keyed by model item id; PrepareResults adds each id once, and only
    /// ClearValues empties the dictionary.
    /// </summary>
    private IDictionary<int, IPoint3D> dictionaryNodes = new Dictionary<int, IPoint3D>();
    /// <summary>
    /// Results per structural 2D member id; each entry holds element results keyed by FEMIdent.Inx,
    /// and each element holds node results keyed by Inx2.
    /// </summary>
    private IDictionary<int, IMember2DResultValue> member2DResultsValue;

    /// <summary>
    /// Starts with empty FemElements and member results; NodesDxyz and PointReactions stay null
    /// until they are assigned.
    /// </summary>
    public ResultsData(IResultsSettings resultsSettings)
    {

      ResultsSettings = resultsSettings;
      FemElements = new List<IFemElement2D>();

      member2DResultsValue = new Dictionary<int, IMember2DResultValue>();
    }

    public IDictionary<int, IMember2DResultValue> Member2DResultsValue
    {
      get
      {
        return member2DResultsValue;
      }
    }

    public IDictionary<int, IPoint3D> DictionaryNodes
    {
      get
      {
        return dictionaryNodes;
      }
    }

    public IList<IFemElement2D> FemElements { get; set; }

    public IResultsSettings ResultsSettings { get; set; }

    /// <summary>
    /// Value range over all member results read since the last Clear or ClearValues; the readers
    /// only widen it, and the isoband methods build their breakpoints from it.
    /// </summary>
    public double MinValue { get; set; }

    public double MaxValue { get; set; }

    /// <summary>
    /// Range of the third component (index 2) of each PointReactions array, written only by
    /// SetMinMaxValuesReactions.
    /// </summary>
    public double MinValueR { get; private set; }

    public double MaxValueR { get; private set; }

    /// <summary>
    /// Node displacement vectors by node id; PrepareResults adds them to node positions when
    /// MeshDeformed is set, and Normalize rescales them.
    /// </summary>
    public IDictionary<int, IPoint3D> NodesDxyz { get; set; }

    public IDictionary<int, float[]> PointReactions { get; set; }

    protected bool[] ExNodeAverage { get; set; }

    public double LimitEqStress { get; set; }

    public double LimitPlasticStrain { get; set; }

    public double WarnPlasticStrain { get; set; }

    /// <summary>
    /// Fractions that GetIsobandsCheckValuesEffArea multiplies by LimitEffectiveAreaStress100Per to
    /// get its band thresholds.
    /// </summary>
    public double OptimalCheckLevel { get; set; }

    public double WarnCheckLevel { get; set; }

    public double LimitStress100Per { get; set; }

    public double LimitEffectiveAreaStress100Per { get; set; }

    public double LimitEffectiveAreaStress { get; set; }

    public double EffectiveAreaStress { get; set; }

    public void PrepareExtremes()
    {
    }

    /// <summary>
    /// Resets the member results and the value range but keeps the node dictionary and point
    /// reactions, whereas ClearValues keeps FemElements and empties those.
    /// </summary>
    public void Clear()
    {
      FemElements.Clear();
      member2DResultsValue.Clear();
      MinValue = 0.0d;
      MaxValue = 0.0d;
    }

    public void ClearValues()
    {
      dictionaryNodes.Clear();
      member2DResultsValue.Clear();
      MinValue = 0.0d;
      MaxValue = 0.0d;
      if (PointReactions != null)
      {
        PointReactions.Clear();
      }
    }

    /// <summary>
    /// Both bounds start at 0, so the range always includes 0: reactions of 3 and 5 give 0 to 5,
    /// and -4 and 2 give -4 to 2. PointReactions must be set, and each array needs at least three
    /// entries.
    /// </summary>
    public void SetMinMaxValuesReactions()
    {
      MinValueR = 0.0d;
      MaxValueR = 0.0d;
      foreach (KeyValuePair<int, float[]> pointReaction in PointReactions)
      {
        double reactionZ = pointReaction.Value[2];
        MinValueR = reactionZ < MinValueR ? reactionZ : MinValueR;
        MaxValueR = reactionZ > MaxValueR ? reactionZ : MaxValueR;
      }
    }

    public INodeResult GetNodeResults(int member2D, int elem2D, int nodeID)
    {
      INodeResult nodeResult = null;

      IMember2DResultValue member2DResultValue;
      if (!member2DResultsValue.TryGetValue(member2D, out member2DResultValue))
        return null;

      return nodeResult;
    }

    /// <summary>
    /// Returns false when the analysis model maps no FEM elements to this member's id. With no
    /// result class, one default combination is read per section; otherwise every combination of
    /// the class is read and its extreme is kept. Node positions are then prepared, and FemElements
    /// is replaced by the model's whole 2D element list.
    /// </summary>
    public bool ReadDataFromAnalysisModel(IElement2D itemStruct, IAnalysisModel analysisModel, IFemResultsProvider resultsProvider, IResultClass resultClassSA)
    {
      int elementID = 1;
      IList<IFemElement2D> femElements2D;
      analysisModel.MapStructuralElem2D.TryGetValue(itemStruct.Id, out femElements2D);
      if (femElements2D != null)
      {
        if (resultClassSA == null)
          ReadElement2DResultsConnection(itemStruct, femElements2D, resultsProvider, elementID);
        else
          ReadElement2DResults(itemStruct, femElements2D, resultsProvider, elementID, resultClassSA);
        if (member2DResultsValue != null)
          PrepareResults(analysisModel.Nodes, resultsProvider);
        else
          return false;
      }
      else
        return false;
      FemElements = analysisModel.FemElements2D;
      return true;
    }

    /// <summary>
    /// Fills values with five isoband breakpoints, chosen by where EffectiveAreaStress falls
    /// against the optimal and warn fractions of LimitEffectiveAreaStress100Per. With a limit of
    /// 100, an optimal level of 0.5 and a warn level of 0.9, a stress of 70 lies between 50 and 90
    /// and gives [lowerBound, LimitEffectiveAreaStress, upper, upper, upper]. Each higher band
    /// repeats LimitEffectiveAreaStress once more. The upper bound is at least 1.5 times the limit,
    /// so a MaxValue of 120 with a limit of 100 gives 150.
    /// </summary>
    public void GetIsobandsCheckValuesEffArea(IList<double> values)
    {
      double minUpperBound = LimitEffectiveAreaStress100Per * 1.5;
      double lowerBound = MinValue < 0.0 ? MinValue : 0.0;
      double upperBound = MaxValue > minUpperBound ? MaxValue : minUpperBound;
      double warnStress = LimitEffectiveAreaStress100Per * WarnCheckLevel;
      double optimalStress = LimitEffectiveAreaStress100Per * OptimalCheckLevel;
      // The four checks are separate ifs, and each clears values before filling it; if none
      // matches, for instance when the stress is NaN, values is left as it was passed. The lowest
      // band starts at 0 rather than at lowerBound.
      if (EffectiveAreaStress < optimalStress)
      {
        values.Clear();
        values.Add(0.0);
        values.Add(upperBound);
        values.Add(upperBound);
        values.Add(upperBound);
        values.Add(upperBound);
      }
      if (optimalStress <= EffectiveAreaStress && EffectiveAreaStress < warnStress)
      {
        values.Clear();
        values.Add(lowerBound);
        values.Add(LimitEffectiveAreaStress);
        values.Add(upperBound);
        values.Add(upperBound);
        values.Add(upperBound);
      }
      if (warnStress <= EffectiveAreaStress && EffectiveAreaStress <= LimitEffectiveAreaStress100Per)
      {
        values.Clear();
        values.Add(lowerBound);
        values.Add(LimitEffectiveAreaStress);
        values.Add(LimitEffectiveAreaStress);
        values.Add(upperBound);
        values.Add(upperBound);
      }

      if (LimitEffectiveAreaStress100Per < EffectiveAreaStress)
      {
        values.Clear();
        values.Add(lowerBound);
        values.Add(LimitEffectiveAreaStress);
        values.Add(LimitEffectiveAreaStress);
        values.Add(LimitEffectiveAreaStress);
        values.Add(upperBound);
      }
    }

    /// <summary>
    /// Appends five breakpoints without clearing values first, and only in PlasticityReduce mode;
    /// in any other mode nothing is added. Magnitude 0 takes the strain branch: with a plastic
    /// strain limit of 0.05 and a MaxValue of 0.2, the top is max(0.2, 0.5) = 0.5. Other magnitudes
    /// use a fixed reference stress scaled by LimitEqStress, with a top of at least 1.5 times that
    /// reference.
    /// </summary>
    public void GetIsobandsCheckValues(IList<double> values)
    {
      if (this.ResultsSettings.ActResultsProp.magnitude == 0)
      {
        double strainLimit = LimitPlasticStrain;
        double minValue = MinValue;
        double warnStrain = WarnPlasticStrain;
        double minTopStrain = strainLimit * 10.0;
        double topStrain = MaxValue > minTopStrain ? MaxValue : minTopStrain;
        if (ResultsSettings.ResultsSettingsGlobal.PlasticityMode == PlasticityMode.PlasticityReduce)
        {
          values.Add(0.0);
          values.Add(minValue);
          values.Add(warnStrain);
          values.Add(strainLimit);
          values.Add(topStrain);
          return;
        }
      }
      else
      {
        double referenceStress = 235000000.0;
        double limitStress = referenceStress * LimitEqStress;
        double minTopStress = referenceStress * 1.5;
        double topStress = MaxValue > minTopStress ? MaxValue : minTopStress;
        if (ResultsSettings.ResultsSettingsGlobal.PlasticityMode != PlasticityMode.PlasticityReduce)
          return;
        values.Add(0.0);
        values.Add(limitStress);
        values.Add(referenceStress);
        values.Add(referenceStress);
        values.Add(topStress);
      }
    }
    /// <summary>
    /// Rescales every displacement in NodesDxyz so that the longest becomes targetLength. With a
    /// longest length of 0.05 the factor is 0.2, and a vector (0.03, 0.04, 0) becomes (0.006,
    /// 0.008, 0). If no length exceeds 1E-07, the factor stays 1.
    /// </summary>
    public void Normalize(IDictionary<int, IPoint3D> nodesDxyz)
    {
      if (NodesDxyz == null)
        return;
      double targetLength = 0.01;
      double maxLength = 0.0;

      IPoint3D nodeDisplacement;
      foreach (KeyValuePair<int, IPoint3D> nodeEntry in NodesDxyz)
      {
        KeyValuePair<int, IPoint3D> displacementEntry = nodeEntry;
        double displacementLength = Math.Sqrt(Math.Pow(displacementEntry.Value.X, 2.0) + Math.Pow(displacementEntry.Value.Y, 2.0) + Math.Pow(displacementEntry.Value.Z, 2.0));
        maxLength = displacementLength > maxLength ? displacementLength : maxLength;
      }
      double scaleFactor = 1.0;
      if (maxLength > 1E-07)
        scaleFactor = targetLength / maxLength;
      foreach (KeyValuePair<int, IPoint3D> nodeEntry in NodesDxyz)
      {
        nodeDisplacement = nodeEntry.Value;
        nodeDisplacement.X *= scaleFactor;
        nodeDisplacement = nodeEntry.Value;
        nodeDisplacement.Y *= scaleFactor;
        nodeDisplacement = nodeEntry.Value;
        nodeDisplacement.Z *= scaleFactor;
      }
    }

    /// <summary>
    /// MinValue starts at 0 and lengths are never negative, so it stays 0, while MaxValue becomes
    /// the longest displacement length; both stay 0 when NodesDxyz is null.
    /// </summary>
    public void SetScalarLimits()
    {
      MinValue = 0.0d;
      MaxValue = 0.0d;
      if (NodesDxyz != null)
      {
        foreach (KeyValuePair<int, IPoint3D> nodeEntry in NodesDxyz)
        {
          KeyValuePair<int, IPoint3D> displacementEntry = nodeEntry;
          double displacementLength = Math.Sqrt(Math.Pow(displacementEntry.Value.X, 2.0) + Math.Pow(displacementEntry.Value.Y, 2.0) + Math.Pow(displacementEntry.Value.Z, 2.0));
          MinValue = displacementLength < MinValue ? displacementLength : MinValue;
          MaxValue = displacementLength > MaxValue ? displacementLength : MaxValue;
        }
      }
    }

    /// <summary>
    /// Acts only on strain results of magnitude 0. MinValue becomes the smallest node value above
    /// 1E-09, found by searching downward from MaxValue. With node values 0, 0.003 and 0.001 and a
    /// MaxValue of 0.003, MinValue becomes 0.001; with no positive values it equals MaxValue.
    /// </summary>
    [Obsolete]
    public void ResetMinMax()
    {
      if (ResultsSettings.TypeResults != TypeResults.DirectDesignStrain || ResultsSettings.ActResultsProp.magnitude != 0)
        return;
      double maxValue = MaxValue;
      double minPositive = maxValue;
      foreach (KeyValuePair<int, IMember2DResultValue> memberEntry in member2DResultsValue)
      {
        foreach (KeyValuePair<int, IElementResultValue> elementEntry in memberEntry.Value.ElementResults)
        {
          foreach (KeyValuePair<int, INodeResult> nodeEntry in elementEntry.Value.NodeResults)
          {
            if (nodeEntry.Value.Value > 1E-09 && minPositive > nodeEntry.Value.Value)
              minPositive = nodeEntry.Value.Value;
          }
        }
      }
      MinValue = minPositive;
    }

    /// <summary>
    /// Reads one node value per section of the member, taking the extreme across every combination
    /// of the result class, and stores it under element Inx and node Inx2. When the class has no
    /// combinations, it returns early and stores nothing.
    /// </summary>
    private void ReadElement2DResults(IElement2D itemStruct, IList<IFemElement2D> femElements2D, IFemResultsProvider resultsProvider, int elementID, IResultClass resultClassSA)
    {
      IList<CombiDescription> listCombi = resultsProvider.GetListCombi(resultClassSA);
      if (listCombi == null || listCombi.Count < 1)
        return;

      IMember2DResultValue member2DResultValue;

      // Reuses an existing entry for this member, so a repeated read adds nodes to that entry.
      member2DResultsValue.TryGetValue(itemStruct.Id, out member2DResultValue);

      if (member2DResultValue == null)
      {
        member2DResultValue = new Member2DResultValue();
        member2DResultsValue.Add(itemStruct.Id, member2DResultValue);
      }

      // Range over the section extremes; it stays null until some section yields results.
      float? rangeMax = new float?();
      float? rangeMin = new float?();
      int numSection = resultsProvider.GetNumSection(itemStruct);
      for (int isection = 0; isection < numSection; ++isection)
      {
        FEMIdent infoFEM = new FEMIdent(true);
        double Eplus = 0.0;
        // GetFEMIdent fills infoFEM with the Inx and Inx2 keys that the storage below uses for
        // this section.
        resultsProvider.GetFEMIdent(itemStruct, isection, ref infoFEM);
        float? sectionExtreme = new float?();
        for (int index = 0; index < listCombi.Count; ++index)
        {
          CombiDescription fceID = listCombi[index];
          float[] results;
          resultsProvider.GetResultsVal(resultsProvider.ResultsSettings.TypeResults, itemStruct, infoFEM, Eplus, ref fceID, out results);
          if (results != null)
          {
            // The first combination with results seeds the extreme. Later ones replace it when
            // smaller in Minimum mode, or when larger in any other mode, so values 3, -2 and 5
            // give -2 in Minimum mode and 5 otherwise.
            if (!sectionExtreme.HasValue)
              sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            else if (resultsProvider.ResultsSettings.ResultsSettingsGlobal.TypeExtremeMinMax == TypeExtremeMinMax.Minimum)
            {
              float? extreme = sectionExtreme;
              double valueForMin = results[resultsProvider.ResultsSettings.ActResultsProp.magnitude];
              if ((double)extreme.GetValueOrDefault() > valueForMin & extreme.HasValue)
                sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            }
            else
            {
              float? extreme = sectionExtreme;
              double valueForMax = results[resultsProvider.ResultsSettings.ActResultsProp.magnitude];
              if ((double)extreme.GetValueOrDefault() < valueForMax & extreme.HasValue)
                sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            }
          }
        }
        // Both storage branches key the element by Inx and the node by Inx2, and a section with no
        // results still gets a NodeResult with its default Value.
        if (resultsProvider.ResultsSettings.ResultsSettingsGlobal.Location == Results2DLocation.ElementCorner)
        {
          IElementResultValue elementResultValue;

          member2DResultValue.ElementResults.TryGetValue(infoFEM.Inx, out elementResultValue);

          if (elementResultValue == null)
            elementResultValue = new ElementResultValue();

          INodeResult nodeResult = new NodeResult();
          nodeResult.Idnode = infoFEM.Inx2;
          if (sectionExtreme.HasValue)
            nodeResult.Value = (double)sectionExtreme.Value;
          if (sectionExtreme.HasValue && !rangeMin.HasValue)
          {
            // The first section with a result seeds the range.
            rangeMin = new float?(sectionExtreme.Value);
            rangeMax = new float?(sectionExtreme.Value);
          }
          else if (sectionExtreme.HasValue)
          {
            // Widens the member range with this section's extreme; HasValue is already true here,
            // so the comparison alone decides.
            float? bound = rangeMin;
            float valueForMin = sectionExtreme.Value;
            if ((double)bound.GetValueOrDefault() > (double)valueForMin & bound.HasValue)
              rangeMin = new float?(sectionExtreme.Value);
            bound = rangeMax;
            float valueForMax = sectionExtreme.Value;
            if ((double)bound.GetValueOrDefault() < (double)valueForMax & bound.HasValue)
              rangeMax = new float?(sectionExtreme.Value);
          }

          // If NodeResults follows the usual IDictionary contract, Add throws when one element
          // receives the same Inx2 twice.
          elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);

          // A new element entry is registered only after its node has been inserted; an existing
          // entry is already present.
          if (!member2DResultValue.ElementResults.ContainsKey(infoFEM.Inx))
            member2DResultValue.ElementResults.Add(infoFEM.Inx, elementResultValue);
        }
        else
        {
          INodeResult nodeResult = new NodeResult();
          nodeResult.Idnode = infoFEM.Inx2;
          if (sectionExtreme.HasValue)
            nodeResult.Value = (double)sectionExtreme.Value;

          IElementResultValue elementResultValue;
          member2DResultValue.ElementResults.TryGetValue(infoFEM.Inx, out elementResultValue);

          // A new element is created and registered together with its first node; an existing one
          // only gains the node.
          if (elementResultValue == null)
          {
            elementResultValue = new ElementResultValue();
            elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);
            member2DResultValue.ElementResults.Add(infoFEM.Inx, elementResultValue);
          }
          else
            elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);

          if (sectionExtreme.HasValue && !rangeMin.HasValue)
          {
            rangeMin = new float?(sectionExtreme.Value);
            rangeMax = new float?(sectionExtreme.Value);
          }
          else if (sectionExtreme.HasValue)
          {
            float? bound = rangeMin;
            float valueForMin = sectionExtreme.Value;
            if ((double)bound.GetValueOrDefault() > (double)valueForMin & bound.HasValue)
              rangeMin = new float?(sectionExtreme.Value);
            bound = rangeMax;
            float valueForMax = sectionExtreme.Value;
            if ((double)bound.GetValueOrDefault() < (double)valueForMax & bound.HasValue)
              rangeMax = new float?(sectionExtreme.Value);
          }
        }
      }
      // MinValue and MaxValue only widen. Both start at 0 after Clear, so a member whose extremes
      // are 2 and 8 leaves MinValue at 0 and raises MaxValue to 8, and later members can only
      // widen the range further.
      if (rangeMin.HasValue && MinValue > (double)rangeMin.Value)
        MinValue = (double)rangeMin.Value;
      if (!rangeMax.HasValue || MaxValue >= (double)rangeMax.Value)
        return;
      MaxValue = (double)rangeMax.Value;
    }

    /// <summary>
    /// Makes sure the member has a results entry and sets every stored node value to 0. A newly
    /// created entry has no elements, so nothing is zeroed in that case, and the value range is
    /// left unchanged.
    /// </summary>
    public void ReadElement2DResultsConnectionEmpty(IElement2D itemStruct)
    {
      IMember2DResultValue member2DResultValue;
      member2DResultsValue.TryGetValue(itemStruct.Id, out member2DResultValue);
      if (member2DResultValue == null)
      {
        member2DResultValue = new Member2DResultValue();
        member2DResultsValue.Add(itemStruct.Id, member2DResultValue);
      }
      foreach (KeyValuePair<int, IElementResultValue> elementEntry in member2DResultValue.ElementResults)
      {
        foreach (KeyValuePair<int, INodeResult> nodeEntry in elementEntry.Value.NodeResults)
          nodeEntry.Value.Value = 0.0;
      }
    }

    /// <summary>
    /// Reads one value per section from a single default combination rather than from a result
    /// class. Unlike ReadElement2DResults, it stores nothing for a section whose results are null.
    /// The range is widened through SetMinMaxValues, so in strain mode values near zero are ignored
    /// for the minimum.
    /// </summary>
    private void ReadElement2DResultsConnection(IElement2D itemStruct, IList<IFemElement2D> femElements2D, IFemResultsProvider resultsProvider, int elementID)
    {
      try
      {
        IMember2DResultValue member2DResultValue;

        member2DResultsValue.TryGetValue(itemStruct.Id, out member2DResultValue);

        if (member2DResultValue == null)
        {
          member2DResultValue = new Member2DResultValue();
          member2DResultsValue.Add(itemStruct.Id, member2DResultValue);
        }
        float? rangeMax = new float?();
        float? rangeMin = new float?();
        int numSection = resultsProvider.GetNumSection(itemStruct);
        for (int isection = 0; isection < numSection; ++isection)
        {
          FEMIdent infoFEM = new FEMIdent(true);
          double Eplus = 0.0;
          resultsProvider.GetFEMIdent(itemStruct, isection, ref infoFEM);
          float? sectionExtreme = new float?();
          CombiDescription fceID = new CombiDescription(1);
          fceID.DescriptionType = CombiDescriptionType.Default;
          float[] results;
          resultsProvider.GetResultsVal(resultsProvider.ResultsSettings.TypeResults, itemStruct, infoFEM, Eplus, ref fceID, out results);
          if (results != null)
          {
            if (!sectionExtreme.HasValue)
              sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            else if (resultsProvider.ResultsSettings.ResultsSettingsGlobal.TypeExtremeMinMax == TypeExtremeMinMax.Minimum)
            {
              float? extreme = sectionExtreme;
              double valueForMin = results[resultsProvider.ResultsSettings.ActResultsProp.magnitude];
              if ((double)extreme.GetValueOrDefault() > valueForMin & extreme.HasValue)
                sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            }
            else
            {
              float? extreme = sectionExtreme;
              double valueForMax = results[resultsProvider.ResultsSettings.ActResultsProp.magnitude];
              if ((double)extreme.GetValueOrDefault() < valueForMax & extreme.HasValue)
                sectionExtreme = new float?(results[resultsProvider.ResultsSettings.ActResultsProp.magnitude]);
            }
            // Storage follows the same Inx and Inx2 keying as in ReadElement2DResults.
            if (resultsProvider.ResultsSettings.ResultsSettingsGlobal.Location == Results2DLocation.ElementCorner)
            {
              IElementResultValue elementResultValue;
              member2DResultValue.ElementResults.TryGetValue(infoFEM.Inx, out elementResultValue);

              if (elementResultValue == null)
                elementResultValue = new ElementResultValue();

              INodeResult nodeResult = new NodeResult();
              nodeResult.Idnode = infoFEM.Inx2;
              if (sectionExtreme.HasValue)
                nodeResult.Value = (double)sectionExtreme.Value;
              // Called only when results are non-null, so sectionExtreme has a value here.
              SetMinMaxValues(ref rangeMin, ref rangeMax, sectionExtreme.Value);

              elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);

              if (!member2DResultValue.ElementResults.ContainsKey(infoFEM.Inx))
                member2DResultValue.ElementResults.Add(infoFEM.Inx, elementResultValue);
            }
            else
            {
              INodeResult nodeResult = new NodeResult();
              nodeResult.Idnode = infoFEM.Inx2;
              if (sectionExtreme.HasValue)
                nodeResult.Value = (double)sectionExtreme.Value;

              IElementResultValue elementResultValue;
              member2DResultValue.ElementResults.TryGetValue(infoFEM.Inx, out elementResultValue);

              if (elementResultValue == null)
              {
                elementResultValue = new ElementResultValue();
                elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);
                member2DResultValue.ElementResults.Add(infoFEM.Inx, elementResultValue);
              }
              else
              {
                elementResultValue.NodeResults.Add(infoFEM.Inx2, nodeResult);
              }
              SetMinMaxValues(ref rangeMin, ref rangeMax, sectionExtreme.Value);
            }
          }
        }
        // If rangeMin stayed null because no strain exceeded 1E-09, MinValue keeps its previous
        // value; otherwise both bounds are only widened.
        if (rangeMin.HasValue && MinValue > (double)rangeMin.Value)
          MinValue = (double)rangeMin.Value;
        if (!rangeMax.HasValue || MaxValue >= (double)rangeMax.Value)
          return;
        MaxValue = (double)rangeMax.Value;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Widens the nullable range with one value. For DirectDesignStrain with magnitude 0, the
    /// minimum accepts only values above 1E-09 while the maximum accepts any value, so 0, 0.002 and
    /// 0.001 give a minimum of 0.001 and a maximum of 0.002, and the minimum stays null if no value
    /// passes. In all other cases the first value seeds both bounds and later values widen them.
    /// </summary>
    private void SetMinMaxValues(ref float? min, ref float? max, float minMax)
    {
      if (ResultsSettings.TypeResults == TypeResults.DirectDesignStrain && ResultsSettings.ActResultsProp.magnitude == 0)
      {
        if ((double)minMax > 1E-09)
        {
          if (!min.HasValue)
            min = new float?(minMax);
          else
          {
            float? bound = min;
            float valueForMin = minMax;
            if ((double)bound.GetValueOrDefault() > (double)valueForMin & bound.HasValue)
              min = new float?(minMax);
          }
        }
        if (!max.HasValue)
        {
          max = new float?(minMax);
        }
        else
        {
          float? bound = max;
          float valueForMax = minMax;
          if ((double)bound.GetValueOrDefault() >= (double)valueForMax || !bound.HasValue)
            return;
          max = new float?(minMax);
        }
      }
      else if (!min.HasValue)
      {
        min = new float?(minMax);
        max = new float?(minMax);
      }
      else
      {
        float? bound = min;
        float valueForMin = minMax;
        if ((double)bound.GetValueOrDefault() > (double)valueForMin & bound.HasValue)
          min = new float?(minMax);
        bound = max;
        float valueForMax = minMax;
        if ((double)bound.GetValueOrDefault() >= (double)valueForMax || !bound.HasValue)
          return;
        max = new float?(minMax);
      }
    }

    /// <summary>
    /// Clones each analysis-model node whose id is not yet in dictionaryNodes, so a node keeps its
    /// first stored position until ClearValues. With MeshDeformed set, the clone is shifted by its
    /// displacement: a node at (1, 0, 0) with displacement (0, 0, 0.01) is stored at (1, 0, 0.01).
    /// NodesDxyz must then hold an entry for every node id, and each node must implement both
    /// IModelItem and INode.
    /// </summary>
    private void PrepareResults(IList<IPoint3D> nodes, IFemResultsProvider resultsProvider)
    {
      IDictionary<int, IPoint3D> nodesDxyz = null;
      if (resultsProvider.ResultsSettings.ResultsSettingsGlobal.MeshDeformed)
        nodesDxyz = NodesDxyz;

      PrepareExtremes();
      for (int index = 0; index < nodes.Count; ++index)
      {
        if (!dictionaryNodes.ContainsKey((nodes[index] as IModelItem).Id))
        {
          INode node1 = (nodes[index] as INode).CreateClone();
          if (nodesDxyz != null)
          {
            IPoint3D displacement = nodesDxyz[(nodes[index] as IModelItem).Id];
            node1.X += displacement.X;
            node1.Y += displacement.Y;
            node1.Z += displacement.Z;
          }
          dictionaryNodes.Add((nodes[index] as IModelItem).Id, node1);
        }
      }
    }
    private class FEMIdentComparer : IEqualityComparer<FEMIdent>
    {
      public bool Equals(FEMIdent x, FEMIdent y)
      {
        return x.Equals(y);
      }

      public int GetHashCode(FEMIdent obj)
      {
        return 1;
      }
    }
  }
}
