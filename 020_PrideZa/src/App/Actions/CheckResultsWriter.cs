/*
 * Reduces the results part of the state for each dispatched action, and clears FEM results and
 * check results when the model changes. Reduce picks the case by the action's type. Model and
 * reinforcement changes go through ClearResults on a shallow copy, project and substructure
 * switches call ClearCheckResultStorage and yield null, and each results action sets one kind of
 * check results through WithCheckResults. ClearResults hands the FEM part to ClearFemResults,
 * nulls the per-type check results and writes the check results back, with GetAnalysisTypes
 * turning an empty type list into the six types of GetAllAnalysisTypes. WithCheckResults attaches
 * a storage from GetCheckResultStorage, which falls back to a saved file when none is held.
 */
using System.Linq;

namespace App.Actions
{
    internal static partial class CheckResultsWriter
    {
        /// <summary>
        /// Clears, in place, the FEM results, the check results of the given analysis types and the
        /// part read through SingletonHolder1042, then returns the same instance it was given; null
        /// gives null. An empty type list, which is what Reduce passes, stands for all six types.
        /// </summary>
        private static PrideZa.Structure.Results.Results ClearResults(PrideZa.Structure.Results.Results results, params AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            if (results != null && InstanceHolder126.Call(results) != null)
            {
                // The FEM results are cleared first, so the checks below read them after clearing.
                ClearFemResults(InstanceHolder126.Invoke(results), analysisTypes);
                var femResults = InstanceHolder126.Invoke(results);
                // When no analysis model is left, isValid stays true and the FEM results are still
                // detached if FemModelAccessor yields null; an analysis model that fails
                // AnalysisModelValidator keeps them attached.
                var analysisModel = femResults != null ? SingletonHolder1372.Call(femResults) : default(AnalysisModel.IAnalysisModel);
                var isValid = true;
                if (analysisModel != null)
                {
                    var model = SingletonHolder1372.Invoke(InstanceHolder126.Invoke(results));
                    isValid = model != null && AnalysisModelValidator.Invoke(model);
                }

                if (isValid)
                {
                    var currentFemResults = InstanceHolder126.Invoke(results);
                    var femModel = currentFemResults != null ? FemModelAccessor.Call(currentFemResults) : default(AnalysisModel.IAnalysisModel);
                    // Passing null through the same writer that SetFemResultsAction uses detaches
                    // the FEM results from results.
                    if (femModel == null) SingletonHolder1092.Invoke(results, null);
                }
            }

            if (results != null && SingletonHolder11.Call(results) != null)
            {
                // The per-type setters below change this object, and it is written back at the end
                // of this block.
                var checkResults = StaticHolder19.Invoke(SingletonHolder11.Invoke(results));
                if (CheckResultStorageAccessor.Invoke(checkResults) != null)
                {
                    InstanceHolder1002.Invoke(CheckResultStorageAccessor.Invoke(checkResults));
                }

                // A null list stays null and skips the loop below, while an empty one becomes all
                // six types.
                analysisTypes = GetAnalysisTypes(analysisTypes);
                if (analysisTypes != null)
                {
                    foreach (var analysisType in analysisTypes)
                    {
                        // Each type is nulled through the setter that Reduce uses to store that
                        // kind of results. Buckling and BucklingWithImperfections share
                        // SolverType2Writer, so either one nulls what both store. Types outside
                        // the six, such as LinearStatic, match no case.
                        switch (analysisType)
                        {
                            case AnalysisModel.SolverAnalysisType.GeometricNonlinear: SingletonHolder63.Invoke(checkResults, null); break;
                            case AnalysisModel.SolverAnalysisType.Buckling: SolverType2Writer.Invoke(checkResults, null); break;
                            case AnalysisModel.SolverAnalysisType.MaterialNonlinear: InstanceHolder065.Invoke(checkResults, null); break;
                            case AnalysisModel.SolverAnalysisType.GeometricNonlinearWithImperfections: SingletonHolder116.Invoke(checkResults, null); break;
                            case AnalysisModel.SolverAnalysisType.BucklingWithImperfections: SolverType2Writer.Invoke(checkResults, null); break;
                            case AnalysisModel.SolverAnalysisType.MaterialNonlinearWithImperfections: SingletonHolder832.Invoke(checkResults, null); break;
                        }
                    }
                }

                // Writes the changed check results back onto results, as WithCheckResults does.
                SingletonHolder0832.Invoke(results, checkResults);
            }

            if (results != null && SingletonHolder1042.Call(results) != null)
            {
                // SingletonHolder332 also runs on each part that ClearFemResults nulls; here it
                // follows SingletonHolder79, and then InstanceHolder101 sets this part to null.
                SingletonHolder79.Invoke(SingletonHolder1042.Invoke(results));
                SingletonHolder332.Invoke(SingletonHolder1042.Invoke(results));
                InstanceHolder101.Invoke(results, null);
            }

            return results;
        }

