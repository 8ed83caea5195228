using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections
{
  /// <summary>
  /// Shared state of one script run that builds a connection model: the current operation and
  /// its part numbering, materials, cross-sections and connectors by name, and the issues found.
  /// </summary>
  public interface IScriptExecutionContext
  {
    double DefaultBeamSegmentLength { get; set; }

    double MaxDiameterCHS { get; set; }

    int SupportedMemberId { get; set; }

    INonConformityIssues NonConformityIssues { get; set; }

    ISet<int> DeactivatedBeams { get; }

    int DivisionCylindricalTubes { get; }

    int DivisionRectangularTubes { get; }

    IMatrix44 ConnectionPointLCS { get; set; }

    IConnectorProperties GetConnectorByName(string connectorName);

    IMaterial GetMaterialByName(string materialName);

    ICrossSection GetCrossSectionByName(string cssName, string materialName);

    IMaterial GetMaterialByType(MaterialType materialType);

    PreferredRounding GetPreferredRounding();

    void BeginOperation(int operationId);

    int GetPartId();

    /// <summary>The ratio of a member's default length to its largest section dimension (the analysis setup's).</summary>
    double MemberLengthRatio { get; }

    /// <summary>Clears the nonconformities and the script state before the model is built again.</summary>
    void Reset();

    /// <summary>The id of the operation that the builder runs now, which its errors are recorded against.</summary>
    int LastExecutedCommand { get; set; }

    /// <summary>The issues found in this run (the list of <see cref="NonConformityIssues"/>).</summary>
    ICollection<INonConformityIssue> NonConformities { get; }
  }
}
