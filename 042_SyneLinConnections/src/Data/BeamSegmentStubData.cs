using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A stub: a short piece of a member's cross-section welded or bolted to another member, or its plates alone.
  /// </summary>
  [DataContract]
  public class BeamSegmentStubData : ConnectionPartDataBase
  {
    [DataMember]
    public string CrossSectionType { get; set; }

    [DataMember]
    public double EccentricityBeginY { get; set; }

    [DataMember]
    public double EccentricityBeginZ { get; set; }

    [DataMember]
    public bool ExplodeToPlates { get; set; }

    [DataMember]
    public double InclinationBottom { get; set; }

    [DataMember]
    public double InclinationLeft { get; set; }

    [DataMember]
    public double InclinationRight { get; set; }

    [DataMember]
    public double InclinationTop { get; set; }

    [DataMember]
    public Plate2PlateData Plate2Plate { get; set; }

    [DataMember]
    public StubProfileType ProfileType { get; set; }

    [DataMember]
    public double StubPltThickness { get; set; }

    /// <summary>The plate data of the stub's plate-to-plate joint, which its plate editor data stands in.</summary>
    public PlateDataBase CreatePlateFromStub()
    {
      return Plate2Plate;
    }
  }
}
