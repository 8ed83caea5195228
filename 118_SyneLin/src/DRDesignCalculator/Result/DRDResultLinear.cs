/*
 * Wraps the base result reader so that callers pick a load case by its calculation case ID instead
 * of by position. Each query method turns the ID into a zero-based index with GetIndexCase and
 * hands it to the matching base method unchanged. The count and IDs of the load cases are loaded
 * lazily from the summary data on first use of NumberOfLoadCases or LoadCasesId. Loading happens
 * only when IsCreateSummaryProtection is true and a summary exists.
 */
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
  public class DRDResultLinear : DRDResult
  {
    /// <summary>
    /// Zero means the summary has not been read yet, or it held no load cases, so the getters try
    /// to load again on every access.
    /// </summary>
    private int numberOfLoadCases;
    /// <summary>
    /// Holds the load case IDs in summary order; only AssignSummary adds to it.
    /// </summary>
    readonly IList<int> loadCases;
    public DRDResultLinear(DRDResultProvider resultProvider, IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
      : base(resultProvider, analysisModel, nonconformities)
    {
      loadCases = new List<int>();
    }

    public int NumberOfLoadCases
    {
      get
      {
        // Lazy load: a failed or skipped load leaves the count at zero, so a later call can still
        // succeed once a summary is present.
        if (numberOfLoadCases == 0)
        {
          if (IsCreateSummaryProtection)
            AssignSummary();
        }
        return numberOfLoadCases;
      }
    }

    public IEnumerable<int> LoadCasesId
    {
      get
      {
        if (numberOfLoadCases == 0)
        {
          if (IsCreateSummaryProtection)
            AssignSummary();
        }
        // Returns the live list itself, so callers see an empty sequence if loading was skipped.
        return loadCases;
      }
    }

    public override string GetResultDir()
    {
      return GetResultDir(AnalysisModel);
    }

    public IEnumerable<MinMaxValue2D> GetMinMaxValue2D(Element2DValue value, Element2DValueType valueType,
      IEnumerable<MemberPart2D> parts, int calcCaseId)
    {
      // Every wrapper below follows this pattern: ID to position, then the base call with that
      // position.
      var index = GetIndexCase(calcCaseId);
      return base.GetMinMaxValue2D(value, valueType, parts, index);
    }

    public IEnumerable<MinMaxValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<IReinforcement2D> reinforcements,
      int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetMinMaxValue1D(value, reinforcements, index);
    }

    public IEnumerable<ResultElement2D> GetStresses2D(MemberPart2D part, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetStresses2D(part, index);
    }

    public IEnumerable<ResultElement2D> GetStresses2D(IEnumerable<IAnalysisElemBase> elements, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetStresses2D(elements, index);
    }

    public IEnumerable<ResultElement2D> GetStrains2D(MemberPart2D part, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetStrains2D(part, index);
    }

    public IEnumerable<ResultElement2D> GetStrains2D(IEnumerable<IAnalysisElemBase> elements, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetStrains2D(elements, index);
    }

    public IEnumerable<ResultElement2D> GetInternalForces2D(MemberPart2D part, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetInternalForces2D(part, index);
    }

    public IEnumerable<ResultElement1D> GetInternalForces1D(IReinforcement2D reinforcement, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetInternalForces1D(reinforcement, index);
    }

    public IEnumerable<ResultElement1D> GetInternalForces1D(ITendon2D tendon, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetInternalForces1D(tendon, index);
    }

    public IEnumerable<ResultElement1D> GetStrains1D(IReinforcement2D reinforcement, int calcCaseId)
    {
      int index = GetIndexCase(calcCaseId);
      return base.GetStrains1D(reinforcement, index);
    }

    public IEnumerable<ResultElement1D> GetStrains1D(ITendon2D tendon, int calcCaseId)
    {
      int index = GetIndexCase(calcCaseId);
      return base.GetStrains1D(tendon, index);
    }

    public IEnumerable<ResultElement1D> GetStresses1D(IReinforcement2D reinforcement, int calcCaseId)
    {
      int index = GetIndexCase(calcCaseId);
      return base.GetStresses1D(reinforcement, index);
    }

    public IEnumerable<ResultElement1D> GetStresses1D(ITendon2D tendon, int calcCaseId)
    {
      int index = GetIndexCase(calcCaseId);
      return base.GetStresses1D(tendon, index);
    }

    public IEnumerable<ResultNode> GetDeformationNodes(MemberPart2D part, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetDeformationNodes(part, index);
    }

    public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<IPoint3D> nodes, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetDeformationNodes(nodes, index);
    }

    public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<int> nodeIds, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetDeformationNodes(nodeIds, index);
    }

    public IEnumerable<ResultNode> GetDeformationPoints(MemberPart2D part, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetDeformationPoints(part, index);
    }

    public IEnumerable<ResultNode> GetDeformationPoints(IEnumerable<IVertex> points, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetDeformationPoints(points, index);
    }

    public IEnumerable<ResultNode> GetSupportReaction(Support2D support, int supportIndex, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetSupportReaction(support, supportIndex, index);
    }

    public InternalForce GetSupportReactionResult(IEnumerable<Support2D> supports, System.Windows.Point point, int calcCaseId)
    {
      var index = GetIndexCase(calcCaseId);
      return base.GetSupportReactionResult(supports, point, index);
    }

    private int GetIndexCase(int calcCaseId)
    {
      // Position of the ID in LoadCases, or -1 when the ID is absent; with LoadCases holding 5, 7
      // and 9, ID 7 gives 1. The list is rebuilt on each call, so lookups cost linear time.
      return LoadCases.ToList().IndexOf(calcCaseId);
    }
    private void AssignSummary()
    {
      // Without a summary nothing is read and the count stays zero.
      if (_Summary == null)
        return;

      Int64BlockReader blRd = new Int64BlockReader();
      // Positions the reader at the named block in the summary's element catalog.
      blRd.Seek(_Summary.ElmCatalog.GetBlockPosition(ResourceStrings.GetText(1348)));

      long[] count = new long[1];
      // The block's first value is the number of load cases.
      blRd.LongRead(count, 0, 1);
      numberOfLoadCases = (int)count[0];

      // The buffer holds count * 2 + 1 longs; for 3 cases it reads 7 values.
      long[] lcNumber = new long[numberOfLoadCases * 2 + 1];
      int readCount = blRd.LongRead(lcNumber, 0, numberOfLoadCases * 2 + 1);

      for (int oo = 0; oo < numberOfLoadCases; oo++)
      {
        // IDs sit at odd positions 1, 3, 5 and so on; the values between them are not used here.
        loadCases.Add((int)lcNumber[1 + 2 * oo]);
      }

      // Releases the reader once the block has been consumed.
      blRd.Release();
    }

    protected override int GetNumIndexes()
    {
      // Reports the number of indexable cases from LoadCases, the same sequence GetIndexCase
      // searches.
      return LoadCases.Count();
    }
  }
}
