using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Stresses and criteria of the welds of one load case, keyed by the weld id.
  /// </summary>
  public class WeldResultValues
  {
    public IDictionary<int, WeldStressValuesElements> WeldStresses { get; set; }

    public IDictionary<int, WeldCriteriaValuesElements> WeldCriteria { get; set; }
  }
}
