using System.Collections.Generic;
using System.Runtime.Serialization;
using CI.Geometry2D;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// State of the analysis of one load case: the load share reached and the buckling factor.
  /// </summary>
  [DataContract]
  public class AnalysisCheckResData : BaseCheckResData
  {
    public AnalysisCheckResData()
    {
      Points = new List<Point2D>();
    }

    [DataMember]
    public string Message { get; set; }

    [DataMember]
    public bool SingularityDetected { get; set; }

    [DataMember]
    public IList<Point2D> Points { get; set; }

    [DataMember]
    public double AppliedLoadPercentage { get; set; }

    [DataMember]
    public double CriticalLoadCoeff { get; set; }

    [DataMember]
    public double MaxPlateEps { get; set; }

    [DataMember]
    public double MaxWeldEps { get; set; }
  }
}
