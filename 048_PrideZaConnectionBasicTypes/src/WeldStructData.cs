using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The welds to check, keyed by the weld id of the analysis model; a two-sided weld stands
  /// under the id of each side.
  /// </summary>
  public class WeldStructData
  {
    public IDictionary<int, IOpenWeld> ConnectionWelds { get; set; }
  }
}
