using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using System.Windows.Media.Media3D;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Fatigue check of a plate section or a weld: its stress ranges along the section line.
  /// </summary>
  [DataContract]
  public class FatigueCheckResData : BaseCheckResData
  {
    /// <summary>
    /// Data copy from FatigueCheckResData object (from) to FatigueCheckResData object (to).
    /// </summary>
    public static void Copy(FatigueCheckResData from, FatigueCheckResData to)
    {
      to.CopyPropertiesFrom(from);
    }

    public FatigueCheckResData()
    {
      PlateUID = new List<int>();
      SectionLine = new List<List<Point3D>>();
      StressDiagram = new List<double[]>();
      StressDiagramTau = new List<double[]>();
    }

    [DataMember]
    public IList<int> PlateUID { get; set; }

    [DataMember]
    public int ReferencedUID { get; set; }

    [DataMember]
    public int OriginId { get; set; }

    [DataMember]
    public WeldTypeCode WeldType2 { get; set; }

    [DataMember]
    public string PlateName { get; set; }

    [DataMember]
    public string JoinedItemName { get; set; }

    [DataMember]
    public List<List<Point3D>> SectionLine { get; set; }

    [DataMember]
    public List<double[]> StressDiagram { get; set; }

    [DataMember]
    public List<double[]> StressDiagramTau { get; set; }

    [DataMember]
    public double DesignedThickness { get; set; }

    [DataMember]
    public double Length { get; set; }

    [DataMember]
    public double N { get; set; }

    [DataMember]
    public double Qy { get; set; }

    [DataMember]
    public double Qz { get; set; }

    [DataMember]
    public double NormalStress { get; set; }

    [DataMember]
    public double NormalStress2 { get; set; }

    [DataMember]
    public double ShearStress { get; set; }

    [DataMember]
    public double ShearStress2 { get; set; }
  }
}
