using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Strain check of a plate: the largest plastic strain and stress over its items.
  /// </summary>
  [DataContract]
  public class PlateCheckResData : BaseCheckResData
  {
    public PlateCheckResData()
    {
      Items = new List<int>();
    }

    [DataMember]
    public IList<int> Items { get; set; }

    [DataMember]
    public string MaterialName { get; set; }

    [DataMember]
    public bool IsDissipativeItem { get; set; }

    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public double LimitPlasticStrain { get; set; }

    [DataMember]
    public double MaterialDesignFy { get; set; }

    [DataMember]
    public double MaterialFy { get; set; }

    [DataMember]
    public double MaterialFu { get; set; }

    [DataMember]
    public double MaterialFyGammaOv { get; set; }

    [DataMember]
    public double Gammash { get; set; }

    [DataMember]
    public double Gammaov { get; set; }

    [DataMember]
    public double MaxStrain { get; set; }

    [DataMember]
    public double MaxStress { get; set; }

    [DataMember]
    public double ContactStress { get; set; }
  }
}