        /// <summary>
        /// Works through three parts of the FEM results, each only when present. For every selected
        /// type found in that part's map, each name in the type's collection goes to
        /// SingletonHolder283 together with StaticHolder35's value. Each part then has its own rule
        /// for when it is nulled, and a last call on SingletonHolder602's value follows them all.
        /// </summary>
        private static void ClearFemResults(PrideZa.Structure.Results.FemResults femResults, params AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            if (SingletonHolder1372.Invoke(femResults) != null)
            {
                // Names come from the Values of the collection read for each type. Types absent
                // from this map, such as the WithImperfections ones, are skipped by TryGetValue.
                var namesByType = new System.Collections.Generic.Dictionary<AnalysisModel.SolverAnalysisType, System.Collections.Generic.ICollection<string>>
                {
                    [AnalysisModel.SolverAnalysisType.GeometricNonlinear] =
                    femResults != null ? SingletonHolder94.Call(femResults)?.Values : null,

                    [AnalysisModel.SolverAnalysisType.Buckling] =
                    femResults != null ? InstanceHolder089.Call(femResults)?.Values : null,

                    [AnalysisModel.SolverAnalysisType.MaterialNonlinear] =
                    femResults != null ? SingletonHolder106.Call(femResults)?.Values : null,
                };

                var allTypes = GetAllAnalysisTypes();
                var types = GetAnalysisTypes(analysisTypes);
                foreach (var type in types ?? new AnalysisModel.SolverAnalysisType[0])
                {
                    if (namesByType.TryGetValue(type, out var names))
                    {
                        foreach (var name in names)
                        {
                            SingletonHolder283.Invoke(StaticHolder35.Invoke(femResults), name);
                        }
                    }
                }

                // Only lengths are compared. With the empty list from Reduce, types has six
                // entries and the analysis model is nulled, while a list such as { Buckling } has
                // length one and leaves it in place. A null list never nulls it.
                if (types != null && types.Length == allTypes.Length)
                {
                    SingletonHolder45.Invoke(SingletonHolder1372.Invoke(femResults));
                    SingletonHolder332.Invoke(SingletonHolder1372.Invoke(femResults));
                    InstanceHolder0882.Invoke(femResults, null);
                }
            }

            if (ResultsNameSetAccessor.Invoke(femResults) != null)
            {
                // Buckling and BucklingWithImperfections both read names from InstanceHolder089,
                // so the same names are handed on in both parts.
                var namesByType = new System.Collections.Generic.Dictionary<AnalysisModel.SolverAnalysisType, System.Collections.Generic.ICollection<string>>
                {
                    [AnalysisModel.SolverAnalysisType.GeometricNonlinearWithImperfections] =
                    femResults != null ? StaticHolder04.Call(femResults)?.Values : null,

                    [AnalysisModel.SolverAnalysisType.BucklingWithImperfections] =
                    femResults != null ? InstanceHolder089.Call(femResults)?.Values : null,

                    [AnalysisModel.SolverAnalysisType.MaterialNonlinearWithImperfections] =
                    femResults != null ? SingletonHolder1113.Call(femResults)?.Values : null,
                };

                var types = GetAnalysisTypes(analysisTypes);
                foreach (var type in types ?? new AnalysisModel.SolverAnalysisType[0])
                {
                    if (namesByType.TryGetValue(type, out var names))
                    {
                        foreach (var name in names)
                        {
                            SingletonHolder283.Invoke(StaticHolder35.Invoke(femResults), name);
                        }
                    }
                }

                // Unlike the first part, this part is nulled whatever types were given, even when
                // the loop above matched none of them.
                SingletonHolder45.Invoke(ResultsNameSetAccessor.Invoke(femResults));
                SingletonHolder332.Invoke(ResultsNameSetAccessor.Invoke(femResults));
                SingletonHolder12.Invoke(femResults, null);
            }

            if (InstanceHolder096.Invoke(femResults) != null)
            {
                var namesByType = new System.Collections.Generic.Dictionary<AnalysisModel.SolverAnalysisType, System.Collections.Generic.ICollection<string>>
                {
                    [AnalysisModel.SolverAnalysisType.LinearStatic] =
                    femResults != null ? Type9LoadCaseNames.Call(femResults)?.Values : null,
                };

                var defaultTypes = GetDefaultLoadCaseAnalysisTypes();
                // Both a null and an empty list fall back to { LinearStatic } here, unlike
                // GetAnalysisTypes, which keeps null.
                var types = analysisTypes != null && analysisTypes.Any() ? analysisTypes : defaultTypes;
                // Counts the given types found in the map, and a repeated type is counted again.
                var clearedCount = 0;
                foreach (var type in types)
                {
                    if (namesByType.TryGetValue(type, out var names))
                    {
                        clearedCount++;
                        foreach (var name in names)
                        {
                            SingletonHolder283.Invoke(StaticHolder35.Invoke(femResults), name);
                        }
                    }
                }

                // The part is nulled only when the count equals one, the length of the default
                // list. { LinearStatic } nulls it, { Buckling } gives zero and keeps it, and {
                // LinearStatic, LinearStatic } gives two and keeps it too.
                if (defaultTypes.Length == clearedCount)
                {
                    SingletonHolder45.Invoke(InstanceHolder096.Invoke(femResults));
                    SingletonHolder332.Invoke(InstanceHolder096.Invoke(femResults));
                    SingletonHolder483.Invoke(femResults, null);
                }
            }

            // This call runs on every path, whichever parts were present.
            SingletonHolder1253.Invoke(SingletonHolder602.Invoke(femResults));
        }

