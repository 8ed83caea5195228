/*
 * Turns the supports of a design member into an ordered list of reduction items for one load
 * combination and one bending axis, and can also write the supports to the log. For each support
 * that is a boundary and whose redistribution and reduction behaviours differ about the axis, the
 * support's section set is looked up in the given sections. Results for its reduction or projected
 * section are then built through the two helper builders and attached to the item. All items of
 * one call share a single CheckMessages instance as their criticality.
 */
using System;
using PrideZa.Diagnostics;
using System.Linq;
using GALVENO;
using GALVENO.Services.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.StructModel.Materials;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Load;
using GALVENO.Services;
using GALVENO.StructModel.Loading;
using GALVENO.Services.Concrete.ServicePoint.Results;
using CI.Common;
using GALVENO.StructModel;
using CI.Geometry3D;
using GALVENO.StructModel.Geometry;
using CI.ConcreteResults;
using CI.ConcreteResultsEC2;
using static GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder;
using GALVENO.StructModel.Structure.Sections;
using GALVENO.Concrete.SingleCheckProject.Section;
using GALVENO.Concrete.SingleCheckProject.Property;
using GALVENO.StructModel.Geometry.Profiles;
using CI.Common.CheckMember;
using CI.Geometry2D;
using GALVENO.StructModel.Supports;

namespace SyneLin.Services.Concrete.ServiceOne
{
	public abstract partial class RedistReduct : IRedistReduct
	{
		#region Export to method

