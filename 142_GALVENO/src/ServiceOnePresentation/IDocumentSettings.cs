using GALVENO.Results;

namespace GALVENO.ServiceOnePresentation
{
  /// <summary>
  /// What the steel service's design document prints: the chapters it takes in, the extremes of
  /// the internal forces for members and groups, and where along a member the check is reported
  /// (125's SteelServiceOneViewModel reads it when it writes the document).
  /// </summary>
  public interface IDocumentSettings
  {
    bool ListCSSSummaryEx { get; set; }

    bool DesignGroupEx { get; set; }

    bool BucklingLengthsEx { get; set; }

    bool InternalForcesEx { get; set; }

    bool DeformationsEx { get; set; }

    ResultsExtreme TypeExtremeProtocolMember { get; set; }

    ResultsExtreme TypeExtremeProtocolGroup { get; set; }

    ValueSelectionCheckType TypeLocationProtocol { get; set; }

    bool OverallCheckEx { get; set; }

    bool StrengthCheckEx { get; set; }

    bool StabilityCheckEx { get; set; }

    bool DeflectionCheckEx { get; set; }

    bool EnableBOMDocumentChapter { get; set; }
  }
}
