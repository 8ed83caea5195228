/*
 * Gathers, for a compound 1D check member, the load combinations that are critical for each
 * requested result class, trims the support list for dynamic-analysis combinations, and logs the
 * service input. PrepareCriticalCombinations builds a ResultHelper1D and registers the members'
 * model items with it. It switches the helper to per-combination results, then walks every result
 * returned for each result class and groups the combinations by design member. Results for
 * dangerous locations are first expanded through a shared dangerous-combination store.
 * CheckSupports and LogInputData work independently of that path and share only the service input
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.CheckMember;
using CI.Common.ResultHelpers;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Selection.Items;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.EntityFilter;
using SyneLin.ConcreteBuilder;
using SyneLin.StructModel.Construction;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.StructModel.Structure;
using PrideZa;
using PrideZa.Diagnostics;

namespace SyneLin.Services.Concrete.ServiceOne
{
    /// <summary>
    ///   Service only for redistribution and reduct.
    /// </summary>
    public abstract partial class RedistReduct : IRedistReduct
    {
        /// <summary>
        /// Dictionary of TypeResultsClass and all combinations (memberModelItem, list of combinations)
        /// </summary>
        private IDictionary<TypeResultsClass, DesignMemberCombinations> PrepareCriticalCombinations(
            ICompoundCheckMember1D checkMember,
            IList<TypeResultsClass> resultClassTypes,
            IResultClassProviderDictionary resultClasses,
            IServiceInputParam serviceInputParam)
        {
            // The helper is disposed just before returning, so everything read from its providers
            // must be collected into the result dictionary before that point.
            var helper = new ResultHelper1D(
                serviceInputParam, InternalForceDirection.Uknown, InternalForcesSolverDimensional.SolverInHeight);

            // Cast is deferred and throws on enumeration if a member is not an IDesignMember. The
            // lookup further down enumerates checkMember.Members again for every result item.
            var entities = checkMember.Members.Cast<IDesignMember>();

            // Flattens the model items of all design members into one array. The same array is
            // registered with the helper and passed to the result query, so both see the same set
            // of items.
            var designMemberItems = entities.OfType<IDesignMember>()
                .SelectMany(dm => dm.GetModelItem()).ToArray();

            // Make sure the helper knows already the entities:
            helper.SetSaPgEntities(designMemberItems);

            // Set by combis
            helper.ResultProvider.SetForEachCombination();

            // The extreme-combination storage is needed only to build the dangerous-combination
            // store for the DANGEROUSLOCATIONS class.
            var extremCombiStorage = serviceInputParam.Model.CombinationSnapshots.ExtremeCombiStorage;
            var criticalCombinations = new Dictionary<TypeResultsClass, DesignMemberCombinations>();
            foreach (var resultClassType in resultClassTypes)
            {
                // A requested type that has no entry in resultClasses is skipped and gets no key
                // in the returned dictionary.
                if (resultClasses.ResultClasses.TryGetValue(resultClassType, out IResultClass resultClass))
                {
                    DesignMemberCombinations desingMemberCombinations = new DesignMemberCombinations();
                    // For all combinations
                    foreach (var item in serviceInputParam.Model.CombinationSnapshots.GetAllResultsForProvider(
                            serviceInputParam.Model,
                            helper.ConcreteProvider,
                            helper.ReinfProvider,
                            designMemberItems,
                            resultClass,
                            helper.ResultProvider).ToList())
                    {
                        // Each result item is assigned to the first design member whose model
                        // items contain item.Item1. Items that belong to no member are dropped.
                        var designMemberEntity = entities.FirstOrDefault(dm => dm.GetModelItem().Contains(item.Item1));
                        if (designMemberEntity != null)
                        {
                            IList<CombiDescription> usedCombinations;  
                            // The list is created on first use, and that same list then collects
                            // the combinations from every later item of the same member for this
                            // result class.
                            if (!desingMemberCombinations.TryGetValue(designMemberEntity, out usedCombinations))
                            {
                                usedCombinations = new List<CombiDescription>();
                                desingMemberCombinations.Add(designMemberEntity, usedCombinations);
                            }

                            if (resultClassType == TypeResultsClass.DANGEROUSLOCATIONS)
                            {
                                var dangerousCombiStorage =
                                    DangerousCombinations.DangerousCombiCodeStorageSharedData.Instance(
                                    extremCombiStorage.DangerousCombinationsStorage);
                                // This list is new for every item, so duplicates are removed only
                                // within one item. Derived dangerous combinations are checked
                                // against the member's whole list before being stored.
                                var alreadyUsedCombinations =
                                    new List<CombiDescription>();

                                // Removes duplicates from this item's own combinations before they
                                // are handed to the dangerous-combination store.
                                foreach (var combi in item.Item2)
                                {
                                    if (!alreadyUsedCombinations.Any(x => x == combi))
                                    {
                                        alreadyUsedCombinations.Add(combi);
                                    }
                                }

                                // The stored combinations are the ones derived by the store, not
                                // item.Item2 itself, so the member's list in this branch holds
                                // only derived combinations.
                                var dangerousCombinations = dangerousCombiStorage.GetCombinations(
                                    helper.ForceProvider,
                                    helper.ConcreteProvider,
                                    helper.ReinfProvider,
                                    alreadyUsedCombinations);
                                foreach (var dangerousCombination in dangerousCombinations)
                                {
                                    // Skipping combinations already in the list means
                                    // MarkAsCombiFromVo runs at most once per combination and
                                    // member for this result class.
                                    if (usedCombinations.Any(x => x == dangerousCombination))
                                    {
                                        continue;
                                    }

                                    serviceInputParam.ResultStorage.ModelResults.DangerousCombinationsStorage
                                        .MarkAsCombiFromVo(dangerousCombination);
                                    usedCombinations.Add(
                                        dangerousCombination);
                                }
                            }
                            else
                            {
                                // Appends the item's combinations without repeats and keeps
                                // first-seen order. For example, a list [A, B] and an item with
                                // [B, C] give [A, B, C]. Equality uses the == operator of
                                // CombiDescription.
                                foreach (var combi in item.Item2)
                                {
                                    if (!usedCombinations.Any(x => x == combi))
                                    {
                                        usedCombinations.Add(combi);
                                    }
                                }
                            }
                        }
                    }
                    // Dictionary.Add throws if resultClassTypes contains the same type twice.
                    criticalCombinations.Add(resultClassType, desingMemberCombinations);
                }
            }

            helper.Dispose();
            return criticalCombinations;
        }

        private List<Tuple<double, Support>> CheckSupports(List<Tuple<double, Support>> supports,
            CombiDescription combiDescription, IServiceInputParam serviceInputParam)
        {
            // For a combination whose loading type is not dynamic, the same list instance is
            // returned unchanged.
            if (serviceInputParam.Model.IsDynamicAnalysis(combiDescription.LoadingType))
            {
                var supportsTemp = new List<Tuple<double, Support>>();
                // Takes the first construction stage of the Application container type. If there
                // is none, an empty list is returned and every support is dropped.
                var stage = serviceInputParam.Model.Project.GetContainer<IConstructionStage>().ToList()
                    .Find(cs => cs.Type == Rc2i.ConstructionStages.ContainerType.Application);
                if (stage != null)
                {

                    var pointSupportNodes = serviceInputParam.Model.GetModelData(stage)
                        .OfType<IPointSupportNode>()
                        .ToList();

                    foreach (var support in supports)
                    {
                        // Keeps a support only when its FirstNodeId equals the Id of a point
                        // support node in that stage's model data. The input order is preserved.
                        if (pointSupportNodes.Any(x => support.Item2.FirstNodeId == x.Id))
                        {
                            supportsTemp.Add(support);
                        }
                    }
                }

                return supportsTemp;
            }

            return supports;
        }

        private static void LogInputData(IServiceInputParam serviceInputParam, bool calculateRedist,
            bool calculateMomentReduct, bool calculateShearReduct, IResultClassProviderDictionary resultClasses)
        {
            // The first entry records the current local time, so separate runs can be told apart
            // in the log.
            ideaLogger.Info(
                $"RedistReduct for {DateTime.Now}");
            ideaLogger.Info($"calculateRedist {calculateRedist}");
            ideaLogger.Info($"calculateMomentReduct {calculateMomentReduct}");
            ideaLogger.Info($"calculateShearReduct {calculateShearReduct}");
            var entities = serviceInputParam.CheckProject
                .OfType<ICompoundCheckMember1D>();
            foreach (var entity in entities)
            {
                ideaLogger.Info($"DesignMember {entity.Name},{entity.Id},{entity.Key}");
                ideaLogger.Info($"DesignMemberCount {entity.Members.Count()}");
                // Logs each design member with its model-item count and the start member taken
                // from its wrapper.
                foreach (IDesignMember designMember in entity.Members)
                {
                    var wrapper = designMember.Wrap();
                    ideaLogger.Info($"  DesignMemberItem {designMember.Name},{designMember.Id},{designMember.GetModelItem().Count()},{wrapper.Member1DStart}");
                }
            }

            ideaLogger.Info($"resultClasses {resultClasses.ResultClasses.Count}");
            foreach (var resultClass in resultClasses.ResultClasses)
            {
                ideaLogger.Info($"resultclass {resultClass.Key},{resultClass.Value.Name},{resultClass.Value.Id},{resultClass.Value.NodesCoordinationSystem}");
                // The selection items of each result class are written one entry per item, after
                // the header line for that class.
                foreach (var resultItem in resultClass.Value.SelectionItemsCopyToList())
                {
                    ideaLogger.Info($"selectionItem {resultItem.Name},{resultItem.Id},{resultItem.Position},{resultItem.SelectionItemInformation}");
                }
            }
        }
    }
}
