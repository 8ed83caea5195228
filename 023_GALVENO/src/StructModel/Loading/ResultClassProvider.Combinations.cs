/*
 * Converts between the load combinations stored in the structural model and the ContainerItem
 * trees that the combination and load-group dialogs show, in both directions. GetCombiDataContract
 * reads combinations, their construction stages and their load groups into a tree, and
 * AddLoadGroup places each load case item under a copy of the load group that holds it.
 * NewCombination and NewLoadCaseLoadGroup build the dialog lists, open a dialog, and write the
 * edited lists back only when it closes with a true DialogResult. SaveCombinationToSM creates,
 * updates and deletes combinations from an edited list and moves them between construction stages,
 * then UpdateCombinationData drops references to combinations that no longer exist.
 */
using CI.DataModel;
using CI.DataModel.ApplicationSetting;
using CI.DataModel.ApplicationSetting.ValueTypes;
using CI.DataModel.ExtensionData;
using GALVENO.Presentation.ExtensionData.Presentation;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using GALVENO.UI.Attributes;
using GALVENO.UI.DataProvider;
using GALVENO.UI.StructModel.Properties;
using SyneLin.StructModel.Deformations;
using SyneLin.StructModel.Libraries;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using IContainer = CI.DataModel.IContainer;

namespace GALVENO.StructModel.Loading
{
    public partial class ResultClassProvider : CI.BasicTypes.StandardWindows.IResultClassProvider, IResultClassProviderCore
    {
        /// <summary>
        /// Builds one group node holding every combination whose EC type is in listTypeOfCombi_EC.
        /// Each combination gets a phase, plus child nodes for referenced combinations and for load
        /// cases grouped by load group. Both listTypeOfCombi_EC and allPhaseList are indexed at 0,
        /// so each needs at least one entry. combiGenerateFor decides whether children go into
        /// Items or ItemsLC.
        /// </summary>
        public static ContainerItem GetCombiDataContract(IContainer<ICombiInput> combiSel, IContainer<IConstructionStage> conConstructionStage, IList<TypeOfCombi_EC> listTypeOfCombi_EC, ObservableCollection<ContainerItem> allLCList,
            ObservableCollection<ContainerPhase> allPhaseList, GenerateFor combiGenerateFor, bool isBridgeLoadResistnace)
        {
            TypeOfCombi_EC_UI typeOfCombi_EC;
            // Only the first EC type names the parent and sets its id and type, even when the list
            // holds several types.
            typeOfCombi_EC = GetInternalType(listTypeOfCombi_EC[0]);
            ContainerItem CCParent = new ContainerItem(GetNameForType(listTypeOfCombi_EC[0]), (int)typeOfCombi_EC, TypeContainerItem.combigroup, Relation.Empty);
            CCParent.TypeOfCombi_EC = typeOfCombi_EC;
            // The parent is made its own ParentContainerItem, so code walking up the
            // ParentContainerItem chain stops at this node.
            CCParent.ParentContainerItem = CCParent;
            // The first phase is the fallback for combinations that no construction stage lists.
            ContainerPhase allCaseContainerPhase = allPhaseList[0];
            // Step 1: Regenerate combinations
            foreach (ICombiInput ml in combiSel)
            {
                // Combinations marked as bridge load rating are left out unless
                // isBridgeLoadResistnace is true.
                if ((ml as ICombiInputEC).ExBridgeLoadRatingType == true && isBridgeLoadResistnace != true)
                    continue;
                if (listTypeOfCombi_EC.Contains((ml as ICombiInputEC).TypeCombiEC))
                {
                    var combi = new ContainerItem(ml.Name, ml.Id, TypeContainerItem.combi, Relation.Empty);
                    var tle = ml.TypeLinear_Envelope;
                    // Maps the model's linear/envelope kind onto the UI combination type.
                    // EnvelopeMinimum becomes plain Envelope, and SaveCombinationToSM maps
                    // Envelope back to EnvelopeMinimum. Any other value leaves TypeCombi at its
                    // default.
                    switch (tle)
                    {
                        case TypeLinEnv.Linear:
                            combi.TypeCombi = SyneLin.WsBase.TypeCombi.Linear;
                            break;
                        case TypeLinEnv.EnvelopeMaximum:
                            combi.TypeCombi = SyneLin.WsBase.TypeCombi.EnvelopeMaximum;
                            break;
                        case TypeLinEnv.EnvelopeMinimum:
                            combi.TypeCombi = SyneLin.WsBase.TypeCombi.Envelope;
                            break;
                        case TypeLinEnv.Diagram:
                            combi.TypeCombi = SyneLin.WsBase.TypeCombi.Diagram;
                            break;
                    }
                    combi.TypeOfCombi_EC = GetInternalType((ml as ICombiInputEC).TypeCombiEC);
                    combi.ExBridgeLoadRatingType = (ml as ICombiInputEC).ExBridgeLoadRatingType;
                    combi.BridgeLoadRatingType = (ml as ICombiInputEC).BridgeLoadRatingType;
                    // The phase comes from the first construction stage whose Combinations contain
                    // this combination's id. The phase is matched by the stage's id. If the stage
                    // is in one stage with id 4, the phase with Id 4 is used; if no phase has that
                    // id, the result is null and the fallback below applies.
                    foreach (IConstructionStage conS in conConstructionStage)
                    {
                        if (conS.Combinations.Where(c => c.Id == ml.Id).FirstOrDefault() != null)
                        {
                            combi.Phase = allPhaseList.Where(c => c.Id == conS.Id).FirstOrDefault();
                            break;
                        }
                    }
                    if (combi.Phase == null)
                    {
                        combi.Phase = allCaseContainerPhase;
                    }

                    // In SelectForResultsUlsSls mode the combination is added to ItemsLC here and
                    // also to ItemsCombi_LC at the end of this iteration, so it appears in both
                    // collections.
                    if (combiGenerateFor == GenerateFor.SelectForResultsUlsSls)
                    {
                        CCParent.ItemsLC.Add(combi);
                    }

                    foreach (var item in ml.Items)
                    {
                        {
                            // A combination item refers to another combination. All such
                            // references share one "Combinations" header node under this
                            // combination.
                            if (item.CombiItemTypeData == CombiItemType.Combination) // Combination
                            {
                                // The search for an existing header looks only in combi.ItemsLC,
                                // where the header is placed in every mode except
                                // SelectForResults.
                                ContainerItem depCombi = combi.ItemsLC.Where(c => c.TypeContainerItem == TypeContainerItem.combigroup).FirstOrDefault();
                                if (depCombi == null)
                                {
                                    depCombi = new ContainerItem(Resources.CombinationsHeader, 0, 0, TypeContainerItem.combigroup);
                                    if (combiGenerateFor == GenerateFor.SelectForResults)
                                    {
                                        combi.Items.Add(depCombi);
                                    }
                                    else
                                    {
                                        combi.ItemsLC.Add(depCombi);
                                    }
                                }
                                // The child node keeps the referenced combination's name and id,
                                // with the coefficient from this item.
                                ContainerItem combinationInput = new ContainerItem(item.Combination.Name, item.Coeff, item.Combination.Id, TypeContainerItem.combi);
                                if (combiGenerateFor == GenerateFor.SelectForResults)
                                {
                                    depCombi.Items.Add(combinationInput);
                                }
                                else
                                {
                                    depCombi.ItemsLC.Add(combinationInput);
                                }
                            }
                            else // Load Groups
                            {
                                // Load case items are matched against every load group, whether it
                                // sits directly in allLCList or inside a case group. AddLoadGroup
                                // adds the case only under groups that contain it.
                                foreach (ContainerItem ci in allLCList)  // load case + load group
                                {
                                    if (ci.TypeContainerItem == TypeContainerItem.casegroup)
                                    {
                                        foreach (ContainerItem ci2 in ci.ItemsLC)  // load cases
                                        {
                                            AddLoadGroup(combiGenerateFor, combi, item, ci2);
                                        }
                                    }
                                    if (ci.TypeContainerItem == TypeContainerItem.group)
                                    {
                                        AddLoadGroup(combiGenerateFor, combi, item, ci);
                                    }
                                }
                            }
                        }
                    }
                    // Where the finished combination node goes depends on the mode: ItemsCombi_LC
                    // for UlsSls, ItemsLC for SelectForResults, and Items for every other mode.
                    if (combiGenerateFor == GenerateFor.SelectForResultsUlsSls)
                    {
                        CCParent.ItemsCombi_LC.Add(combi);
                    }
                    else if (combiGenerateFor == GenerateFor.SelectForResults)
                    {
                        CCParent.ItemsLC.Add(combi);
                    }
                    else
                    {
                        CCParent.Items.Add(combi);
                    }


                }
            }
            return CCParent;
        }