        /// <summary>
        /// Changes the check results of the given instance in place, with no copy. It returns true
        /// only when a storage was held and was detached through SingletonHolder393, and Reduce
        /// ignores the result.
        /// </summary>
        private static bool ClearCheckResultStorage(PrideZa.Structure.Results.Results results)
        {
            if (results != null)
            {
                if (SingletonHolder11.Invoke(results) != null)
                {
                    if (CheckResultStorageAccessor.Invoke(SingletonHolder11.Invoke(results)) != null)
                    {
                        SingletonHolder332.Invoke(CheckResultStorageAccessor.Invoke(SingletonHolder11.Invoke(results)));
                        SingletonHolder393.Invoke(SingletonHolder11.Invoke(results), null);
                        return true;
                    }
                }
            }

            return false;
        }

        private static GALVENO.Services.CheckResults.ICheckResultStorage GetCheckResultStorage(PrideZa.Structure.Results.Results results, SyneLin.IIdeaProject project, PrideZa.SMemberStore.States.InputModel inputModel)
        {
            // No storage is looked up when there are no check results to attach it to.
            if (results == null || SingletonHolder11.Invoke(results) == null) return null;

            // The file name comes from the project and the input model, and it is built before the
            // held storage is checked.
            var fileName = InstanceHolder084.Call(LibEntityIdResolver.Invoke(project), SingletonHolder017.Invoke(inputModel));

            var checkResults = SingletonHolder11.Invoke(results);
            var storage = checkResults != null ? CheckResultStorageAccessor.Call(checkResults) : null;
            // A held storage is returned first. Only without one is the saved file tried, and a
            // file that fails the InstanceHolder0652 test gives null.
            if (storage == null)
            {
                if (!InstanceHolder0652.Call(InstanceHolder0862.Call(fileName)))
                {
                    return null;
                }

                return SingletonHolder65.Call(StorageFileReader.Call(fileName));
            }

            return CheckResultStorageAccessor.Invoke(SingletonHolder11.Invoke(results));
        }

        /// <summary>
        /// Example: null returns null, { Buckling } returns { Buckling }, and an empty array
        /// returns a new array of all six types.
        /// </summary>
        private static AnalysisModel.SolverAnalysisType[] GetAnalysisTypes(AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            if (analysisTypes == null || analysisTypes.Length != 0)
                return analysisTypes;

            return GetAllAnalysisTypes();
        }

        private static AnalysisModel.SolverAnalysisType[] GetDefaultLoadCaseAnalysisTypes()
        {
            // A new one-element array on each call; ClearFemResults uses its length, one, as the
            // count that nulls the load case part.
            return new[] { AnalysisModel.SolverAnalysisType.LinearStatic };
        }

        /// <summary>
        /// The analysis types whose results this writer clears: the member's and the frame's
        /// nonlinear and buckling analyses.
        /// </summary>
        private static AnalysisModel.SolverAnalysisType[] GetAllAnalysisTypes()
        {
            // A new array on each call; ClearFemResults compares its length, six, with the
            // resolved type list.
            return new[]
            {
                AnalysisModel.SolverAnalysisType.GeometricNonlinear, AnalysisModel.SolverAnalysisType.Buckling, AnalysisModel.SolverAnalysisType.MaterialNonlinear,
                AnalysisModel.SolverAnalysisType.GeometricNonlinearWithImperfections, AnalysisModel.SolverAnalysisType.BucklingWithImperfections, AnalysisModel.SolverAnalysisType.MaterialNonlinearWithImperfections,
            };
        }

