/*
 * Holds the on/off switches and selection settings that control a steel-check document. The
 * constructor fills in the defaults. Every Boolean switch starts on except ListBeamsSummaryEx. The
 * member and group extremes start at FrameMax and Min, and the location setting starts at Longest.
 * GetShallowCopy gives callers a second instance with the same field values, so they can keep a
 * snapshot of the settings or edit a copy.
 */
using CI.DataModel;
using GALVENO.Results;
using System;

namespace GALVENO.ServiceOnePresentation
{
  public class DocumentSettings : IDocumentSettings, ICopyable
  {
    public DocumentSettings()
    {
      ProjectDataEx = true;
      ListBeamsSummaryEx = false;
      ListCSSSummaryEx = true;
      CombinationsEx = true;
      DesignGroupEx = true;
      CssDetailEx = true;

      DesignOptionsProvisionsEx = true;
      SteelSetupProvisionsEx = true;
      DeflectionOptionsEx = true;
      DesignDataEx = true;
      LateralRestraintsEx = true;
      NormalRestrasintsEx = true;
      BucklingLengthsEx = true;
      LateralSegmentsEx = true;
      NormalSegmentsEx = true;
      OpeningsEx = true;
      NotchesEx = true;

      InternalForcesEx = true;
      DeformationsEx = true;
      // Member and group protocols start with different extremes: the member protocol uses
      // FrameMax and the group protocol uses Min.
      TypeExtremeProtocolMember = ResultsExtreme.FrameMax;
      TypeExtremeProtocolGroup = ResultsExtreme.Min;
      OverallCheckEx = true;
      StrengthCheckEx = true;
      StabilityCheckEx = true;
      DeflectionCheckEx = true;

      // This sets the backing field directly, which has the same effect as using the property,
      // because TypeLocationProtocol only reads and writes this field.
      typeLocationProtocol = ValueSelectionCheckType.Longest;
      MaterialEx = true;
      EnableBOMDocumentChapter = true;
    }

    public Boolean ProjectDataEx { get; set; }

    public Boolean ListBeamsSummaryEx { get; set; }

    public Boolean ListCSSSummaryEx { get; set; }

    public Boolean CombinationsEx { get; set; }

    public Boolean DesignGroupEx { get; set; }

    public Boolean CssDetailEx { get; set; }

    public Boolean DesignOptionsProvisionsEx { get; set; }

    public Boolean SteelSetupProvisionsEx { get; set; }

    public Boolean DeflectionOptionsEx { get; set; }

    public Boolean DesignDataEx { get; set; }

    public Boolean LateralRestraintsEx { get; set; }

    public Boolean NormalRestrasintsEx { get; set; }

    public Boolean BucklingLengthsEx { get; set; }

    public Boolean LateralSegmentsEx { get; set; }

    public Boolean NormalSegmentsEx { get; set; }

    public Boolean OpeningsEx { get; set; }

    public Boolean NotchesEx { get; set; }

    public Boolean InternalForcesEx { get; set; }

    public Boolean DeformationsEx { get; set; }

    public ResultsExtreme TypeExtremeProtocolMember { get; set; }

    public ResultsExtreme TypeExtremeProtocolGroup { get; set; }

    public Boolean OverallCheckEx { get; set; }

    public Boolean StrengthCheckEx { get; set; }

    public Boolean StabilityCheckEx { get; set; }

    public Boolean DeflectionCheckEx { get; set; }

    /// <summary>
    /// This is the only explicit backing field in the class. Its property adds no checks or
    /// notifications, so it behaves like the auto-properties around it.
    /// </summary>
    private ValueSelectionCheckType typeLocationProtocol;
    public ValueSelectionCheckType TypeLocationProtocol
    {
      get
      {
        return typeLocationProtocol;
      }
      set
      {
        typeLocationProtocol = value;
      }
    }

    public Boolean MaterialEx { get; set; }

    public Boolean EnableBOMDocumentChapter { get; set; }

    /// <summary>
    /// MemberwiseClone makes a new object and copies every field value into it. Changing a Boolean
    /// switch on the copy therefore leaves the original unchanged.
    /// </summary>
    public object GetShallowCopy()
    {
      return MemberwiseClone();
    }
  }
}
