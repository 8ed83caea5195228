/*
 * Builds the text lines that report the concrete cover of a reinforced section, and finds the
 * single reinforcement and prestressing steel materials its components share. BuildResultLines
 * starts with a localized header and then takes one of two paths, chosen by the DelegateCache
 * predicates applied to the section's covers: one combined message, or one message per cover. The
 * Find*Material helpers take the material of the first matching bar, stirrup or tendon component.
 * They then hand it to a filter object, and return null when any component fails that filter's
 * test. Small filter objects carry state into LINQ predicates in place of closures.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.Common;
    using CI.Common.Globalization;
    using CI.Common.UnitConverters;
    using CI.Presentation2D;
    using CI.Math;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.UI.Services.Concrete.ReinfSectPresenter;

    public static partial class ReinfSectionModelPresenter {
        /// <summary>
        /// Sets the looped bar on the filter before the Any query, because IsLoopedBarOfType reads
        /// it; returns true as soon as one component of the concrete section matches it.
        /// </summary>
        private static bool HasLoopedBarComponent(IOneLoopedBar oneLoopedBar, IReinforcedSectModel reinfSect) {
            LoopedBarFilter loopedBarFilter = new LoopedBarFilter();
            loopedBarFilter.LoopedBar = oneLoopedBar;
            return reinfSect.ConcreteSection.Any(loopedBarFilter.IsLoopedBarOfType);
        }
        /// <summary>
        /// Returns null, not an empty list, when there is nothing to report: no section, no
        /// concrete section, no covers, or neither reinforced nor tendon elements.
        /// </summary>
        private static IList<string> BuildResultLines(IReinforcedSection reinforcedSection) {
            if (reinforcedSection == null || reinforcedSection.Model.ConcSection == null || reinforcedSection.Model.ConcSection.Covers.Count < 1) {
                return null;
            }
            if (reinforcedSection.Model.ReinforcedElements == null || reinforcedSection.Model.ReinforcedElements.Count < 1) {
                if (reinforcedSection.Model.TendonElements == null || reinforcedSection.Model.TendonElements.Count < 1) {
                    return null;
                }
            }
            PLConverter toMill = UnitConvertersCommon.Get();
            string messageHeader = string.Concat(widgetsGlobalization.SectionCoverHeader, Environment.NewLine);
            IList<string> errMsgs = new List<string>();
            // The header goes in first, so a returned list always has it even when no cover line
            // follows, for example when the combined path finds no cover matching
            // IsZeroEdgeDistance.
            AddWrappedLine(messageHeader, ref errMsgs);
            // Any cover matching IsEdgeCoverValid selects the combined path below; otherwise each
            // cover is reported on its own.
            bool allEdgeCoverReported = reinforcedSection.Model.ConcSection.Covers.Any(DelegateCache.Instance.IsEdgeCoverValid);
            bool assignTopBottomMessage = false;
            if (allEdgeCoverReported) {
                EdgeCoverMismatch coverAll = new EdgeCoverMismatch();
                coverAll.EdgeCover = reinforcedSection.Model.ConcSection.Covers.FirstOrDefault(DelegateCache.Instance.IsNoEdgeCover);
                if (coverAll.EdgeCover != null) {
                    // If a cover matches IsNoEdgeCover but no cover passes IsNonZeroEdgeCover, the
                    // combined path is dropped and only the first Top cover may be reported later.
                    assignTopBottomMessage = !reinforcedSection.Model.ConcSection.Covers.Any(coverAll.IsNonZeroEdgeCover);
                    allEdgeCoverReported = !assignTopBottomMessage;
                }
            }
            if (allEdgeCoverReported) {
                ICssEdgeCover smallXEdge = reinforcedSection.Model.ConcSection.Covers.FirstOrDefault(DelegateCache.Instance.IsZeroEdgeDistance);
                if (smallXEdge != null) {
                    EdgeCoverCheck edgeCheck = new EdgeCoverCheck();
                    edgeCheck.Spacing = smallXEdge.Dim;
                    // A single line is written only when no cover's spacing differs from this
                    // cover's Dim; if any differs, the whole result is discarded with null, header
                    // included.
                    if (!reinforcedSection.Model.ConcSection.Covers.Any(edgeCheck.IsEdgeSpacingDiffers)) {
                        // The value text is the converter's output for the Dim, followed by a
                        // space and the unit text the converter gives for the "unit" parameter.
                        string msg = string.Concat(new string[] {
                                            widgetsGlobalization.MissingEdgeCoverBottomStr,
                                            Environment.NewLine,
                                            (string)toMill.Convert(edgeCheck.Spacing, typeof(double), null, null),
                                            " ",
                                            (string)toMill.Convert(1d, typeof(double), "unit", null) });
                        errMsgs.Add(msg);
                    }
                    else {
                        return null;
                    }
                }
            }
            else {
                // Top covers are listed only when no cover matches IsSingleEdgeCover.
                bool addTopBottomMessage = !reinforcedSection.Model.ConcSection.Covers.Any(DelegateCache.Instance.IsSingleEdgeCover);
                using (IEnumerator<ICssEdgeCover> edgeEnum = reinforcedSection.Model.ConcSection.Covers.GetEnumerator()) {
                    while (edgeEnum.MoveNext()) {
                        ICssEdgeCover cover = edgeEnum.Current;
                        string msg = string.Empty;
                        switch (cover.EdgeType) {
                            case EdgeCoverType.Top:
                                // With assignTopBottomMessage set, the first Top cover clears the
                                // flag. Later Top covers then hit this continue, so at most one
                                // Top line is written. This holds even if that first cover has a
                                // zero Dim and adds no line.
                                if (!addTopBottomMessage) {
                                    continue;
                                }
                                msg = widgetsGlobalization.MissingEdgeCoverTopStr;
                                if (assignTopBottomMessage) {
                                    addTopBottomMessage = false;
                                }
                                break;
                            case EdgeCoverType.Bottom:
                                msg = widgetsGlobalization.MissingEdgeCoverBottomStr;
                                break;
                            case EdgeCoverType.Left:
                                msg = widgetsGlobalization.MissingEdgeCoverLeftStr;
                                break;
                            case EdgeCoverType.Right:
                                msg = widgetsGlobalization.MissingEdgeCoverRightStr;
                                break;
                            case EdgeCoverType.SmallX:
                                msg = widgetsGlobalization.MissingEdgeCoverSmallXStr;
                                break;
                            case EdgeCoverType.BigX:
                                msg = widgetsGlobalization.MissingEdgeCoverBigXStr;
                                break;
                            case EdgeCoverType.All:
                                msg = widgetsGlobalization.MissingEdgeCoverBigXAndSmallYStr;
                                break;
                        }
                        // Covers whose Dim is zero within 1e-09 add no line, even when a message
                        // was chosen; for example, a Left cover with Dim 0 is left out.
                        if (!cover.Dim.IsZero(1e-09)) {
                            msg = string.Concat(new string[] {
                                                msg,
                                                Environment.NewLine,
                                                (string)toMill.Convert(cover.Dim, typeof(double), null, null),
                                                " ",
                                                (string)toMill.Convert(1d, typeof(double), "unit", null) });
                            errMsgs.Add(msg);
                        }
                    }
                }
            }
            return errMsgs;
        }
        /// <summary>
        /// Returns the bar material only when every component passes the filter's three "outside"
        /// tests. Any component that fails one, be it bar, plain bar or stirrup, gives null.
        /// </summary>
        private static IMatReinforcement FindReinforcementMaterial(IReinforcedSectModel reinfSect) {
            ReinforcementBarFilter barFilter = new ReinforcementBarFilter();
            if (reinfSect == null) {
                return null;
            }
            barFilter.Reinforcement = FindBarMaterial(reinfSect);
            if (barFilter.Reinforcement == null) {
                return null;
            }
            if (reinfSect.ConcreteSection.Any(barFilter.IsBarOutsideReinforcement)) {
                return null;
            }
            if (reinfSect.ConcreteSection.Any(barFilter.IsPlainBarOutsideReinforcement)) {
                return null;
            }
            if (reinfSect.ConcreteSection.Any(barFilter.IsStirrupOutsideReinforcement)) {
                return null;
            }
            return barFilter.Reinforcement;
        }
        /// <summary>
        /// Groups are assigned before the null check so IsSoleTendonInGroups can read them. A
        /// component matching that test makes the result null, as does a missing section or tendon
        /// material.
        /// </summary>
        private static IMatPrestressSteel FindPrestressMaterial(IReinforcedSectModel reinfSect, IList<IReinfBarsGroupBase> reinfGrp) {
            PrestressMaterialFinder prestressFinder = new PrestressMaterialFinder();
            prestressFinder.Groups = reinfGrp;
            if (reinfSect == null) {
                return null;
            }
            prestressFinder.PrestressSteel = FindTendonMaterial(reinfSect);
            if (prestressFinder.PrestressSteel == null) {
                return null;
            }
            if (reinfSect.ConcreteSection.FirstOrDefault(prestressFinder.IsSoleTendonInGroups) != null) {
                return null;
            }
            return prestressFinder.PrestressSteel;
        }
        /// <summary>
        /// reinfSect is not null-checked here; the caller FindReinforcementMaterial checks it
        /// first.
        /// </summary>
        private static IMatReinforcement FindBarMaterial(IReinforcedSectModel reinfSect) {
            IList<ISectCompModel> concreteSections = reinfSect.ConcreteSection;
            foreach (ISectCompModel csm in concreteSections.Where(DelegateCache.Instance.IsCompTypeTwo)) {
                if (csm.SecComp is IReinfBarBase) {
                    // Returns on the first IsCompTypeTwo component that is an IReinfBarBase. If
                    // its Mat is not an IMatReinforcement the result is null, and the stirrup
                    // search below is not tried.
                    return (csm.SecComp as IReinfBarBase).Mat as IMatReinforcement;
                }
            }
            // Stirrup materials are consulted only when no IsCompTypeTwo bar component was found.
            foreach (ISectCompModel csm in reinfSect.ConcreteSection.Where(DelegateCache.Instance.IsCompTypeEight)) {
                if (csm.SecComp is IOneStirrup) {
                    return (csm.SecComp as IOneStirrup).Mat;
                }
            }
            return null;
        }
        /// <summary>
        /// Like FindBarMaterial, it does no null check and stops at the first IsCompTypeFour
        /// tendon, returning null if that tendon's Mat is not an IMatPrestressSteel.
        /// </summary>
        private static IMatPrestressSteel FindTendonMaterial(IReinforcedSectModel reinfSect) {
            IList<ISectCompModel> tendonSections = reinfSect.ConcreteSection;
            foreach (ISectCompModel csm in tendonSections.Where(DelegateCache.Instance.IsCompTypeFour)) {
                if (csm.SecComp is ITendonBar) {
                    return (csm.SecComp as ITendonBar).Mat as IMatPrestressSteel;
                }
            }
            return null;
        }
    }
}
