using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A fastener grid through plates, or anchors into a concrete block, with its welds and the block.
  /// </summary>
  [DataContract]
  public class ConnectorGridData : ConnectionPartDataBase
  {
    [DataMember]
    public string AnchorBeamPlatePath { get; set; }

    [DataMember]
    public string AnchorPlatePath { get; set; }

    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public ItemType BlockType { get; set; }

    [DataMember]
    public string ConnectedPlatesPath { get; set; }

    [DataMember]
    public List<double> CoordSystem { get; set; }

    [DataMember]
    public DefinedBy DefinedBy { get; set; }

    [DataMember]
    public string ExistingBlockPath { get; set; }

    [DataMember]
    public Fastener FastenerType { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public WeldData FlangesWeld { get; set; }

    [DataMember]
    public string MainConnectedBeam { get; set; }

    [DataMember]
    public ConcreteBlockData NewConcreteBlock { get; set; }

    [DataMember]
    public PlateSideCode PlateSide { get; set; }

    [DataMember]
    public WeldData ShearLugWeld { get; set; }

    [DataMember]
    public WeldData WebWeld { get; set; }
  }
}