        /// <summary>
        /// Adds the load case of itemLc under ci, inside a copy of load group itemLg, but only when
        /// itemLg contains a load node with that case id and itemLc is a load case item. The copy
        /// of the group is created on the first matching case and reused afterwards. For example,
        /// cases LC1 (1.35) and LC2 (1.5) in group G1 produce one G1 copy with coefficient 1.35
        /// holding LC1 at 1.35 and LC2 at 1.5, because the group takes the first case's
        /// coefficient.
        /// </summary>
        private static void AddLoadGroup(GenerateFor combiGenerateFor, ContainerItem ci, ICombiItem itemLc, ContainerItem itemLg)
        {
            // Load groups
            if (itemLg.ItemsLC.Where(c => c.IdLc == itemLc.LoadCase.Id && c.TypeContainerItem == TypeContainerItem.load && itemLc.CombiItemTypeData == CombiItemType.LoadCase).FirstOrDefault() != null)
            {
                // has been already added
                ContainerItem loadGroup = ci.ItemsLC.Where(c => c.IdLc == itemLg.IdLc && c.TypeContainerItem == TypeContainerItem.group).FirstOrDefault();
                // No copy of this group exists yet under the combination, so it is created here
                // together with its first load case.
                if (loadGroup == null) // together with load case
                {
                    // The two false flags are passed to the ContainerItem copy constructor. The
                    // group's own coefficient is then overwritten with the item's coefficient.
                    ContainerItem newLoadGroup = new ContainerItem(itemLg, false, false);
                    newLoadGroup.Coeff = itemLc.Coeff;
                    ContainerItem newLoadCase = new ContainerItem(itemLc.LoadCase.Name, itemLc.Coeff, itemLc.LoadCase.Id, TypeContainerItem.load);
                    if (combiGenerateFor == GenerateFor.SelectForResults)
                    {
                        newLoadGroup.Items.Add(newLoadCase);
                        ci.Items.Add(newLoadGroup);
                    }
                    else
                    {
                        newLoadGroup.ItemsLC.Add(newLoadCase);
                        ci.ItemsLC.Add(newLoadGroup);
                    }
                    return;
                }
                else
                {
                    // The group copy already exists, which the lookup finds in ci.ItemsLC, so only
                    // the load case node is appended to it.
                    ContainerItem newLoadCase = new ContainerItem(itemLc.LoadCase.Name, itemLc.Coeff, itemLc.LoadCase.Id, TypeContainerItem.load);
                    if (combiGenerateFor == GenerateFor.SelectForResults)
                    {
                        loadGroup.Items.Add(newLoadCase);
                    }
                    else
                    {
                        loadGroup.ItemsLC.Add(newLoadCase);
                    }
                }
            }

        }

