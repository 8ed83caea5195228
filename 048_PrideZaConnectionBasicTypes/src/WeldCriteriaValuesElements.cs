using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Criteria of the finite elements of one weld, keyed by the element id.
  /// </summary>
  public class WeldCriteriaValuesElements : Dictionary<int, WeldCriteriaValuesElement>
  {
  }
}
