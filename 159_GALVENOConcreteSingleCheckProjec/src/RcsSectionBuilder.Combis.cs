/*
 * Builds a checked cross-section from load combinations at one check position, and separately
 * merges grouped check combinations into one list with no repeats. Both overloads of
 * BuildSectionFromCombinations first create the section items once. Each then calls
 * generateCheckCombisGroup six times, once per combination category, and every call shares those
 * items. A category whose key is absent is passed as null. The six resulting lists go to
 * generateSectionFromCheckCombis, which produces the returned section. The overloads differ only
 * in where their combinations come from: a dictionary of description triples keyed by
 * CombinationType, or result classes keyed by TypeResultsClass.
 */
namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using App.Holders;
    using GALVENO.Analysis;
    using CI.Common.CheckMember;
    using GALVENO.Services.Common;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.NonConformity;
    using GALVENO.Services.Service;
    using GALVENO.Services.Service.ServiceStateCheck;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using Code;
    using SyneLin.ConcreteBuilder;
    using SyneLin.ConcreteBuilder.Builder;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Concrete;
    using SyneLin.OpenModel.Connection;
    using SectionData;
    using GALVENO.Concrete.ApplicationEntry;

    using SyneLin.OpenModel.Result;
    using Result_Connection;

    public partial class RcsSectionBuilder
    {
        /// <summary>
        /// Walks the groups in order and keeps a check only when no description collected so far
        /// matches it, so the first occurrence wins. For example, groups [[a, b], [b, c]] where
        /// both b's match give descriptions for a, b and c. An empty input yields an empty list.
        /// Each check is tested against the whole list, so the cost grows with the square of the
        /// number of distinct combinations.
        /// </summary>
        private static List<GALVENO.StructModel.Loading.CombiDescription> FlattenDistinctCombis(IEnumerable<IList<CheckCombi>> checks)
        {
            List<GALVENO.StructModel.Loading.CombiDescription> centralCombis = new List<GALVENO.StructModel.Loading.CombiDescription>();
            foreach (IList<CheckCombi> ultGroup in checks)
            {
                foreach (CheckCombi check in ultGroup)
                {
                    // A new matcher is built for every check because its target is the current
                    // check; Any then hands each collected description to MatchesCombiDescription
                    // until one matches.
                    CombiDescriptionMatcher matcher = new CombiDescriptionMatcher();
                    matcher.CheckCombiTarget = check;
                    if (!centralCombis.Any(matcher.MatchesCombiDescription))
                    {
                        // The stored entry is the value converted from the check and cast to
                        // CombiDescription, so later checks are matched against these converted
                        // entries.
                        centralCombis.Add(SingletonHolder0293.Invoke(matcher.CheckCombiTarget) as GALVENO.StructModel.Loading.CombiDescription);
                    }
                }
            }
            return centralCombis;
        }

        /// <summary>
        /// This overload takes combinations as description triples grouped by CombinationType. It
        /// maps ULS, SLS_Char, SLS_Frequent, Frequent, QuasiPermanent and Fatigue onto the six
        /// category slots.
        /// </summary>
        private static ISectionBase BuildSectionFromCombinations(IServiceInputParam param, IDictionary<GALVENO.Analysis.CombinationType, IList<Tuple<GALVENO.StructModel.Loading.CombiDescription, GALVENO.StructModel.Loading.CombiDescription, GALVENO.StructModel.Loading.CombiDescription>>> combinations, IDesignMember csMember, IList<SectionSource> extremes, ISectionBase selectedSection, ResultHelper1D res1D, ICheckMember check, CheckPosition checkPosition, NonConformityImportBuilder nonConformityBuilder, IList<CheckCombi> freeCombiGroup, bool bothSides, SingleCheckSectionPosition positionSC, IDictionary<IDesignMember, IDictionary<int, GreenZones>> procContext, SectionBuilderParam sParams, SelectedCrossSection selCS, ProgressCounter pcounter, bool isSLS, bool fromGroup, bool staticsOnly, IOverallCheckColumns newFormatCheckColumns, bool processEccFactors, bool enableReversedSides)
        {
            // The items are made once, before any group is generated, so all six categories work
            // on the same item list, which is also passed on to the final section build.
            IList<SectionItem> sectionItems = createSectionItems(param, csMember, check, checkPosition.Argument, selectedSection, bothSides, enableReversedSides);

            // These locals alias the same references as the parameters, so the ULS call behaves
            // exactly as if it were given the originals.
            IServiceInputParam param2 = param;
            IDesignMember csMember2 = csMember;
            IList<SectionSource> extremes2 = extremes;
            IList<Tuple<GALVENO.StructModel.Loading.CombiDescription, GALVENO.StructModel.Loading.CombiDescription, GALVENO.StructModel.Loading.CombiDescription>> ultCombinations;
            // The key is checked first so that a missing category becomes null rather than
            // throwing KeyNotFoundException on the indexer.
            if (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.ULS))
            {
                ultCombinations = null;
            }
            else
            {
                ultCombinations = combinations[GALVENO.Analysis.CombinationType.ULS];
            }
            // The isSLS and processEccFactors flags are passed unchanged to every category, so the
            // category itself is the only thing that differs between the six calls.
            IList<CheckCombi> ultCombis = generateCheckCombisGroup(param2, csMember2, extremes2, ultCombinations, res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            // The remaining categories repeat the ULS pattern with an inline conditional that
            // passes null for an absent key.
            IList<CheckCombi> chasCombis = generateCheckCombisGroup(param, csMember, extremes, (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.SLS_Char) ? null : combinations[GALVENO.Analysis.CombinationType.SLS_Char]), res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> sls_freqCombis = generateCheckCombisGroup(param, csMember, extremes, (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.SLS_Frequent) ? null : combinations[GALVENO.Analysis.CombinationType.SLS_Frequent]), res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> freqCombis = generateCheckCombisGroup(param, csMember, extremes, (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.Frequent) ? null : combinations[GALVENO.Analysis.CombinationType.Frequent]), res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> qpCombis = generateCheckCombisGroup(param, csMember, extremes, (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.QuasiPermanent) ? null : combinations[GALVENO.Analysis.CombinationType.QuasiPermanent]), res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> fatCombis = generateCheckCombisGroup(param, csMember, extremes, (!combinations.ContainsKey(GALVENO.Analysis.CombinationType.Fatigue) ? null : combinations[GALVENO.Analysis.CombinationType.Fatigue]), res1D, check, checkPosition, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            // Arguments are positional, in the order ULS, characteristic, SLS frequent, frequent,
            // quasi-permanent, fatigue; swapping two lists would check them under the wrong
            // category.
            return generateSectionFromCheckCombis(param, ultCombis, chasCombis, sls_freqCombis, freqCombis, qpCombis, fatCombis, csMember, extremes, selectedSection, res1D, check, checkPosition, nonConformityBuilder, freeCombiGroup, bothSides, positionSC, sectionItems, procContext, sParams, selCS, pcounter, isSLS, fromGroup, staticsOnly, newFormatCheckColumns);
        }

        /// <summary>
        /// This overload takes result classes keyed by TypeResultsClass. Unlike the other overload,
        /// it also passes selectedSection into each group call. The six keys eLcom_ULS, eLcom_CHAR,
        /// eLcom_SLS_frequent, eLcom_frequent, eLcom_quasiPerm and eLcom_SENS fill the same six
        /// slots.
        /// </summary>
        private static ISectionBase BuildSectionFromCombinations(IServiceInputParam param, IDictionary<TypeResultsClass, IResultClass> combiResults, IDesignMember csMember, IList<SectionSource> extremes, ISectionBase selectedSection, ResultHelper1D res1D, ICheckMember check, CheckPosition checkPosition, NonConformityImportBuilder nonConformityBuilder, IList<CheckCombi> freeCombiGroup, bool bothSides, SingleCheckSectionPosition positionSC, IDictionary<IDesignMember, IDictionary<int, GreenZones>> procContext, SectionBuilderParam sParams, SelectedCrossSection selCS, ProgressCounter pcounter, bool isSLS, bool fromGroup, bool staticsOnly, IOverallCheckColumns newFormatCheckColumns, bool processEccFactors, bool enableReversedSides)
        {
            IList<SectionItem> sectionItems = createSectionItems(param, csMember, check, checkPosition.Argument, selectedSection, bothSides, enableReversedSides);

            // Here the ULS group is generated before the aliases are declared, with the
            // missing-key case resolved inline.
            IList<CheckCombi> ultCombis = generateCheckCombisGroup(param, csMember, extremes, (!combiResults.ContainsKey(TypeResultsClass.eLcom_ULS) ? null : combiResults[TypeResultsClass.eLcom_ULS]), res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IServiceInputParam param2 = param;
            IDesignMember csMember2 = csMember;
            IList<SectionSource> extremes2 = extremes;
            IResultClass combiResult;
            // A missing characteristic result class becomes null, as with every other category.
            if (!combiResults.ContainsKey(TypeResultsClass.eLcom_CHAR))
            {
                combiResult = null;
            }
            else
            {
                combiResult = combiResults[TypeResultsClass.eLcom_CHAR];
            }
            IList<CheckCombi> chasCombis = generateCheckCombisGroup(param2, csMember2, extremes2, combiResult, res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> sls_freqCombis = generateCheckCombisGroup(param, csMember, extremes, (!combiResults.ContainsKey(TypeResultsClass.eLcom_SLS_frequent) ? null : combiResults[TypeResultsClass.eLcom_SLS_frequent]), res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> freqCombis = generateCheckCombisGroup(param, csMember, extremes, (!combiResults.ContainsKey(TypeResultsClass.eLcom_frequent) ? null : combiResults[TypeResultsClass.eLcom_frequent]), res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            IList<CheckCombi> qpCombis = generateCheckCombisGroup(param, csMember, extremes, (!combiResults.ContainsKey(TypeResultsClass.eLcom_quasiPerm) ? null : combiResults[TypeResultsClass.eLcom_quasiPerm]), res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            // The eLcom_SENS entry supplies the list that fills the fatigue slot of the final
            // build.
            IList<CheckCombi> fatCombis = generateCheckCombisGroup(param, csMember, extremes, (!combiResults.ContainsKey(TypeResultsClass.eLcom_SENS) ? null : combiResults[TypeResultsClass.eLcom_SENS]), res1D, check, checkPosition, selectedSection, nonConformityBuilder, bothSides, sectionItems, processEccFactors, isSLS);
            // This is the same final build as in the first overload, so both input forms end in
            // identical section generation once their six lists exist.
            return generateSectionFromCheckCombis(param, ultCombis, chasCombis, sls_freqCombis, freqCombis, qpCombis, fatCombis, csMember, extremes, selectedSection, res1D, check, checkPosition, nonConformityBuilder, freeCombiGroup, bothSides, positionSC, sectionItems, procContext, sParams, selCS, pcounter, isSLS, fromGroup, staticsOnly, newFormatCheckColumns);
        }
    }
}
