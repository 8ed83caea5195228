using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A load case applied to a connection model: the forces on its beam segments.
  /// </summary>
  public class ConnectionCalcCase : IConnectionCalcCase
  {
    public ConnectionCalcCase()
    {
      ForcesOnSegments = new List<InternalForceOnSegmentData>();
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public CalcCaseLoadType CalcCaseType { get; set; }

    public IConnectionModel Model { get; set; }

    public IList<InternalForceOnSegmentData> ForcesOnSegments { get; set; }
  }
}
