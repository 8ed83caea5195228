namespace App.Actions
{
    using System.Collections.Generic;
    using System.Linq;
    using CI.DataModel;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;

    /// <summary>
    /// Puts a changed load case into the storage: under its id in the load cases, and in place of
    /// the earlier one in the list of the loading that holds it (a copy of that loading, so the
    /// earlier storage keeps its own), as the member project's load case commands do.
    /// </summary>
    internal static class LoadCaseReplacer
    {
        /// <summary>
        /// The loading is the one stored under the id given, or, without one, the loading whose
        /// list holds a load case of that id.
        /// </summary>
        internal static void Replace(ContainerStorageImmutable storage, IStructureLoadCase loadCase, int? loadingId, ChangeLogger changelog)
        {
            var loadCases = storage.GetContainer<IStructureLoadCase>();
            if (loadCases.TryGetValue(loadCase.Id, out IStructureLoadCase oldLoadCase))
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldLoadCase, loadCase));
            }
            else
            {
                changelog.EvaluateChange(() => new ObjectDiff(loadCase.Id, typeof(IStructureLoadCase), null));
            }

            loadCases.Set(loadCase, loadCase.Id);

            if (!storage.IsContainer<ISubStructureLoading>())
            {
                return;
            }

            var loadings = storage.GetContainer<ISubStructureLoading>();
            ISubStructureLoading loading = null;
            if (loadingId.HasValue)
            {
                loadings.TryGetValue(loadingId.Value, out loading);
            }
            else
            {
                loading = loadings.FirstOrDefault(l => l.LoadCases.Any(lc => lc.Id == loadCase.Id));
            }

            if (loading == null)
            {
                return;
            }

            var changedLoading = ModelItemHelper.CreateShallowCopy2(loading);
            IList<IStructureLoadCase> list = changedLoading.LoadCases;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id == loadCase.Id)
                {
                    list[i] = loadCase;
                }
            }

            loadings.Set(changedLoading, changedLoading.Id);
        }
    }
}
