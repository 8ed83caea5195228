using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Internal forces acting on one beam segment of a connection, at the segment's begin or end.
  /// </summary>
  [DataContract]
  public class InternalForceOnSegmentData
  {
    [DataMember]
    public int BeamSegmentId { get; set; }

    [DataMember]
    public InternalForcesPosition Position { get; set; }

    [DataMember]
    public double N { get; set; }

    [DataMember]
    public double Qy { get; set; }

    [DataMember]
    public double Qz { get; set; }

    [DataMember]
    public double Mx { get; set; }

    [DataMember]
    public double My { get; set; }

    [DataMember]
    public double Mz { get; set; }
  }
}
