using System.Collections.Generic;
using System.Runtime.Serialization;
using CI.Geometry2D;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Stiffness of a member's joint for one load component: the loading curve, the stiffnesses and the classification.
  /// </summary>
  [DataContract]
  public class StiffnessChekData : BaseCheckResData
  {
    /// <summary>
    /// Load component a stiffness row is evaluated for.
    /// </summary>
    public enum LoadComponent
    {
      N,
      Nx,
      Mx,
      My,
      Mz
    }

    public StiffnessChekData()
    {
      Points = new List<Point2D>();
    }

    [DataMember]
    public string Component { get; set; }

    [DataMember]
    public LoadComponent ComponentId { get; set; }

    [DataMember]
    public string KyzClassification { get; set; }

    [DataMember]
    public IList<Point2D> Points { get; set; }

    [DataMember]
    public double Nx { get; set; }

    [DataMember]
    public double NxStart { get; set; }

    [DataMember]
    public double Dx { get; set; }

    [DataMember]
    public double Kx { get; set; }

    [DataMember]
    public double MxStart { get; set; }

    [DataMember]
    public double MyStart { get; set; }

    [DataMember]
    public double MzStart { get; set; }

    [DataMember]
    public double Myz { get; set; }

    [DataMember]
    public double Ryz { get; set; }

    [DataMember]
    public double RyzCapacity { get; set; }

    [DataMember]
    public double Kyz { get; set; }

    [DataMember]
    public double Sjini { get; set; }

    [DataMember]
    public double KyzLimitRigid { get; set; }

    [DataMember]
    public double KyzLimitPinned { get; set; }

    [DataMember]
    public double TheoreticalLength { get; set; }

    [DataMember]
    public double NMjrd { get; set; }

    [DataMember]
    public double NMcrd { get; set; }
  }
}
