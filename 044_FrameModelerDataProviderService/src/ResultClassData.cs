using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.StructModel.Loading;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// A class of results: its name, its kind and its items.
  /// </summary>
  [DataContract]
  public class ResultClassData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public List<ResultClassItem> ListItem { get; set; } = new List<ResultClassItem>();

    [DataMember]
    public TypeResultsClass TypeResultClass { get; set; }
  }
}