        /// <summary>
        /// Writes one block per DesignMemberSupports entry to the static logger: the member name
        /// and number of support collections, then each collection's description and its ToString
        /// text.
        /// </summary>
        private static void LogSupports(DesignMemberSupportsDictionary supports)
        {
            ideaLogger.AddInfoLine("====== supports:", null);
            foreach (DesignMemberSupports designMemberSupports in supports.Values)
            {
                ideaLogger.AddInfoLine("DesignMemberSupports: " + designMemberSupports.DesignMemberWr.Name + ", " + designMemberSupports.Supports.Count, null);
                ideaLogger.AddInfoLine("  supports:", null);
                foreach (SupportCollection supportCollection in designMemberSupports.Supports)
                {
                    ideaLogger.AddInfoLine("  SupportCollection " + supportCollection.Description, null);
                    ideaLogger.AddInfoLine("  " + supportCollection.ToString(), null);
                }
            }
        }
    /// <summary>
    /// Walks consecutive support pairs (i, i+1), so fewer than two supports add nothing. With three
    /// non-null supports A, B, C the items come out as A at x 0, B, C, and C again, which is count
    /// + 1 items in all. New items are appended to memberResults.
    /// </summary>
    private void BuildRedistributionResults(DesignMemberWrapper designMemberWr, SupportCollection supports, CombiDescription combiDescription, SingleCheckProject rcsProject, SectionsInSupportCollection sections, Axis momentAroundAxis, ref ReductionItems memberResults)
    {
        // Created once and assigned to every item, so any message added through one item's
        // Criticality is seen by all of them.
        CheckMessages item = new CheckMessages();
        int count = supports.Count;
        for (int i = 0; i < count - 1; i++)
        {
            var begSupport = supports[i];
            var endSupport = supports[i + 1];
            // Only the first pair emits an item for its start support, so that inner supports are
            // not added twice.
            if (i == 0 && begSupport != null)
            {
                ReductionItem reductionItem = new ReductionItem();
                // The start item takes the member from the first model item, while later items use
                // designMemberWr.IDesignMember.
                reductionItem.DesignMember = (designMemberWr.Model.GetModelItems().FirstOrDefault() as IMember1D);
                reductionItem.x = 0.0;
                reductionItem.Criticality = item;
                reductionItem.Support = begSupport;
                reductionItem.SplittingCoordinate = begSupport.X;
                // Moments about Y are projected onto the XZ plane; any other axis uses XY.
                reductionItem.ProjectionPlane = ((momentAroundAxis == Axis.Y) ? Projection2D.XZ : Projection2D.XY);
                ReductionItem reductionItem2 = reductionItem;
                // Results are attached only when the support is flagged as a boundary and its
                // behaviours about this axis differ; otherwise the item is added with no moment
                // results.
                if (begSupport.IsBoundary == true && !begSupport.RedistReductBehaviorsAreEqual(momentAroundAxis))
                {
                    // Matches the section set by support reference; if none is found the item is
                    // still added without results.
                    SectionsInSupport sectionsInSupport = sections.FirstOrDefault((SectionsInSupport s) => s.Support == begSupport);
                    if (sectionsInSupport != null)
                    {
                        ResULSRedistributionOneCombi results = BuildRedistributionResults(combiDescription, sectionsInSupport.ReductionSection, rcsProject);
                        reductionItem2.MoReductionResults.Add(BuildOneRedistributionResult(results, momentAroundAxis));
                    }
                }
                memberResults.Add(reductionItem2);
            }
            // Item for the pair's end support; x is the full member length from GetLength, not the
            // support coordinate.
            ReductionItem item2 = new ReductionItem();
            item2.DesignMember = designMemberWr.IDesignMember;
            item2.x = designMemberWr.GetLength();
            item2.Criticality = item;
            item2.Support = endSupport;
            item2.SplittingCoordinate = endSupport.X;
            item2.ProjectionPlane = ((momentAroundAxis == Axis.Y) ? Projection2D.XZ : Projection2D.XY);
            // The start support's projected section is reported on the end support's item, next to
            // the end support's own reduction section below.
            if (begSupport.IsBoundary == true && !begSupport.RedistReductBehaviorsAreEqual(momentAroundAxis))
            {
                SectionsInSupport sectionsInSupport2 = sections.FirstOrDefault((SectionsInSupport s) => s.Support == begSupport);
                if (sectionsInSupport2 != null)
                {
                    ResULSRedistributionOneCombi results2 = BuildRedistributionResults(combiDescription, sectionsInSupport2.ProjectedSection, rcsProject);
                    item2.MoReductionResults.Add(BuildOneRedistributionResult(results2, momentAroundAxis));
                }
            }
            // Order matters for MoReductionResults: the start support's projected-section result
            // comes first, then the end support's reduction-section result.
            if (endSupport.IsBoundary == true && !endSupport.RedistReductBehaviorsAreEqual(momentAroundAxis))
            {
                SectionsInSupport sectionsInSupport3 = sections.FirstOrDefault((SectionsInSupport s) => s.Support == endSupport);
                if (sectionsInSupport3 != null)
                {
                    ResULSRedistributionOneCombi results3 = BuildRedistributionResults(combiDescription, sectionsInSupport3.ReductionSection, rcsProject);
                    item2.MoReductionResults.Add(BuildOneRedistributionResult(results3, momentAroundAxis));
                }
            }
            memberResults.Add(item2);
            // Every pair except the last stops here; the last pair (i == count - 2) also adds a
            // closing item.
            if (i != count - 2)
            {
                continue;
            }
            // Closing item for the last support. It repeats that support with its
            // projected-section result, while the item just added holds its reduction-section
            // result.
            if (endSupport != null)
            {
                IMember1D member1D = designMemberWr.Model.GetModelItems().LastOrDefault() as IMember1D;
                ReductionItem reductionItem3 = new ReductionItem();
                reductionItem3.DesignMember = designMemberWr.IDesignMember;
                reductionItem3.x = designMemberWr.GetLength();
                reductionItem3.Criticality = item;
                reductionItem3.Support = endSupport;
                reductionItem3.SplittingCoordinate = endSupport.X;
                reductionItem3.ProjectionPlane = ((momentAroundAxis == Axis.Y) ? Projection2D.XZ : Projection2D.XY);
                ReductionItem reductionItem4 = reductionItem3;
                if (endSupport.IsBoundary == true && !endSupport.RedistReductBehaviorsAreEqual(momentAroundAxis))
                {
                    SectionsInSupport sectionsInSupport4 = sections.FirstOrDefault((SectionsInSupport s) => s.Support == endSupport);
                    if (sectionsInSupport4 != null)
                    {
                        ResULSRedistributionOneCombi results4 = BuildRedistributionResults(combiDescription, sectionsInSupport4.ProjectedSection, rcsProject);
                        reductionItem4.MoReductionResults.Add(BuildOneRedistributionResult(results4, momentAroundAxis));
                    }
                }
                memberResults.Add(reductionItem4);
            }
        }
    }
    #endregion
}
}
