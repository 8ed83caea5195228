using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The weld results per load case, keyed by the load case id; LoadCases names the cases that
  /// have results.
  /// </summary>
  public class WeldLoadData
  {
    public IDictionary<int, string> LoadCases { get; set; }

    public IDictionary<int, WeldResultValues> WeldResultValuesLoadCases { get; set; }
  }
}
