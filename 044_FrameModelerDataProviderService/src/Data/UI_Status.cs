using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The modeler's current editing or result step; it chooses the ribbon groups and the layout.
  /// </summary>
  [DataContract]
  public enum UI_Status {
    [EnumMember]
    Undefined,
    [EnumMember]
    Diagram,
    [EnumMember]
    Supports,
    [EnumMember]
    Crosssections,
    [EnumMember]
    Loadingfactors,
    [EnumMember]
    Loading,
    [EnumMember]
    LoadingFromParams,
    [EnumMember]
    Geometry,
    [EnumMember]
    UserForces,
    [EnumMember]
    IcHrbProperties,
    [EnumMember]
    IcCssProperties,
    [EnumMember]
    IcSlsParameters,
    [EnumMember]
    IcPointLocation,
    [EnumMember]
    ConstructionStage,
    [EnumMember]
    PrestressParameters,
    [EnumMember]
    PrestressGeometry,
    [EnumMember]
    PrestressCrossSection,
    [EnumMember]
    ContributionsLvl0,
    [EnumMember]
    ContributionsProperties,
    [EnumMember]
    ContributionsGeometry,
    [EnumMember]
    ContributionsBeamHistory,
    [EnumMember]
    ContributionsCrossSection,
    [EnumMember]
    ContributionsGr,
    [EnumMember]
    ResultsLC,
    [EnumMember]
    ResultsDeformations,
    [EnumMember]
    ResultsForces,
    [EnumMember]
    ResultsLCTable,
  }
}
