/*
 * Declares four enumerations, none with explicit values, so each member's integer follows its
 * position, and reordering or inserting members shifts the values of the members after it.
 */
namespace SyneLin.WsLibCssService.Grcs
{
  public enum LabelCssPoint
  {
    /// <summary>
    /// eNoLabel is 0, so it is the default of an unset LabelCssPoint.
    /// </summary>
    eNoLabel,
    eInside,
    eOutside
  }

  public enum TaskIdent
  {
    grcsCovers,
    grcsReinforcement,
    grcsTendons,
    grcsReport,
    grcsMaterial,
    grcsMemberCovers,
    grcsMemberReinforcement
  }

  public enum TypeIdent
  {
    Material,
    grEdge,
    grStirrups,
    grReportSetup,
    grLongReinfLayer,
    grReinfBar,
    grProjectData,
    grCssVertex,
    grStirrupVertex,
    grLoopedBars,
    grCssEdge,
    grPureCssEdge,
    grReinfSectionData,
    grCrossSectionData,
    grTendonLayer,
    grTendon,
    grTendonDuctLayer,
    grTendonDuct
  }

  public enum eSceneAction
  {
    displayLoad,
    displayBoltForces,
    deformationScale,
    displayLabels,
    selectedItem,
    defaultAction,
  }
}
