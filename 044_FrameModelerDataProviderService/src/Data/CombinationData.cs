using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A combination of load cases: the factor of each load case, by its id.
  /// </summary>
  [DataContract]
  public class CombinationData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public Dictionary<int, double> Items { get; set; } = new Dictionary<int, double>();
  }
}
