using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Stresses of the finite elements of one weld, keyed by the element id.
  /// </summary>
  public class WeldStressValuesElements : Dictionary<int, WeldStressValuesElement>
  {
  }
}