        /// <summary>
        /// Opens the load combinations manager for the current model. The edited combinations are
        /// saved only when the dialog closes with a true result, and the selected result class is
        /// then refreshed.
        /// </summary>
        public void NewCombination(IServiceInputParam serviceInputParam)
        {
            IStructuralModel structModel = serviceInputParam.StructuralModel;
            IContainer<ICombiInput> combiSel = structModel.ContainerStorage.GetContainer<ICombiInput>();
            IContainer<IConstructionStage> conConstructionStage = structModel.ContainerStorage.GetContainer<IConstructionStage>();
            ObservableCollection<ContainerItem> allCombiList = new ObservableCollection<ContainerItem>();
            ObservableCollection<ContainerItem> allLCList = new ObservableCollection<ContainerItem>();
            ObservableCollection<ContainerPhase> allPhaseList = new ObservableCollection<ContainerPhase>();
            ObservableCollection<ContainerUserTypeOfBridge> myUserTypeofBridge = new ObservableCollection<ContainerUserTypeOfBridge>();
            // The empty phase, load group and combination collections are passed to these helpers,
            // and the same collections are then given to the dialog.
            GetPhaseDataControl(structModel, allPhaseList);
            GetLoadGroupDataContract(structModel, allLCList, allPhaseList, myUserTypeofBridge, GenerateFor.Combination, false);
            GetCombinationDataContract(structModel, allCombiList, allLCList, allPhaseList, combiSel, conConstructionStage, false);
            // The country defaults to CZ and is replaced by the code of the first project data
            // entry when one exists.
            CountryCode Country = CountryCode.CZ;
            IContainer<IProjectData> conGeneralProp = null;
            if (structModel.ContainerStorage.TryGetContainer(out conGeneralProp) && conGeneralProp.Any())
            {
                Country = conGeneralProp.First().Code;
            }
            try
            {

                // The highest existing combination key, or 0 when there are no combinations, is
                // passed to the dialog.
                int maxKeyCombi = 0;
                if (combiSel.GetElements().Any())
                {
                    maxKeyCombi = combiSel.GetElements().Keys.Max();
                }
                // bNational is false only when the country code's text is "SIA", and true for
                // every other country, such as CZ.
                bool bNational = Country.ToString() != "SIA" ? true : false;
                CombinationInputWindow dialog = new CombinationInputWindow(bNational, 0, allCombiList, allLCList, allPhaseList, 
                    expandCheckBoxCombinations , "Designer", true, true, true, false, maxKeyCombi);
                dialog.Title = Resources.LoadCombinationsManager;

                // On TestData, the id of every combination listed in the dialog is collected. A
                // listed id with no stored combination gets a fresh combination from the factory,
                // and that id is collected instead. Every collected id is then removed from the
                // combination container before it is refreshed.
                dialog.TestData += (object s, EventArgs eargs) =>
                {
                    IList<int> combIdList = new List<int>();
                    foreach (ContainerItem ci in allCombiList)
                    {
                        foreach (ContainerItem ciSub in ci.Items)
                        {
                            ICombiInput combiInp = null;
                            if (combiSel.GetElements().TryGetValue(ciSub.IdLc, out combiInp) == false)
                            {
                                combiInp = structModel.LoadingFactory.CreateCombiInput();
                                combIdList.Add(combiInp.Id);
                            }
                            else
                            {
                                combIdList.Add(combiInp.Id);
                            }
                        }
                    }
                    foreach (int id in combIdList)
                    {
                        combiSel.Remove(id);
                    }
                    combiSel.Refresh(false);
                };

                // The model is written only after the window closes with DialogResult true. A
                // cancelled dialog leaves the model untouched.
                dialog.Closed += (object s, Telerik.Windows.Controls.WindowClosedEventArgs eargs) =>
                {
                    if (dialog.DialogResult == true)
                    {
                        SaveCombinationToSM(serviceInputParam, structModel, combiSel, conConstructionStage, allCombiList, false, true);
                        // When a result class item is selected, it is refilled from the updated
                        // containers. The check results are modified only if the refill reports
                        // true.
                        if (SelectedContainerItem != null)
                        {
                            var combiSelection = structModel.ContainerStorage.GetContainer<ICombiInput>();
                            var loadCaseContainer = structModel.ContainerStorage.GetContainer<ILoadCase>();
                            var resultClassContainer = structModel.ContainerStorage.GetContainer<IResultClass>();
                            if (FillStandAloneResultClass(structModel, loadCaseContainer, combiSelection, resultClassContainer, SelectedContainerItem, false, ref presentedResultClass, ref SelectedContainerItem))
                            {
                                ModifyCheckResult(serviceInputParam);
                            }
                        }
                        combiSel.Refresh(false);
                        // OnCloseOKNewCombination fires at most once per subscription, because it
                        // is cleared right after it is invoked.
                        if (OnCloseOKNewCombination != null)
                        {
                            OnCloseOKNewCombination(null, null);
                            OnCloseOKNewCombination = null;
                        }
                    }
                };
                // An exception thrown while building or showing the dialog is caught, and the
                // method returns normally.
                dialog.ShowDialog();
            }
            catch (Exception)
            {


            }


        }

