using System.Runtime.Serialization;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Parameters of the operation that makes a dissipative zone: the paths of its plates and
  /// members, comma separated, and the zone's design values.
  /// </summary>
  [DataContract]
  public class DissipativeItemCommandData : ConnectionCmdData
  {
    [DataMember]
    public string DissipativePartPaths { get; set; }

    [DataMember]
    public IDissipativeZoneDesignValues Setting { get; set; }
  }
}
