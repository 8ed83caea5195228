using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Result of an anchor check: the anchor's forces, resistances and unity checks, and what
  /// decides which anchorage checks apply to it.
  /// </summary>
  public interface IAnchorCheckResData : IBaseCheckResData
  {
    CodeType CodeType { get; set; }
    AnchorType AnchorType { get; set; }
    ShearForceTransferMethods ShearForceTransfer { get; set; }
    bool Asd { get; set; }
    bool CanAnchorsBeChecked { get; set; }
    bool Detailing { get; set; }

    /// <summary>
    /// Forces per load case keyed by load case ID.
    /// </summary>
    IDictionary<int, float[]> ForcesAllLoadCases { get; set; }
    double BoltTensionForce { get; set; }
    double BoltShearForce { get; set; }
    double BoltMomentForce { get; set; }
    double BoltTensionResistance { get; set; }
    double BearingResistance { get; set; }
    double BoltShearResistanceAnchor { get; set; }
    double CompressionResistance { get; set; }
    double MomentResistance { get; set; }
    double InteractionTensionShear { get; set; }

    double UnityCheckTensionMax { get; set; }
    double UnityCheckShearMax { get; set; }
    bool ConcreteConeCheckInTensionFailed { get; set; }
    bool ConcreteConeCheckInShearFailed { get; set; }
    BasePlateContactType BasePlateContactType { get; set; }

    bool AreBasePlatesAnchorsOfSameType { get; set; }
  }
}
