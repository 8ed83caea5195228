using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The plate of an end plate: how it is sized, its offsets beyond the member and the corners' radii.
  /// </summary>
  [DataContract]
  public class EndPlateDataBase : PlateDataBase
  {
    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public double HeightOfWeldedEp { get; set; }

    [DataMember]
    public double HorizontalShift { get; set; }

    [DataMember]
    public double InnerRadius { get; set; }

    [DataMember]
    public double OffsetBottom { get; set; }

    [DataMember]
    public double OffsetLeft { get; set; }

    [DataMember]
    public double OffsetRight { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public double OuterRadius { get; set; }

    [DataMember]
    public PlateSizeMethodTypes PlateSizeMethod { get; set; }

    [DataMember]
    public double WidthOfWeldedEp { get; set; }
  }
}