        /// <summary>
        /// Save combination
        /// </summary>
        public static bool SaveCombinationToSM(IServiceInputParam serviceInputParam, IStructuralModel structModel,
            IContainer<ICombiInput> combiSel, IContainer<IConstructionStage> conConstructionStageMy,
            ObservableCollection<ContainerItem> allCombiList, bool isBLR, bool callNotification)
        {
            // containerWasModified becomes true on any creation, real change, stage move, item
            // addition or deletion, and it is the method's return value.
            bool containerWasModified = false;
            IContainer<ILoadGroup> conLoadGroup = structModel.ContainerStorage.GetContainer<ILoadGroup>();
            IContainer<ILoadCase> conLoadCase = structModel.ContainerStorage.GetContainer<ILoadCase>();
            IList<int> combIdList = new List<int>();
            IList<ICombiInput> addedCombinations = new List<ICombiInput>();
            IList<ICombiInput> modifiedCombinations = new List<ICombiInput>();
            
            // Step 1: Regenerate combinations
            IContainer<IConstructionStage> conConstructionStage = conConstructionStageMy;
            // Before the loop the stages lose only the combinations that this save deletes (of
            // the saved kind and missing from the edited list). The others keep their stage; the
            // loop moves a created or changed one to the stage its phase names, and an unchanged
            // one skips the reassignment step through the CompareCombi continue.
            if (conConstructionStage != null)
            {
                // The ids of every combination still listed in the edited tree, taken from each
                // group's Items.
                List<int> listedIds = allCombiList.SelectMany(ci => ci.Items).Select(ciSub => ciSub.IdLc).ToList();
                foreach (IConstructionStage cs in conConstructionStage)
                {
                    foreach (ICombiInput deleted in cs.Combinations.Where(c => !listedIds.Contains(c.Id) && (c as ICombiInputEC).ExBridgeLoadRatingType == isBLR).ToList())
                    {
                        cs.Combinations.Remove(deleted);
                    }
                }
            }
            // Each sub-item of each group is one combination, matched to the stored one by IdLc.
            foreach (ContainerItem ci in allCombiList)
            {
                // SAVE -> ADD new COMBI + UPDATE
                // UPDATE EXISTED COMBI
                foreach (ContainerItem ciSub in ci.Items)
                {
                    ICombiInput combiInp = null;

                    // An unknown id creates a combination with that same id, so ids chosen in the
                    // dialog are kept.
                    if (combiSel.GetElements().TryGetValue(ciSub.IdLc, out combiInp) == false)
                    {
                        // CREATE nre combination
                        combiInp = structModel.LoadingFactory.CreateCombiInput(ciSub.IdLc);
                        addedCombinations.Add(combiInp);
                        containerWasModified = true;
                        combIdList.Add(combiInp.Id);
                    }
                    else
                    {
                        combIdList.Add(combiInp.Id);
                        // An unchanged combination is still recorded in combIdList, which keeps
                        // the delete pass below from removing it.
                        if (CompareCombi(ciSub, combiInp, structModel))
                        {
                            continue;
                        }
                        
                        containerWasModified = true;
                        modifiedCombinations.Add(combiInp);
                    }

                    // The target stage is the one whose id equals the phase id. A null phase, a
                    // phase id of 0 or less, or no stage container leaves cs null, and the
                    // combination is then removed from every stage.
                    IConstructionStage cs = null;
                    if (ciSub.Phase != null && ciSub.Phase.Id > 0 && conConstructionStage != null)
                    {
                        conConstructionStage.TryGetValue(ciSub.Phase.Id, out cs);
                    }
                    bool foundConstStage = false;
                    // Every stage that holds the combination other than the target loses it. For
                    // example, a combination in stage 1 with phase 3 is removed from stage 1 and
                    // added to stage 3, and both stages are marked modified.
                    var conststages = conConstructionStage?.Where(st => st.Combinations.Contains(combiInp));
                    if (conststages != null)
                        foreach (IConstructionStage containsCombiStage in conststages)
                        {
                            if (containsCombiStage == cs) //correct cs
                            {
                                foundConstStage = true;
                            }
                            else  // inccorect cs
                            {
                                containsCombiStage.Combinations.Remove(combiInp);
                                containsCombiStage.Modify();
                            }
                        }

                    if (!foundConstStage && cs != null)
                    {
                        containerWasModified = true;
                        cs.Combinations.Add(combiInp);
                        cs.Modify();
                    }


                    // Name and items are rewritten from the tree, and the old items are cleared
                    // first so that repeated saves do not duplicate them.
                    combiInp.Name = ciSub.Name;
                    combiInp.Items.Clear();


                    switch (ciSub.TypeCombi)
                    {
                        case SyneLin.WsBase.TypeCombi.Diagram:
                            combiInp.TypeLinear_Envelope = TypeLinEnv.Diagram;
                            break;
                        case SyneLin.WsBase.TypeCombi.Linear:
                            combiInp.TypeLinear_Envelope = TypeLinEnv.Linear;
                            break;
                        case SyneLin.WsBase.TypeCombi.Envelope:
                            combiInp.TypeLinear_Envelope = TypeLinEnv.EnvelopeMinimum;
                            break;
                        case SyneLin.WsBase.TypeCombi.EnvelopeMaximum:
                            combiInp.TypeLinear_Envelope = TypeLinEnv.EnvelopeMaximum;
                            break;
                    }
                    (combiInp as ICombiInputEC).TypeCombiEC = GetExternalType(ciSub.TypeOfCombi_EC);
                    (combiInp as ICombiInputEC).ExBridgeLoadRatingType = ciSub.ExBridgeLoadRatingType;
                    (combiInp as ICombiInputEC).BridgeLoadRatingType = ciSub.BridgeLoadRatingType;
                    // Children of a combination are either the "Combinations" header, whose
                    // entries refer to other combinations, or load group nodes, whose entries are
                    // load cases. Both are read from ItemsLC.
                    foreach (ContainerItem ciSub2 in ciSub.ItemsLC)
                    {
                        if (ciSub2.TypeContainerItem == TypeContainerItem.combigroup)
                        {

                            foreach (ContainerItem ciSub3 in ciSub2.ItemsLC)
                            {
                                ICombiInput comInp = null;
                                // A referenced combination is added only if its id is in the
                                // combination container when this line runs. Unknown ids are
                                // skipped silently.
                                if (combiSel.TryGetValue(ciSub3.IdLc, out comInp))
                                {
                                    ICombiItem newCombItem = structModel.LoadingFactory.CreateCombiItem();
                                    newCombItem.Combination = comInp;
                                    newCombItem.Coeff = ciSub3.Coeff;
                                    combiInp.Items.Add(newCombItem);
                                    containerWasModified = true;
                                }
                            }
                        }
                        else
                        {
                            // Load cases are looked up by id in the model's load case container,
                            // and ids not found there are dropped. The group node itself is not
                            // stored, only its cases and coefficients.
                            foreach (ContainerItem ciSub3 in ciSub2.ItemsLC)
                            {
                                ILoadCase loadCase = null;
                                if (conLoadCase.TryGetValue(ciSub3.IdLc, out loadCase))
                                {
                                    ICombiItem newCombItem = structModel.LoadingFactory.CreateCombiItem();
                                    newCombItem.LoadCase = loadCase;
                                    newCombItem.Coeff = ciSub3.Coeff;
                                    combiInp.Items.Add(newCombItem);
                                    containerWasModified = true;
                                }
                            }
                        }
                    }
                    combiInp.Modify();
                }
            }
            // The keys are copied to a list first, because combinations are removed from the
            // container inside the loop.
            List<int> idCombinationKeys = combiSel.GetElements().Keys.ToList();

            // DELETE
            IContainer<IResultClass> conResClass = structModel.ContainerStorage.GetContainer<IResultClass>();
            foreach (int combiId in idCombinationKeys)
            {
                // A combination is deleted only if the edited list no longer holds it and its
                // bridge-load-rating flag matches isBLR. A save for one kind therefore never
                // deletes combinations of the other kind.
                if (combIdList.Contains(combiId) == false && ((ICombiInput)combiSel.GetElements()[combiId] as ICombiInputEC).ExBridgeLoadRatingType == isBLR)
                {
                    // remove also from result class
                    foreach (IResultClass rc in conResClass)
                    {
                        // Any result class entry that points to the deleted combination by id is
                        // removed, so no result class keeps a reference to it.
                        ISelectionItemForResults sifr = rc.Items.Where(c => c.LoadItem is ICombiInput && (c.LoadItem as CI.DataModel.IModelItem).Id == combiId).FirstOrDefault();
                        if (sifr != null)
                        {
                            rc.Items.Remove(sifr);
                        }
                    }
                    containerWasModified = true;
                    // The delete notification is sent before Remove, while the combination can
                    // still be read from the container.
                    if (callNotification)
                    {
                        structModel.ModelChanges.NotifyItemDelete(combiSel.GetElements()[combiId]);
                    }
                    combiSel.Remove(combiId);
                }
            }

            // This runs after all deletions, so references from surviving combinations to deleted
            // ones are cleared in one pass.
            UpdateCombinationData(structModel);

            // Add and change notifications are sent only after every create, update and delete is
            // finished.
            if (callNotification)
            {
                foreach (ICombiInput item in addedCombinations)
                {
                    structModel.ModelChanges.NotifyItemAdd(item);
                }

                foreach (ICombiInput item in modifiedCombinations)
                {
                    structModel.ModelChanges.NotifyItemChange(item);
                }
            }

            return containerWasModified;
        }

