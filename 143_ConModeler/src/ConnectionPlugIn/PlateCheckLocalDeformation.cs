using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Local deformation check of the plates of a member: the largest deformation against the limit given by the cross-section size.
  /// </summary>
  [DataContract]
  public class PlateCheckLocalDeformation : BaseCheckResData
  {
    public PlateCheckLocalDeformation()
    {
      Items = new List<int>();
    }

    [DataMember]
    public IList<int> Items { get; set; }

    [DataMember]
    public string MaterialName { get; set; }

    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public double Csize { get; set; }

    [DataMember]
    public double MaxDeformation { get; set; }

    [DataMember]
    public double MaxDeformationRatio { get; set; }

    [DataMember]
    public double LimitDeformation { get; set; }
  }
}
