using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A part of the connection model (plate, weld, beam, grid, block ...). Id is the part's id
  /// within its operation; OCSId is the model-wide key under which the repository holds it and
  /// UniqueId the id by which results and reports name it.
  /// </summary>
  public interface IConnectionPart
  {
    int Id { get; set; }

    int OCSId { get; set; }

    int UniqueId { get; }

    string Name { get; set; }

    int OperationId { get; set; }

    /// <summary>Which of the parts that one operation makes this is.</summary>
    int OperationSubId { get; set; }

    IMatrix44 LCS { get; }

    IMaterial Material { get; set; }

    /// <summary>
    /// Whether the part takes part in the analysis (the scene, the checks and the model checker
    /// pass over a part that is not).
    /// </summary>
    bool IsValidForAnalysis { get; set; }
  }
}