        /// <summary>
        /// Removes, from every combination, each item that refers to a combination whose id is no
        /// longer a key in the container. Items with a null Combination, and load case items, are
        /// kept.
        /// </summary>
        private static void UpdateCombinationData(IStructuralModel structModel)
        {
            IContainer<ICombiInput> combinationContainer = structModel.ContainerStorage.GetContainer<ICombiInput>();
            foreach (ICombiInput combinationInput in combinationContainer.GetElements().Values)
            {
                List<ICombiItem> itemsToRemove = new List<ICombiItem>();

                // Items are collected first and removed in a second loop, because removing from
                // Items while enumerating it would break the enumeration.
                foreach (ICombiItem combinationItem in combinationInput.Items)
                {
                    if (combinationItem.CombiItemTypeData == CombiItemType.Combination && combinationItem.Combination != null && !combinationContainer.GetElements().ContainsKey(combinationItem.Combination.Id))
                    {
                        itemsToRemove.Add(combinationItem);
                    }
                }

                foreach (ICombiItem combinationItem in itemsToRemove)
                {
                    combinationInput.Items.Remove(combinationItem);
                }

                // Modify is called only on combinations that actually lost items.
                if (itemsToRemove.Any())
                {
                    combinationInput.Modify();
                }
            }
        }

