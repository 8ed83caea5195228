/*
 * Copies result-class settings from a source input parameter set into a destination one. Update
 * keeps the destination's own result classes: it resets the destination provider data with a
 * version read from the source config and fills in provider entries the destination lacks. For
 * classes marked Automatic it then rebuilds their selections from destination combinations whose
 * Eurocode type fits the class type, and for the rest it only prunes selections. UpdateFull
 * instead clears the provider map and mirrors the source classes by Number, updating or adding
 * them through UpdateData, then deletes destination classes whose numbers were not seen. The
 * exist_id field carries those numbers between the two loops.
 */
namespace FrameModeler.DataProviderService.ModelOperations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.DataModel;
    using GALVENO.Services.Common;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// It performs an update of loading data of a transformed input parameter list
    /// </summary>
    public class ResultClassUpdateIdea
    {
        /// <summary>
        /// Identifiers of the result classes taken over from the source
        /// </summary>
        private IList<int> exist_id = new List<int>();

        /// <summary>
        /// Updates the result classes of the destination by the data of the source.
        /// </summary>
        /// <param name="iFrom">source.</param>
        /// <param name="iTo">destination.</param>
        public void Update(IServiceInputParam iFrom, IServiceInputParam iTo)
        {
            // Every later lookup resolves items by their Number key in these destination
            // containers, so the same number in source and destination is taken to mean the same
            // item.
            IContainer<IResultClass> rcTo = iTo.LoadingData().GetContainer<IResultClass>();
            IContainer<ILoadCase> lcTo = iTo.LoadingData().GetContainer<ILoadCase>();
            IContainer<ICombiInput> combiTo = iTo.LoadingData().GetContainer<ICombiInput>();

            var providerTo = iTo.GetResultClassProviderData();
            var providerFrom = iFrom.GetResultClassProviderData();

            IDictionary<string, object> data = iFrom.ConfigData();
            object value = null;
            // If the key is missing, its value is not a StructuralModelOrigin, or its Resource is
            // not WSStructModelGeneratorData, syneLinVersion keeps string.Empty and that is what
            // gets passed on.
            bool contains = data.TryGetValue("StrModelOrigin", out value);
            var strModelOrigin = value as StructuralModelOrigin;
            string syneLinVersion = string.Empty;
            if (strModelOrigin != null)
            {
                WSStructModelGeneratorData wSSModel = strModelOrigin.Resource as WSStructModelGeneratorData;
                if (wSSModel != null)
                {
                    syneLinVersion = wSSModel.Version;
                }
            }

            // The destination's provider data is reset with the version found above before the
            // provider dictionaries are read.
            iTo.SetResultClassProviderData(false, syneLinVersion);

            var providerDictFrom = providerFrom.GetResultClassProviderDictionary();
            var providerDictTo = providerTo.GetResultClassProviderDictionary();

            // For a source provider key absent in the destination, the destination entry becomes
            // the destination's own class with the same Number. For example, if the source maps
            // StrLimSt_Set1 to class 3, the destination maps it to its class 3.
            foreach (var ii in providerDictFrom.GetResultClassProviders())
            {
                // Providers missing in the destination refer to the destination's result class of the same number.
                if (!providerDictTo.GetResultClassProviders().ContainsKey(ii.Key))
                {
                    IResultClass result;
                    providerDictFrom.GetResultClassProviders().TryGetValue(ii.Key, out result);

                    IResultClass toRC;
                    // The lookup goes by Number because result belongs to the source container and
                    // the destination needs its own object.
                    rcTo.Items.TryGetValue(result.Number, out toRC);
                    providerDictTo.GetResultClassProviders()[ii.Key] = toRC;
                }
            }

            // Missing provider entries found while scanning classes are queued here and written
            // only after the scan. When several classes queue the same key, the first one queued
            // wins.
            var classError = new List<Tuple<TypeResultsClass, IResultClass>>();

            foreach (var item in rcTo)
            {
                // Automatic classes have their selections rebuilt from scratch, while other
                // classes keep their selections and only lose those that point at vanished items.
                if (item.GetTypeUpdateResultClass() == TypeUpdateResultClass.Automatic)
                {
                    // remove all combos from the rc
                    item.GetCombinationsForResults().RemoveAll();
                    // For each destination combination, options holds the Eurocode combination
                    // types accepted by this class's type. A type not handled by the switch leaves
                    // options empty, so nothing is selected. For example, an SLS_Set1 class
                    // accepts only EN1990_SLS, so an EN1990 combination is skipped.
                    foreach (var combi in combiTo.Items)
                    {
                        var combiEC = combi.Value as ICombiInputEC;
                        var options = new List<TypeOfCombi_EC>();
                        switch (item.GetTypeResultClass())
                        {
                            case TypeResultsClass.StrLimSt_Set1:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990);
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Eq_A2_4);
                                    options.Add(TypeOfCombi_EC.EN1990_Eq_6_15a);
                                    // A StrLimSt_Set1 class queues itself as provider for its own
                                    // type when the destination has none.
                                    if (!providerDictTo.GetResultClassProviders().ContainsKey(TypeResultsClass.StrLimSt_Set1))
                                    {
                                        var toRC = new Tuple<TypeResultsClass, IResultClass>(TypeResultsClass.StrLimSt_Set1, item);
                                        classError.Add(toRC);
                                    }

                                    break;
                                }

                            case TypeResultsClass.StrLimSt_Set2_A:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Eq_A2_5_a);
                                    break;
                                }

                            case TypeResultsClass.StrLimSt_Set2_B:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990);
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Eq_A2_4);
                                    break;
                                }

                            case TypeResultsClass.SLS_Set1:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_SLS);
                                    break;
                                }

                            case TypeResultsClass.GeotColTh1_Set3:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_A3Set_B_ExpEG_6_12a);
                                    break;
                                }

                            case TypeResultsClass.GeotCol_HDZ_CSAll_Set1:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Eq_A2_5_a);
                                    // This class is queued as provider under the StrLimSt_Set2_A
                                    // key, not under its own type, when that key is missing.
                                    if (!providerDictTo.GetResultClassProviders().ContainsKey(TypeResultsClass.StrLimSt_Set2_A))
                                    {
                                        var toRC = new Tuple<TypeResultsClass, IResultClass>(TypeResultsClass.StrLimSt_Set2_A, item);
                                        classError.Add(toRC);
                                    }

                                    break;
                                }

                            case TypeResultsClass.GeotColTh2_Set4:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Eq_A2_5_a);
                                    break;
                                }

                            case TypeResultsClass.StrLimSt_Set3_A:
                                {
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Accidental_Eq_A2_6_a);
                                    options.Add(TypeOfCombi_EC.EN1990_AnnexB_Seismic_Eq_A2_8);
                                    options.Add(TypeOfCombi_EC.EN1990_Eq_6_15a);
                                    break;
                                }

                            case TypeResultsClass.RC_USER:
                                {
                                    // User classes match only combinations whose type is NONE.
                                    options.Add(TypeOfCombi_EC.NONE);
                                    break;
                                }
                        }

                        // A match creates a new selection in the destination's selection container
                        // that points at the combination with Undefined evaluation, and attaches
                        // it to the class.
                        if (options.Contains(combiEC.EC_TypeOfCombi))
                        {
                            ISelectionItemForResults selection = iTo.LoadingData().GetContainer<ISelectionItemForResults>().AddNew();
                            selection.SetSelectionItem(combi.Value);
                            selection.SetClassEvaluation(TypeClassEvaluation.Undefined);
                            selection.Refresh();
                            item.GetCombinationsForResults().Add(selection);
                        }
                    }

                    // The class is refreshed once, after all of its selections have been rebuilt.
                    item.Refresh();
                }
                else
                {
                    // remove the selections whose load case or combination no longer exists
                    foreach (var selection in item.GetCombinationsForResults().ToList())
                    {
                        // The loop walks a ToList copy, so removing from the class's collection
                        // does not disturb the enumeration. A selection on combination 7 is
                        // dropped when the destination has no combination numbered 7, because
                        // TryGetValue leaves combi null.
                        if (selection.GetSelectionItem() is ICombiInput)
                        {
                            ICombiInput combi;
                            combiTo.Items.TryGetValue((selection.GetSelectionItem() as IModelItem).Number, out combi);
                            if (combi == null)
                            {
                                item.GetCombinationsForResults().Remove(selection);
                            }
                        }

                        // The same check applies to load cases. A selection whose item is neither
                        // a combination nor a load case is kept.
                        if (selection.GetSelectionItem() is ILoadCase)
                        {
                            ILoadCase lc;
                            lcTo.Items.TryGetValue((selection.GetSelectionItem() as IModelItem).Number, out lc);
                            if (lc == null)
                            {
                                item.GetCombinationsForResults().Remove(selection);
                            }
                        }
                    }
                }
            }

            // A queued entry is written only if its key is still free. For example, if two
            // StrLimSt_Set1 classes were queued, the first one in rcTo order becomes the provider.
            // The map is refreshed after each write.
            foreach (var item in classError)
            {
                if (!providerDictTo.GetResultClassProviders().ContainsKey(item.Item1))
                {
                    providerDictTo.GetResultClassProviders()[item.Item1] = item.Item2;
                    providerDictTo.Refresh();
                }
            }
        }

        /// <summary>
        /// It performs an update of loading data of a transformed input parameter list
        /// </summary>
        /// <param name="iFrom">source.</param>
        /// <param name="iTo">destination.</param>
        public void UpdateFull(IServiceInputParam iFrom, IServiceInputParam iTo)
        {
            IContainer<IResultClass> rcTo = iTo.LoadingData().GetContainer<IResultClass>();
            IContainer<ILoadCase> lcTo = iTo.LoadingData().GetContainer<ILoadCase>();
            IContainer<ICombiInput> combiCont = iTo.LoadingData().GetContainer<ICombiInput>();
            IContainer<IResultClass> rcFromCont = iFrom.LoadingData().GetContainer<IResultClass>();
            var providerTo = iTo.GetResultClassProviderData();
            var providerDictTo = providerTo.GetResultClassProviderDictionary();
            // The provider map and exist_id are both emptied, so that after the call they reflect
            // only this call's source classes.
            providerDictTo.GetResultClassProviders().Clear();
            this.exist_id.Clear();

            // Add all result classes from the source model
            foreach (var item in rcFromCont.Items)
            {
                IResultClass exist_rcp;
                // A destination class with the same Number is overwritten in place, so its object
                // is kept and only its contents change.
                rcTo.Items.TryGetValue(item.Value.Number, out exist_rcp);
                if (exist_rcp != null)
                {
                    // update
                    this.UpdateData(iTo, lcTo, combiCont, item.Value, exist_rcp);
                    // exist_id lives on the instance and is cleared at the start of each call.
                    this.exist_id.Add(item.Value.Number);
                    // The provider for each type is the first class of that type in source
                    // container order. For example, if source classes 1 and 2 are both SLS_Set1,
                    // class 1 becomes the provider.
                    if (false == providerDictTo.GetResultClassProviders().ContainsKey(exist_rcp.GetTypeResultClass()))
                    {
                        var clas = new Tuple<TypeResultsClass, IResultClass>(exist_rcp.GetTypeResultClass(), exist_rcp);
                        providerDictTo.GetResultClassProviders()[clas.Item1] = clas.Item2;
                    }
                }
                else
                {
                    // add
                    var iTonext = iTo.LoadingData().GetContainer<IResultClass>().AddNew();
                    this.UpdateData(iTo, lcTo, combiCont, item.Value, iTonext);
                    this.exist_id.Add(item.Value.Number);
                    if (false == providerDictTo.GetResultClassProviders().ContainsKey(iTonext.GetTypeResultClass()))
                    {
                        var clas = new Tuple<TypeResultsClass, IResultClass>(iTonext.GetTypeResultClass(), iTonext);
                        providerDictTo.GetResultClassProviders()[clas.Item1] = clas.Item2;
                    }
                }
            }

            // The keys are copied first because classes are removed during the loop. For example,
            // if the destination holds classes 1, 2 and 5 and the source holds 1 and 2, class 5 is
            // removed.
            foreach (var ii in rcTo.Items.Keys.ToList())
            {
                if (!this.exist_id.Contains(ii))
                {
                    var xx = rcTo.Remove(ii);
                }
            }

            // After the mirroring, the destination's result class container is marked as not
            // modified.
            rcTo.SetModified(false);
        }

        /// <summary>
        /// Copies the scalar settings of rcFrom, then replaces rcTo's selections with new ones
        /// built in the destination's selection container. Each new selection keeps its source name
        /// and evaluation, and its item is the destination load case or combination with the same
        /// Number. When no such number exists, the selection is still added, but without an item.
        /// </summary>
        private void UpdateData(IServiceInputParam iTo, IContainer<ILoadCase> loadCase, IContainer<ICombiInput> combiCont, IResultClass rcFrom, IResultClass rcTo)
        {
            rcTo.SetName(rcFrom.GetName());
            rcTo.SetDescription(rcFrom.GetDescription());
            rcTo.SetTypeResultClass(rcFrom.GetTypeResultClass());
            rcTo.SetShowResultsMode(rcFrom.GetShowResultsMode());
            rcTo.SetTypeUpdateResultClass(rcFrom.GetTypeUpdateResultClass());
            rcTo.SetClassEvaluation(rcFrom.GetClassEvaluation());
            // Clearing first keeps repeated calls on the same class from accumulating selections.
            rcTo.GetCombinationsForResults().RemoveAll();
            foreach (var item in rcFrom.GetCombinationsForResults())
            {
                ISelectionItemForResults temp = iTo.LoadingData().GetContainer<ISelectionItemForResults>().AddNew();
                temp.SetName(item.GetName());
                temp.SetClassEvaluation(item.GetClassEvaluation());
                if (item.GetSelectionItem() is GALVENO.StructModel.Loading.ILoadCase)
                {
                    // The ContainsKey check makes sure TryGetValue finds a load case, so
                    // SetSelectionItem is never handed a missing entry.
                    if (true == loadCase.Items.ContainsKey((item.GetSelectionItem() as CI.DataModel.IModelItem).Number))
                    {
                        ILoadCase lc;
                        loadCase.Items.TryGetValue((item.GetSelectionItem() as CI.DataModel.IModelItem).Number, out lc);
                        temp.SetSelectionItem(lc);
                    }
                }

                if (item.GetSelectionItem() is ICombiInput)
                {
                    // Combinations are resolved the same way, against the destination combination
                    // container.
                    if (true == combiCont.Items.ContainsKey((item.GetSelectionItem() as CI.DataModel.IModelItem).Number))
                    {
                        ICombiInput combi;
                        combiCont.Items.TryGetValue((item.GetSelectionItem() as CI.DataModel.IModelItem).Number, out combi);
                        temp.SetSelectionItem(combi);
                    }
                }

                rcTo.GetCombinationsForResults().Add(temp);
            }
        }
    }
}
