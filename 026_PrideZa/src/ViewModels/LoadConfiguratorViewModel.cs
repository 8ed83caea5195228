/*
 * Lets the user put imported load cases and linear combinations into result classes and hands the
 * changes back to the dialog's caller. OnDialogOpened reads a State from the dialog parameters and
 * fills ImportedItems with up to two groups. It then builds ResultClasses, mapping each class's
 * combination selections onto the combination objects already in those groups, so the groups must
 * exist first. Editing marks result classes and combinations as edited, and deleting a class
 * records its id. When the dialog closes with OK, RaiseRequestClose adds the edited, created and
 * deleted result classes and the edited combinations to the result parameters under the public
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using Prism.Commands;
using Prism.Services.Dialogs;
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.Diagnostics;
using PrideZa.LoadImporter.Design;
using PrideZa.LoadImporter.Design.ViewModels;
using PrideZa.Plugin.Check.ViewModels;
using PrideZa.Store.States;
using CI.Common.DataModel;
using PrideZa.Store;
using PrideZa.LoadImporter.Design.Dialog;

namespace PrideZa.ViewModels
{
    public partial class LoadConfiguratorViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Keys under which RaiseRequestClose adds its lists to the dialog result parameters, and
        /// under which the caller reads them.
        /// </summary>
        public const string CreatedResultClassesListKey = "createdResultClassesList";
        public const string EditedResultClassesListKey = "editedResultClassesList";
        public const string EditedCombinationsListKey = "editedCombinationsList";
        public const string DeletedResultClassesListKey = "deletedResultClassesList";
        public const string LoadCaseStateKey = "loadConfigState";

        private readonly IDialogService dialogService;

        private readonly IIdeaLogger ideaLogger = CICoreApp.Instance.LoggerFactory.CreateLogger();

        /// <summary>
        /// Ids of result classes removed through DeleteResultClass; the list itself goes into the
        /// OK result under DeletedResultClassesListKey.
        /// </summary>
        private List<int> deletedClases = new List<int>();

        /// <summary>
        /// Filled in OnDialogOpened: the load case group first, then the combinations group, each
        /// added only when it has items.
        /// </summary>
        public ObservableCollection<LoadGroup> ImportedItems { get; } = new ObservableCollection<LoadGroup>();

        private State state;        

        /// <summary>
        /// Each command calls a private handler; dialogService is used only to show the hint
        /// dialog.
        /// </summary>
        public LoadConfiguratorViewModel(IDialogService dialogService)
        {
            this.dialogService = dialogService;
            SaveCommand = new DelegateCommand(OnSave);
            AddResultClassCommand = new DelegateCommand(AddResultClassItem);
            DeleteCommand = new DelegateCommand(DeleteAllSelectedItems);
            ShowHintCommand = new DelegateCommand(ShowHintDialog);
        }

        public ICommand AddResultClassCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public ICommand ShowHintCommand { get; set; }

        private ObservableCollection<ResultClassItem> resultClasses = new ObservableCollection<ResultClassItem>();

        public ObservableCollection<ResultClassItem> ResultClasses
        {
            get { return resultClasses; }
            set
            {
                SetProperty(ref resultClasses, value);
            }
        }

        public ICommand SaveCommand { get; set; }

        private object selectedItem;

        /// <summary>
        /// The getter reads SelectedItems rather than the backing field. It gives the first
        /// selected used item if there is one, otherwise the first selected imported item, and null
        /// when nothing is selected.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (SelectedItems?.Count > 0)
                {
                    return SelectedItems[0];
                }

                return null;
            }
            set
            {
                SetProperty(ref selectedItem, value);
            }
        }

        private ObservableCollection<object> selectedImportedItems;

        public ObservableCollection<object> SelectedImportedItems
        {
            get { return selectedImportedItems; }
            // The four dependent properties are computed from both selection collections, so
            // replacing this collection notifies them all. Adding to or removing from the same
            // collection raises nothing here.
            set
            {
                SetProperty(ref selectedImportedItems, value);
                RaisePropertyChanged(nameof(SelectedItems));
                RaisePropertyChanged(nameof(SelectedItem));
                RaisePropertyChanged(nameof(IsSelectedListHomogeneous));
                RaisePropertyChanged(nameof(IsSelectedOneItem));
            }
        }

        private ObservableCollection<object> selectedUsedItems;

        public ObservableCollection<object> SelectedUsedItems
        {
            get { return selectedUsedItems; }
            set
            {
                SetProperty(ref selectedUsedItems, value);
                RaisePropertyChanged(nameof(SelectedItems));
                RaisePropertyChanged(nameof(SelectedItem));
                RaisePropertyChanged(nameof(IsSelectedListHomogeneous));
                RaisePropertyChanged(nameof(IsSelectedOneItem));
            }
        }

        /// <summary>
        /// Each read builds a new collection with used items before imported ones, so changing the
        /// returned collection leaves the selection as it was.
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get
            {
                ObservableCollection<object> selectedItemsList = new ObservableCollection<object>();

                if (SelectedUsedItems?.Count > 0)
                    selectedItemsList.AddRange(SelectedUsedItems);

                if (SelectedImportedItems?.Count > 0)
                    selectedItemsList.AddRange(SelectedImportedItems);

                return selectedItemsList;
            }
            set
            {

            }
        }

        // all selected items are of the same type
        public bool IsSelectedListHomogeneous
        {
            get
            {
                ObservableCollection<object> selectedItemsList = SelectedItems;

                // A null SelectedItem means the selection is empty, which counts as homogeneous.
                if (this.SelectedItem == null)
                    return true;

                Type firstType = this.SelectedItem.GetType();
                foreach(object selectedItem in selectedItemsList)
                {
                    if (selectedItem.GetType() != firstType)
                        return false;
                }

                return true;
            }
        }

        public bool IsSelectedOneItem
        {
            get
            {
                return SelectedItems.Count == 1;
            }
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            ideaLogger.Trace("Dialog opened");
            LoadCaseState = new LoadCaseState();

            // The State must be supplied under the key "state"; everything below dereferences it.
            state = parameters.GetValue<State>("state");

            // Refreshes the load case state from the model before any groups are built from
            // state.ImportedLoading.
            state.LoadCaseState.UpdateLoadCaseStateFromModel(state);

            // create grouping for imported items
            LoadGroup importedGroup = GetLoadCases(state.ImportedLoading);
            if (importedGroup != null)
            {
                if (importedGroup.Items?.Any() == true)
                {
                    ImportedItems.Add(importedGroup);
                }
            }

            var usedGroup = GetLinearCombinations(state.ImportedLoading);
            if (usedGroup != null)
            {
                if (usedGroup.Items?.Any() == true)
                {
                    ImportedItems.Add(usedGroup);
                }
            }

            // Must run after both groups are added: CreateResultClassItem matches combinations
            // against ImportedItems, and the "Auto" fallback takes every item in it.
            ResultClasses = new ObservableCollection<ResultClassItem>(GetResultClasses(state.ImportedLoading, ImportedItems));
        }

        public override void RaiseRequestClose(IDialogResult dialogResult)
        {
            ideaLogger.Trace("RaiseRequestClose");
            if (dialogResult.Result == ButtonResult.OK)
            {
                // A class with NewName null counts as created whatever its IsEdited flag. A class
                // with a NewName goes into the edited list only when IsEdited is true, and
                // unedited named classes are not reported.
                var editedResultClasses = resultClasses.Where(rc => rc.IsEdited && rc.NewName != null).Select(CreateResultClass).ToArray();
                var createdResultClasses = resultClasses.Where(rc => rc.NewName == null).Select(CreateResultClass).ToArray();

                // This also writes the rebuilt combination inputs back into their combination
                // items.
                var editedCombinations = GetEditedCombiItems();

                dialogResult.Parameters.Add(EditedResultClassesListKey, editedResultClasses);
                dialogResult.Parameters.Add(CreatedResultClassesListKey, createdResultClasses);
                dialogResult.Parameters.Add(DeletedResultClassesListKey, deletedClases);
                dialogResult.Parameters.Add(EditedCombinationsListKey, editedCombinations);
            }

            // Runs for every result; the change lists are attached only for OK.
            base.RaiseRequestClose(dialogResult);
        }

        /// <summary>
        /// Gets new combination definitions to be saved in model.
        /// </summary>
        /// <returns></returns>
        private List<ICombiInput> GetEditedCombiItems()
        {
            List<ICombiInput> editedCombiInputs = new List<ICombiInput>(); 
            // The items of all groups are searched, because the position of the combinations group
            // in ImportedItems depends on which groups exist.
            if (ImportedItems.Count > 0)
            {
                // The "as" cast yields null for load case items, which is why the loop checks
                // combinationItem with "?.". Copies placed in result classes share Source with
                // these imported objects, so an edit made through a copy is found here once per
                // combination.
                var description = ImportedItems.Where(g => g.Items != null).SelectMany(g => g.Items).Select(item => item as CombinationNewObj);
                foreach (CombinationNewObj combinationItem in description)
                {
                    if (combinationItem?.Source.IsEdited == true)
                    {
                        CombinationItem combination = combinationItem.Source as CombinationItem;
                        // Builds a fresh ICombiInput from the edited combination through the
                        // connection's concrete models. It then stores it back into the item, so
                        // the item and the returned list hold the same object.
                        ICombiInput combiInput = state.ConnectionData.ConcreteModels.CreateCombiInputFromCombiItem(combination.Combination);
                        combination.SetCombination(combiInput);

                        editedCombiInputs.Add(combiInput);
                    }
                }
            }

            return editedCombiInputs;
        }

        private void AddResultClassItem()
        {
            ideaLogger.Trace("AddResultClassItem");
            // Tries "Result class {count+1}" and moves up until the name is free. Example: with
            // three classes named "Result class 1", "Auto" and "Result class 4", count is 3,
            // "Result class 4" is taken, and the new class becomes "Result class 5".
            int count = resultClasses.Count();
            while (resultClasses.SingleOrDefault(x => x.Name == string.Format("Result class {0}", count + 1)) != null)
            {
                count++;
            }

            ResultClasses.Add(new ResultClassItem()
            {
                Name = string.Format("Result class {0}", count + 1),
                IsEdited = true
            });
        }

        /// <summary>
        /// Wraps item in a new object bound to rG, and a combination copy keeps the same Source as
        /// the original. rG is marked edited even when item is neither type and nothing is added.
        /// </summary>
        public void AddNewItem(ResultClassItem rG, object item)
        {
            rG.IsEdited = true;
            if (item is LoadCaseItem loadCaseItem)
            {
                rG.SelectedItems.Add(new LoadCaseItem(loadCaseItem, rG));
            }
            else if (item is CombinationNewObj combinationItem)
            {
                rG.SelectedItems.Add(new CombinationNewObj(combinationItem.Source, rG));
            }
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters, so ordinal string order follows numeric
        /// order: "LC2" becomes "LC0000000002" and sorts before "LC10", which becomes
        /// "LC0000000010". PadLeft never truncates, so runs longer than ten digits stay as they
        /// are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "\\d+", match => match.Value.PadLeft(10, '0'));
        }

        private void ShowHintDialog()
        {
            // Shows the hint dialog with empty parameters and no callback.
            this.dialogService.ShowDialog(Constants.HintLoadDialogKey, new DialogParameters(), null);
        }

        private void DeleteAllSelectedItems()
        {
            // Only the used-items selection is deleted; items selected in the imported list are
            // left alone.
            foreach (object selectedItem in this.SelectedUsedItems)
            {
                DeleteItem(selectedItem);
            }
        }

        private void DeleteItem(object selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }

            // A result class is deleted as a whole and its id is recorded for the OK result.
            if (selectedItem is ResultClassItem resultClass)
            {
                DeleteResultClass(resultClass);
                return;
            }

            if (selectedItem is LoadCaseItem loadCaseItem)
            {
                // The owning class is found by the Id of the item's ResultClass. The exact item
                // object is then removed from it, and the owner is marked edited so it is reported
                // on OK. When no owner matches, nothing changes and nothing is logged.
                ResultClassItem owner = ResultClasses.SingleOrDefault(x => x.Id == loadCaseItem.ResultClass.Id);
                if (owner != null)
                {
                    owner.SelectedItems.Remove(loadCaseItem);
                    owner.IsEdited = true;
                    return;
                }
            }
            else if (selectedItem is CombinationNewObj combinationItem)
            {
                ResultClassItem owner = ResultClasses.SingleOrDefault(x => x.Id == combinationItem.ResultClass.Id);
                if (owner != null)
                {
                    owner.SelectedItems.Remove(combinationItem);
                    owner.IsEdited = true;
                    return;
                }
            }
            else
            {
                ideaLogger.Trace($"Unknown type of selection item{selectedItem}");
            }
        }

        public void DeleteResultClass(ResultClassItem resClass)
        {
            // The id is recorded before the class leaves the list, so every deleted class is
            // reported on OK.
            deletedClases.Add(resClass.Id);
            ResultClasses.Remove(resClass);
        }

        private LoadGroup GetLinearCombinations(IContainerStorage storage)
        {
            // Without a combination container the group is null, and OnDialogOpened skips it.
            if (!storage.TryGetContainer<ICombiInput>(out var combinations))
            {
                return null;
            }

            return GetLinearCombinations(combinations);
        }

        private LoadGroup GetLinearCombinations(IContainer<ICombiInput> combinations)
        {            
            ideaLogger.Trace($"GetLinearCombinations{combinations.Count()}");
            // Imported combinations belong to no result class yet, hence the null owner. They keep
            // container order, unlike load cases, which are sorted by name.
            var lbcs = combinations.Select(combination => new CombinationNewObj(new CombinationItem(combination), null));
            LoadGroup group = new LoadGroup() { Name = "Combinations" };
            group.Items = new ObservableCollection<LoadItemBase>(lbcs);
            return group;
        }

        private LoadGroup GetLoadCases(IContainerStorage storage)
        {
            if (!storage.TryGetContainer<ILoadCase>(out var loadCases))
            {
                return null;
            }

            return GetLoadCases(loadCases);
        }

        /// <summary>
        /// Gets all load cases sorted by name
        /// </summary>
        /// <param name="loadCases"></param>
        /// <returns></returns>
        private LoadGroup GetLoadCases(IContainer<ILoadCase> loadCases)
        {
            ideaLogger.Trace($"GetLoadCases{loadCases.Count()}");
            // Sorted by padded name, so "LC2" comes before "LC10".
            var loadCaseItems = loadCases.Select(lc => new LoadCaseItem(lc)).OrderBy(x => PadNumbers(x.Name));

            LoadGroup group = new LoadGroup() { Name = "Load cases" };
            group.Items = new ObservableCollection<LoadItemBase>(loadCaseItems);
            return group;
        }

        private IEnumerable<ResultClassItem> GetResultClasses(IContainerStorage storage, IEnumerable<LoadGroup> allLoading)
        {
            // When the storage has no result class container or it is empty, the fallback below
            // builds a single "Auto" class holding every item of every imported group, marked
            // edited.
            if (storage.TryGetContainer<IResultClass>(out var resultClasses))
            {
                if (resultClasses?.Count() > 0)
                {
                    return GetResultClasses(resultClasses);
                }
            }

            ideaLogger.Trace("GetResultClasses - none");
            ideaLogger.Trace("GetResultClasses2");
            return new[]
            {
                new ResultClassItem(allLoading.SelectMany(l => l.Items))
                {
                    Name = "Auto",
                    IsEdited = true
                }
            };
        }

        private IEnumerable<ResultClassItem> GetResultClasses(IContainer<IResultClass> resultClasses)
        {
            ideaLogger.Trace($"GetResultClasses{resultClasses.Count()}");
            // Select is lazy: CreateResultClassItem runs only when the sequence is enumerated,
            // which happens once, when OnDialogOpened builds the ObservableCollection.
            return resultClasses.Select(CreateResultClassItem);
        }

        private void OnSave()
        {
            ideaLogger.Trace("RaiseRequestClose");
            // OK is the result RaiseRequestClose checks before it attaches the change lists.
            RequestClose(ButtonResult.OK);
        }

        private ResultClassItem CreateResultClassItem(IResultClass resultClass)
        {
            var resultClassItem = new ResultClassItem(resultClass);

            // With no selection items, the class keeps whatever SelectedItems its constructor gave
            // it.
            if (resultClass.SelectionItems == null)
            {
                return resultClassItem;
            }

            var selectionItems = new List<LoadItemBase>(resultClass.SelectionItems.Count);
            // Flattening Items needs no null check: OnDialogOpened adds only groups with items,
            // and that work is done before result classes are built.
            var mappableItems = ImportedItems.SelectMany(imit => imit.Items).OfType<CombinationNewObj>().ToArray();
            foreach (var selectionItem in resultClass.SelectionItems)
            {
                var applicable = selectionItem.Applicable;
                switch (applicable)
                {
                    case ILoadCase lc:
                        selectionItems.Add(new LoadCaseItem(lc, resultClassItem));
                        break;

                    case ICombiInput combi:
                        // A stored combination is matched to an imported one by Id; if none
                        // matches, the selection is dropped without a log entry. The new object
                        // shares the matched Source, so edits made through it reach
                        // GetEditedCombiItems.
                        var combiItem = mappableItems?.SingleOrDefault(x => (x.Source as CombinationItem).Combination.Id == combi.Id);
                        if (combiItem != null)
                            selectionItems.Add(new CombinationNewObj(combiItem.Source, resultClassItem));
                        break;

                    default:
                        ideaLogger.Trace($"Unknown type of selection item{applicable}");
                        break;
                }
            }
            // Load cases and combinations are sorted together by padded name.
            resultClassItem.SelectedItems = new ObservableCollection<LoadItemBase>(selectionItems.OrderBy(x => PadNumbers(x.Name)));

            // Raised once for each result class created.
            RaisePropertyChanged(nameof(ResultClasses));

            return resultClassItem;
        }
    }
}
