using CI.BasicTypes;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SyneLin.DRDesignCalculator.Result
{
  /// <summary>
  /// Serviceability result for one model type. It keeps per-index caches of check extremes for 1D,
  /// 1D2, 2D and node values on top of the non-linear result.
  /// </summary>
  public class DRDResultModelSLS : DRDResultNonLinear
  {
    /// <summary>
    /// The keys of all four dictionaries are check location indices.
    /// </summary>
    private readonly IDictionary<int, CheckMinMaxValuesElement1D2> _checkMinMaxValuesElement1D2;
    private readonly IDictionary<int, CheckMinMaxValuesElement2D> _checkMinMaxValuesElement2D;
    private readonly IDictionary<int, CheckMinMaxValuesElement1D> _checkMinMaxValuesElement1D;
    private readonly IDictionary<int, CheckMinMaxValuesNode> _checkMinMaxValuesNode;
    private readonly ModelType _model;

    /// <summary>
    /// Type of serviceblity check.
    /// </summary>
    public enum ModelType
    {
      LongShort,
      ShortShort,
    }

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="resultProvider">result provider for this result.</param>
    /// <param name="calcCase">active calculation case for the result.</param>
    /// <param name="model">Model nameining type.</param>
    /// <param name="analysisModel">Analysis model.</param>
    /// <param name="nonconformities">nonconformities found by the calculation</param>
    public DRDResultModelSLS(DRDResultProvider resultProvider, DRCalcCase calcCase, ModelType model, AnalysisModel.IAnalysisModel analysisModel, DRModel2DNonConformities nonconformities)
      : base(resultProvider, calcCase, analysisModel, nonconformities, SolverCalculationMethod.NonLinear)
    {
      _model = model;
      _checkMinMaxValuesElement1D = new Dictionary<int, CheckMinMaxValuesElement1D>();
      _checkMinMaxValuesElement2D = new Dictionary<int, CheckMinMaxValuesElement2D>();
      _checkMinMaxValuesElement1D2 = new Dictionary<int, CheckMinMaxValuesElement1D2>();
      _checkMinMaxValuesNode = new Dictionary<int, CheckMinMaxValuesNode>();
    }

    /// <summary>
    /// <see cref="DRDResultNonLinear.CreateSerializable"/>
    /// </summary>
    /// <returns></returns>
    internal override DRDResultSerializable CreateSerializable()
    {
      // The serializable form created here is specific to this result type.
      return new DRDResultModelSLSSerializable();
    }

    internal IDictionary<int, CheckMinMaxValuesElement1D2> CheckMinMaxValuesElement1D2 => _checkMinMaxValuesElement1D2;
    internal IDictionary<int, CheckMinMaxValuesElement2D> CheckMinMaxValuesElement2D => _checkMinMaxValuesElement2D;
    internal IDictionary<int, CheckMinMaxValuesElement1D> CheckMinMaxValuesElement1D => _checkMinMaxValuesElement1D;
    internal IDictionary<int, CheckMinMaxValuesNode> CheckMinMaxValuesNode => _checkMinMaxValuesNode;

    /// <summary>
    /// Gets model naming type.
    /// </summary>
    public ModelType Model => _model;


    /// <summary>
    /// Gets instance of result provider of this result.
    /// </summary>
    public DRDResultProvider ResultProvider => (DRDResultProvider)base.ResultProvider;

    /// <summary>
    /// Closes the result and activates the analysis model. This method must be called, when we want to activate the sourve model.
    /// </summary>
    public override void Close()
    {
      // All four caches are emptied before the model is activated. A later Get call creates a new,
      // empty container for its index.
      _checkMinMaxValuesElement1D.Clear();
      _checkMinMaxValuesElement2D.Clear();
      _checkMinMaxValuesElement1D2.Clear();
      _checkMinMaxValuesNode.Clear();
      ActivateModel();
    }

    /// <summary>
    /// <see cref="DRDResultNonLinear.GetResultDir"/>
    /// </summary>
    /// <returns></returns>
    public override string GetResultDir()
    {
      // The directory depends on both the calculation case and the model type. This keeps
      // LongShort and ShortShort results of the same case apart.
      return ResultProvider.Data.GetCalcCaseDir(CalcCase, SlsModelCollection.GetModelTypeText(Model));
    }

    /// <summary>
    /// <see cref="DRDResultNonLinear.CalculateAllExtremes"/>
    /// </summary>
    /// <param name="data"></param>
    /// <param name="cancelToken"></param>
    public override void CalculateAllExtremes(IEnumerable<object> data, System.Threading.CancellationTokenSource cancelToken)
    {
      // A null sequence leaves all cached minima and maxima as they are.
      if (data == null)
      {
        return;
      }
      // The last check location is used as the cache key for every value. For example, with
      // CheckLocationCount 3 the minima and maxima are kept under index 2. With CheckLocationCount
      // 0 the key becomes -1.
      int noCheckLocation = CheckLocationCount - 1;
      // Deleted walls are left out, so their values do not take part in the 2D and node extremes.
      IEnumerable<Wall2D> walls = ResultProvider.Data.Model.Model2D.MemberParts.OfType<Wall2D>().Where(wall => !wall.Deleted);
      IEnumerable<IReinforcement2D> reinforcements = ResultProvider.Data.Model.Model2D.Reinforcements;
      foreach (CheckValue1D value in data.OfType<CheckValue1D>())
      {
        // The returned dictionary is not used here. The call is made so that the container for
        // this index computes and caches its minima and maxima.
        IDictionary<string, IEnumerable<CheckMinMaxValue1D>> tmp = GetCheckMinMaxValue1D(value, reinforcements, noCheckLocation);
        // Cancellation is checked only after a value has been processed. The values done so far
        // stay cached when OperationCanceledException is thrown.
        CancellationToken token = cancelToken.Token;
        token.ThrowIfCancellationRequested();
      }
      foreach (CheckValue2D value in data.OfType<CheckValue2D>())
      {
        // 2D extremes are always computed in integration points when called from here.
        _ = GetCheckMinMaxValue2D(value, Element2DValueType.InItegrationPoints, walls, noCheckLocation);
        CancellationToken token = cancelToken.Token;
        token.ThrowIfCancellationRequested();
      }
      // Only the 1D2 values are filtered by model type. Those whose GroupNo differs from Model are
      // skipped, while 1D, 2D and node values are taken whatever their group.
      foreach (CheckValue1D2 value in data.OfType<CheckValue1D2>().Where(c2 => c2.GroupNo == Model))
      {
        _ = GetCheckMinMaxValue1D2(value, reinforcements, noCheckLocation);
        CancellationToken token = cancelToken.Token;
        token.ThrowIfCancellationRequested();
      }
      foreach (CheckValueNode value in data.OfType<CheckValueNode>())
      {
        _ = GetCheckMinMaxValueNode(value, walls, noCheckLocation);
        CancellationToken token = cancelToken.Token;
        token.ThrowIfCancellationRequested();
      }
    }

    /// <summary>
    /// Get minimum and maxmimum value 
    /// </summary>
    /// <param name="value">The value over which the min and max should evaluated</param>
    /// <param name="reinforcements"></param>
    /// <param name="index">The index of checked value - should be 0 or higher. If e.g. If you need to get the value for > of the index 0 from CS2</param>
    /// <returns></returns>
    public IDictionary<string, IEnumerable<CheckMinMaxValue1D>> GetCheckMinMaxValue1D(CheckValue1D value, IEnumerable<IReinforcement2D> reinforcements, int index)
    {
      // One container exists per index. It is created on first request and reused afterwards, so
      // repeated calls with the same index share cached values.
      if (!_checkMinMaxValuesElement1D.TryGetValue(index, out CheckMinMaxValuesElement1D checkMinMaxValuesElement))
      {
        checkMinMaxValuesElement = new CheckMinMaxValuesElement1D(this, index);
        _checkMinMaxValuesElement1D.Add(index, checkMinMaxValuesElement);
      }
      return checkMinMaxValuesElement.GetValues(value, reinforcements);
    }

    /// <summary>
    /// Remove from calculation value so that min and max value is removed as well.
    /// </summary>
    /// <param name="value">Value which should be removed.</param>
    public void RemoveCheckMinMaxValue1D(CheckValue1D value)
    {
      // The value is removed from the container of every index, not only one. The result is saved
      // once, after all indices have been updated.
      foreach (KeyValuePair<int, CheckMinMaxValuesElement1D> element in _checkMinMaxValuesElement1D)
      {
        element.Value.RemoveValues(value);
      }

      SaveResult();
    }

    /// <summary>
    /// Get minimum and maxmimum value 
    /// </summary>
    /// <param name="value">The value over which the min and max should evaluated</param>
    /// <param name="valueType"></param>
    /// <param name="parts"></param>
    /// <param name="index">The index of checked value - should be 0 or higher. If e.g. If you need to get the value for > of the index 0 from CS2</param>
    /// <returns></returns>
    public IDictionary<string, IEnumerable<CheckMinMaxValue2D>> GetCheckMinMaxValue2D(CheckValue2D value, Element2DValueType valueType, IEnumerable<SyneLin.DRDesign.MemberPart2D> parts, int index)
    {
      if (!_checkMinMaxValuesElement2D.TryGetValue(index, out CheckMinMaxValuesElement2D checkMinMaxValuesElement))
      {
        checkMinMaxValuesElement = new CheckMinMaxValuesElement2D(this, index);
        _checkMinMaxValuesElement2D.Add(index, checkMinMaxValuesElement);
      }
      return checkMinMaxValuesElement.GetValues(value, valueType, parts);
    }

    /// <summary>
    /// Remove from calculation value so that min and max value is removed as well.
    /// </summary>
    /// <param name="value">Value which should be removed.</param>
    public void RemoveCheckMinMaxValue2D(CheckValue2D value)
    {
      // The value is removed from every index before the single save.
      foreach (KeyValuePair<int, CheckMinMaxValuesElement2D> element in _checkMinMaxValuesElement2D)
      {
        element.Value.RemoveValues(value);
      }

      SaveResult();
    }

    /// <summary>
    /// Get minimum and maxmimum value 
    /// </summary>
    /// <param name="value">The value over which the min and max should evaluated</param>
    /// <param name="reinforcements"></param>
    /// <param name="index">The index of checked value - should be 0 or higher. If e.g. If you need to get the value for > of the index 0 from CS2</param>
    /// <returns></returns>
    public IDictionary<string, IEnumerable<CheckMinMaxValue1D>> GetCheckMinMaxValue1D2(CheckValue1D2 value, IEnumerable<IReinforcement2D> reinforcements, int index)
    {
      if (!_checkMinMaxValuesElement1D2.TryGetValue(index, out CheckMinMaxValuesElement1D2 checkMinMaxValuesElement))
      {
        checkMinMaxValuesElement = new CheckMinMaxValuesElement1D2(this, index);
        _checkMinMaxValuesElement1D2.Add(index, checkMinMaxValuesElement);
      }
      return checkMinMaxValuesElement.GetValues(value, reinforcements);
    }

    /// <summary>
    /// Remove from calculation value so that min and max value is removed as well.
    /// </summary>
    /// <param name="value">Value which should be removed.</param>
    public void RemoveCheckMinMaxValue1D2(CheckValue1D2 value)
    {
      // The value is removed from every index before the single save.
      foreach (KeyValuePair<int, CheckMinMaxValuesElement1D2> element in _checkMinMaxValuesElement1D2)
      {
        element.Value.RemoveValues(value);
      }

      SaveResult();
    }

    /// <summary>
    /// Get minimum and maxmimum value 
    /// </summary>
    /// <param name="value">The value over which the min and max should evaluated</param>
    /// <param name="parts">parts of checked value.</param>
    /// <param name="index">The index of checked value - should be 0 or higher. If e.g. If you need to get the value for > of the index 0 from CS2</param>
    /// <returns></returns>
    public IDictionary<string, IEnumerable<CheckMinMaxValueNode>> GetCheckMinMaxValueNode(CheckValueNode value, IEnumerable<SyneLin.DRDesign.MemberPart2D> parts, int index)
    {
      // Collects the extremes over the given parts. It shares its container per index with the
      // single-node overload below.
      if (!_checkMinMaxValuesNode.TryGetValue(index, out CheckMinMaxValuesNode checkMinMaxValuesElement))
      {
        checkMinMaxValuesElement = new CheckMinMaxValuesNode(this, index);
        _checkMinMaxValuesNode.Add(index, checkMinMaxValuesElement);
      }
      return checkMinMaxValuesElement.CollectMinMaxNodes(value, parts);
    }

    /// <summary>
    /// Get minimum and maxmimum value 
    /// </summary>
    /// <param name="value">The value over which the min and max should evaluated</param>
    /// <param name="valueNode"></param>
    /// <param name="index">The index of checked value - should be 0 or higher. If e.g. If you need to get the value for > of the index 0 from CS2</param>
    /// <returns></returns>
    public CheckMinMaxValueNode GetCheckMinMaxValueNode(CheckValueNode value, CheckMinMaxValueNode valueNode, int index)
    {
      // Returns a single minimum or maximum node for the given node, instead of the whole
      // collection.
      if (!_checkMinMaxValuesNode.TryGetValue(index, out CheckMinMaxValuesNode checkMinMaxValuesElement))
      {
        checkMinMaxValuesElement = new CheckMinMaxValuesNode(this, index);
        _checkMinMaxValuesNode.Add(index, checkMinMaxValuesElement);
      }
      return checkMinMaxValuesElement.FindMinMaxNode(value, valueNode);
    }

    /// <summary>
    /// Remove from calculation value so that min and max value is removed as well.
    /// </summary>
    /// <param name="value">Value which should be removed.</param>
    public void RemoveCheckMinMaxValueNode(CheckValueNode value)
    {
      // Node values are removed from every index before the single save.
      foreach (KeyValuePair<int, CheckMinMaxValuesNode> element in _checkMinMaxValuesNode)
      {
        element.Value.RemoveNodeValues(value);
      }

      SaveResult();
    }

    /// <summary>
    /// <see cref="DRDResultNonLinear.ChangeCalcCase"/>
    /// </summary>
    /// <param name="calcCase"></param>
    public override void ChangeCalcCase(DRCalcCase calcCase)
    {
      // The base call runs first, so the new calculation case is set before the cached containers
      // are refreshed. The containers stay in their dictionaries and keep their index; only their
      // values are refreshed.
      base.ChangeCalcCase(calcCase);

      foreach (KeyValuePair<int, CheckMinMaxValuesElement1D> checkMinMaxValueElement in _checkMinMaxValuesElement1D)
      {
        checkMinMaxValueElement.Value.Refresh(null);
      }
      foreach (KeyValuePair<int, CheckMinMaxValuesElement2D> checkMinMaxValueElement in _checkMinMaxValuesElement2D)
      {
        checkMinMaxValueElement.Value.Refresh(null);
      }
      foreach (KeyValuePair<int, CheckMinMaxValuesElement1D2> checkMinMaxValueElement in _checkMinMaxValuesElement1D2)
      {
        checkMinMaxValueElement.Value.Refresh(null);
      }
      foreach (KeyValuePair<int, CheckMinMaxValuesNode> checkMinMaxValueNode in _checkMinMaxValuesNode)
      {
        checkMinMaxValueNode.Value.Refresh(null);
      }
    }
  }
}
