using System.Runtime.Serialization;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Design values of a dissipative zone: the strain hardening (overstrength) factor γsh, whether
  /// it is applied, and the connection coefficient, which is at least γsh.
  /// </summary>
  [DataContract]
  public class DissipativeZoneSetting : IDissipativeZoneDesignValues
  {
    [DataMember]
    public bool ApplyStrainHardening { get; set; }

    [DataMember]
    public double StrainHardeningFactor { get; set; }

    [DataMember]
    public double ConnectionCoeff { get; set; }
  }
}
