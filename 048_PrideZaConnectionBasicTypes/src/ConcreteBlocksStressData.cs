using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Stress data of the concrete blocks of one load case, keyed by the block's unique id.
  /// </summary>
  public class ConcreteBlocksStressData : Dictionary<int, ConcreteBlockStressData>
  {
  }
}