        /// <summary>
        /// Opens the load group manager for the model and saves the edited groups and cases back
        /// when the window closes with DialogResult true.
        /// </summary>
        public void NewLoadCaseLoadGroup(IServiceInputParam serviceInputParam)
        {
            IStructuralModel structModel = serviceInputParam.StructuralModel;
            ObservableCollection<ContainerItem> allCombiList = new ObservableCollection<ContainerItem>();
            ObservableCollection<ContainerItem> allLCList = new ObservableCollection<ContainerItem>();
            ObservableCollection<ContainerUserTypeOfBridge> myUserTypeofBridge = new ObservableCollection<ContainerUserTypeOfBridge>();
            ObservableCollection<ContainerPhase> allPhaseList = new ObservableCollection<ContainerPhase>();
            GetPhaseDataControl(structModel, allPhaseList);
            GetLoadGroupDataContract(structModel, allLCList, allPhaseList, myUserTypeofBridge, GenerateFor.LoadGroup, false);

            IContainer<ILoadGroup> conLoadGroup = structModel.ContainerStorage.GetContainer<ILoadGroup>();
            // idLCNew becomes the highest id among groups that are not default, or whose id is
            // above 99999, and it is 0 when there are none. For example, with a default group 1, a
            // user group 5 and a default group 100000, it is 100000.
            int idLCNew = 0;
            foreach (ILoadGroup ilg in conLoadGroup.GetElements().Values)
            {
                if (ilg.IsDefault == false || ilg.Id > 99999)
                {
                    if (ilg.Id > idLCNew)
                    {
                        idLCNew = ilg.Id;
                    }
                }
            }
            IContainer<IProjectData> conGeneralProp = null;
            IProjectData projectDataTo = null;
            // The first project data entry is used, and its TypeBridge is passed to the window
            // below.
            if (structModel.ContainerStorage.TryGetContainer(out conGeneralProp) && conGeneralProp.Any())
            {
                projectDataTo = conGeneralProp.First();
            }

            // The ModelGenerator named instance supplies a generator assembly name only when it is
            // a StructuralModelOrigin. Otherwise generatorName stays empty.
            structModel.ContainerStorage.NamedInstanceMap.TryGetValue("ModelGenerator", out var applicationObject);
            var app = applicationObject as StructuralModelOrigin;

            string generatorName = string.Empty;
            if (app != null)
            {
                generatorName = app.GeneratorAssemblyName;
            }

            var loadGroups = new LoadGroupCaseWindow(true, allLCList, allPhaseList, myUserTypeofBridge, projectDataTo.TypeBridge, false, idLCNew, 0);

            loadGroups.Title = Resources.LoadGroupManager;
            // The save runs only on OK and passes the SelectedContainerItem field by ref, together
            // with the result class currently shown and the OnCloseOKEditLoadGroup handler.
            loadGroups.Closed += (s, eargs) =>
            {
                if (loadGroups.DialogResult == true)
                {
                    SaveLoadGroupLoadCaseToSM(serviceInputParam, structModel, allLCList, myUserTypeofBridge, projectDataTo, ref SelectedContainerItem, presentedResultClass, OnCloseOKEditLoadGroup, false, true);

                }
            };
            loadGroups.ShowDialog();
        }
    }
}