        /// <summary>
        /// The results of the state after the action. A change of the model or of its reinforcement
        /// clears them; opening, assigning or creating a project, or another substructure, starts without them
        /// (the check result storage is released first); a results action stores what it carries.
        /// Every other action keeps them.
        /// </summary>
        internal static PrideZa.Structure.Results.Results Reduce(PrideZa.Structure.Results.Results results, object model, SyneLin.IIdeaProject project, PrideZa.SMemberStore.States.InputModel inputModel, Redux.IAction action, PrideZa.SMemberStore.Services.ITelemetryService telemetryService, CI.ProjectData.IAppSettings appSettings, CI.ProjectData.IAppSettings sharedSettings)
        {
            // Cases are tried in order, so an action that matches more than one pattern takes the
            // first.
            switch (action)
            {
                // The results are copied one level deep: the FEM results and the check result storage
                // that the earlier state shares are cleared in place, as ClearResults clears them.
                case PrideZa.SMemberStore.Actions.IChangeModelAction or ReinforcementActionCore:
                    return ClearResults(results?.GetShallowCopy());

                case PrideZa.SMemberStore.Actions.OpenProjectAction or PrideZa.SMemberStore.Actions.AssignProjectAction or PrideZa.SMemberStore.Actions.CreateProjectAction or PrideZa.SMemberStore.Actions.SetCurrentSubStructureId:
                    // The storage is detached from the earlier state's check results in place
                    // before the results are dropped.
                    ClearCheckResultStorage(results);
                    return null;

                case PrideZa.SMemberStore.Actions.SetFemResultsAction femAction:
                    // With no earlier results a new Results is made. Otherwise the shallow copy
                    // keeps the other parts, and only the FEM results are replaced with the
                    // action's result.
                    var newResults = results?.GetShallowCopy() ?? new PrideZa.Structure.Results.Results();
                    SingletonHolder1092.Invoke(newResults, femAction.Result);
                    return newResults;

                case PrideZa.SMemberStore.Actions.SetMnaResultsAction mnaAction:
                    // Each results action stores its payload through the same setter that
                    // ClearResults calls with null for the matching analysis type.
                    return WithCheckResults(results, project, inputModel, checkResults => SingletonHolder63.Invoke(checkResults, mnaAction.Results));

                case PrideZa.SMemberStore.Actions.SetLbaResultsAction lbaAction:
                    return WithCheckResults(results, project, inputModel, checkResults => SolverType2Writer.Invoke(checkResults, lbaAction.Results));

                case PrideZa.SMemberStore.Actions.SetGmniaResultsAction gmniaAction:
                    return WithCheckResults(results, project, inputModel, checkResults => InstanceHolder065.Invoke(checkResults, gmniaAction.Results));

                case PrideZa.SMemberStore.Actions.SetFrameNlaResultsAction frameNlaAction:
                    return WithCheckResults(results, project, inputModel, checkResults => SingletonHolder116.Invoke(checkResults, frameNlaAction.Results));

                case PrideZa.SMemberStore.Actions.SetFrameGmniaResultsAction frameGmniaAction:
                    return WithCheckResults(results, project, inputModel, checkResults => SingletonHolder832.Invoke(checkResults, frameGmniaAction.Results));
            }

            // Any other action returns the same instance, unchanged.
            return results;
        }

        /// <summary>
        /// A copy of the results with a copy of their check results, changed by set. The storage
        /// that the check wrote the results into is attached: the one held, or the saved file.
        /// </summary>
        private static PrideZa.Structure.Results.Results WithCheckResults(PrideZa.Structure.Results.Results results, SyneLin.IIdeaProject project, PrideZa.SMemberStore.States.InputModel inputModel, System.Action<PrideZa.Structure.Results.SMemberCheckResults> set)
        {
            // Neither the earlier Results nor its check results are changed, because both are
            // shallow copies, or new objects when absent.
            var newResults = results?.GetShallowCopy() ?? new PrideZa.Structure.Results.Results();
            var checkResults = newResults.CheckResults?.GetShallowCopy() ?? new PrideZa.Structure.Results.SMemberCheckResults();
            set(checkResults);
            SingletonHolder0832.Invoke(newResults, checkResults);
            // The storage is looked up after the write-back, since GetCheckResultStorage returns
            // null when the results hold no check results.
            SingletonHolder393.Invoke(checkResults, GetCheckResultStorage(newResults, project, inputModel));
            return newResults;
        }
    }
}
