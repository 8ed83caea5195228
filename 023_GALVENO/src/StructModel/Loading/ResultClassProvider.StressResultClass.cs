/*
 * Builds the candidate and selected combination lists for a stress result class, shows modal
 * dialogs that edit ordinary and stress result classes, and exposes the result class currently
 * being presented. GetListForStressRC fills two caller-supplied lists from the model's containers
 * and, as a side effect, removes items that no longer qualify from the result class. Both Edit
 * methods create empty lists, fill them, pass them to a WPF dialog, and after an OK write the
 * name, the selection and, for ordinary classes, the description back to the class. Any change
 * raises notifications through the element and through the model's change tracking.
 */
using CI.LibrariesPresentation;
using CI.StructuralElements;
using GALVENO.StructModel.EpsText;
using SyneLin.OpenModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.StructModel.Loading
{
    public partial class ResultClassProvider : CI.BasicTypes.StandardWindows.IResultClassProvider, IResultClassProviderCore
    {
        /// <summary>
        /// Appends to allList every ULS combination input and ULS combination result that is
        /// assigned to at least one construction stage and is not yet in resultClass. It then
        /// rebuilds selList from resultClass.Items, keeping only items that still qualify. The
        /// method only appends, so callers pass empty lists.
        /// </summary>
        public void GetListForStressRC(IList<ResultClassItem> allList, IList<ResultClassItem> selList, IResultClass resultClass)
        {
            // Read once and scanned by every stage-membership test below, so a combination
            // assigned to no stage is neither offered nor kept.
            CI.DataModel.IContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> containerStage = resultClassProviderData.StructModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();

            #region ULS
            CI.DataModel.IContainer<ICombiInput> containerCombi = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ICombiInput>();
            foreach (KeyValuePair<int, ICombiInput> combi in containerCombi.GetElements())
            {
                // The last test compares by reference, so an input already in the class reaches
                // only selList, through the loop further down. For example, three staged ULS
                // inputs with one already selected give two allList entries.
                if (combi.Value.CombiType() == TypeOfCombi.ULS && containerStage.GetElements().Any(st => st.Value.Combinations.Contains(combi.Value)) && !resultClass.Items.Any(it => (object)it.LoadItem == (object)combi.Value))
                {

                    // Combination inputs are tagged LimitAnalysis, which lets the dialog tell them
                    // apart from combination results.
                    ResultClassItem combinationItem = new ResultClassItem()
                    {
                        Name = combi.Value.Name,
                        Id = combi.Value.Id,
                        Description = GetDescription(combi.Value),
                        TypeOfLoad = TypeOfLoad(combi.Value),
                        TypeClassEvaluation = TypeClassEvaluation.LimitAnalysis,
                        TypeOfCombi_EC = (combi.Value as ICombiInputEC).TypeCombiEC,
                        TypeOfCombi = (combi.Value as ICombiInputEC).CombiType()
                    };
                    allList.Add(combinationItem);
                }
            }
            #endregion //ULS_END

            #region COMBI_RESULTS
            CI.DataModel.IContainer<ICombiResult> containerICR = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ICombiResult>();
            foreach (KeyValuePair<int, ICombiResult> combi in containerICR.GetElements())
            {
                // A result without an input is skipped before CombiType is called on that input.
                // Stage membership is tested on the result's input, because stages list inputs and
                // not results.
                if (combi.Value.CombiInput != null && combi.Value.CombiInput.CombiType() == TypeOfCombi.ULS && containerStage.GetElements().Any(st => st.Value.Combinations.Contains(combi.Value.CombiInput)) && !resultClass.Items.Any(it => (object)it.LoadItem == (object)combi.Value))
                {
                    // Results are tagged StressAnalysis, and their EC combination type is taken
                    // from the underlying input.
                    ResultClassItem combinationItem = new ResultClassItem()
                    {
                        Name = combi.Value.Name,
                        Id = combi.Value.Id,
                        Description = GetDescription(combi.Value),
                        TypeOfLoad = TypeOfLoad(combi.Value),
                        TypeClassEvaluation = TypeClassEvaluation.StressAnalysis,
                        TypeOfCombi_EC = (combi.Value.CombiInput as ICombiInputEC).TypeCombiEC,
                        TypeOfCombi = combi.Value.CombiType()
                    };
                    allList.Add(combinationItem);
                }
            }
            #endregion //COMBI_RESULTS_END

            #region DEALING_WITH_MISSING_ITEMS
            // Removals are collected here and applied after the loop, because removing from
            // resultClass.Items while enumerating it would break the enumeration.
            List<ISelectionItemForResults> deleteFromRCItems = new List<ISelectionItemForResults>();
            foreach (ISelectionItemForResults item in resultClass.Items)
            {
                // The defaults matter. An item whose LoadItem is not a load case, combination
                // result or combination input keeps all true. It is listed in selList with
                // LimitAnalysis and undef types.
                bool all = true;
                TypeClassEvaluation tce = TypeClassEvaluation.LimitAnalysis;
                TypeOfCombi_EC typeCombEc = TypeOfCombi_EC.undef;
                TypeOfCombi tc = TypeOfCombi.undef;
                // Plain load cases never belong in a stress result class, so they are always
                // dropped.
                if (item.LoadItem is ILoadCase)
                {
                    deleteFromRCItems.Add(item);
                    all = false;
                }
                else if (item.LoadItem is ICombiResult)
                {
                    // The lookup by Id confirms that the result still exists in the model. A
                    // deleted result leaves ico null, and the item is dropped.
                    containerICR.GetElements().TryGetValue((item.LoadItem as CI.DataModel.IModelItem).Id, out ICombiResult ico);
                    if (ico == null)
                    {
                        deleteFromRCItems.Add(item);
                        all = false;
                    }
                    else
                    {
                        // A result that exists but is no longer ULS, or whose input is in no
                        // stage, is dropped as well.
                        if ((item.LoadItem as ICombiResult).CombiType() != TypeOfCombi.ULS)
                        {
                            deleteFromRCItems.Add(item);
                            all = false;
                        }
                        if (!containerStage.GetElements().Any(st => st.Value.Combinations.Contains((item.LoadItem as ICombiResult).CombiInput)))
                        {
                            deleteFromRCItems.Add(item);
                            all = false;
                        }
                    }
                    // Only a result that passed every check gets its real evaluation and
                    // combination types.
                    if (all)
                    {
                        tce = TypeClassEvaluation.StressAnalysis;
                        typeCombEc = ((item.LoadItem as ICombiResult).CombiInput as ICombiInputEC).TypeCombiEC;
                        tc = (item.LoadItem as ICombiResult).CombiType();
                    }
                }
                else if (item.LoadItem is ICombiInput)
                {
                    // This mirrors the result branch. Existence is checked in the input container,
                    // and stage membership is checked on the input itself.
                    containerCombi.GetElements().TryGetValue((item.LoadItem as CI.DataModel.IModelItem).Id, out ICombiInput ico);
                    if (ico == null)
                    {
                        deleteFromRCItems.Add(item);
                        all = false;
                    }
                    else
                    {
                        if ((item.LoadItem as ICombiInputEC).CombiType() != TypeOfCombi.ULS)
                        {
                            deleteFromRCItems.Add(item);
                            all = false;
                        }
                        if (!containerStage.GetElements().Any(st => st.Value.Combinations.Contains((item.LoadItem as ICombiInput))))
                        {
                            deleteFromRCItems.Add(item);
                            all = false;
                        }
                    }
                    if (all)
                    {
                        tce = TypeClassEvaluation.LimitAnalysis;
                        typeCombEc = (item.LoadItem as ICombiInputEC).TypeCombiEC;
                        tc = (item.LoadItem as ICombiInputEC).CombiType();
                    }

                }
                // Survivors get the same fields as allList entries, so the dialog can show both
                // lists the same way.
                if (all)
                {
                    ResultClassItem combinationItem = new ResultClassItem()
                    {
                        Name = (item.LoadItem as CI.DataModel.IModelItem).Name,
                        Id = (item.LoadItem as CI.DataModel.IModelItem).Id,
                        Description = GetDescription(item.LoadItem as CI.DataModel.IModelItem),
                        TypeOfLoad = TypeOfLoad(item.LoadItem as CI.DataModel.IModelItem),
                        TypeClassEvaluation = tce,
                        TypeOfCombi_EC = typeCombEc,
                        TypeOfCombi = tc
                    };
                    selList.Add(combinationItem);
                }
            }
            foreach (ISelectionItemForResults item in deleteFromRCItems)
            {
                resultClass.Items.Remove(item);
            }
            // Modify is called only when something was removed, so an unchanged class is not
            // marked as modified.
            if (deleteFromRCItems.Count > 0)
            {
                resultClass.Modify();
            }
            #endregion // DEALING_WITH_MISSING_ITEMS_END
        }


        /// <summary>
        /// Fills the lists through GetListForRC and shows SelectCombinationControl modally. It
        /// returns true only if the dialog closed with OK and the name, description or selection
        /// changed.
        /// </summary>
        public bool EditResultsClass(IResultClass resultClass, bool editable)
        {
            IList<ResultClassItem> allList = new List<ResultClassItem>();
            IList<ResultClassItem> selList = new List<ResultClassItem>();

            GetListForRC(allList, selList, resultClass);

            UI.StructModel.SelectCombinationControl selectCombinationControl = new UI.StructModel.SelectCombinationControl((resultClass as CI.DataModel.IModelItem).Name,
                                                                                resultClass.Description, allList, selList,
                                                                                resultClass.TypeResultClass, false, editable);

            // The dialog is owned by the main window only when that window exists and is active.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
            {
                if (System.Windows.Application.Current.MainWindow.IsActive)
                {
                    selectCombinationControl.Owner = System.Windows.Application.Current.MainWindow;
                }
            }

            selectCombinationControl.Title = UI.StructModel.Properties.Resources.ResultsClass;
            // The dialog opens at 50, 100 by default. When the main window is not maximized and
            // its Left is known, the dialog sits 25 pixels right of that window's left edge, so a
            // Left of 300 gives 325.
            selectCombinationControl.Top = 50;
            selectCombinationControl.Left = 100;

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow.WindowState != System.Windows.WindowState.Maximized && !double.IsNaN(System.Windows.Application.Current.MainWindow.Left))
            {
                selectCombinationControl.Left = System.Windows.Application.Current.MainWindow.Left + 25;
            }

            // ShowDialog blocks until the dialog closes. DialogResult is a nullable bool, so only
            // an explicit true counts as OK.
            selectCombinationControl.ShowDialog();
            if (selectCombinationControl.DialogResult == true)
            {
                bool changed = false;
                // An empty name from the dialog is ignored, so a class cannot be renamed to blank.
                if ((resultClass as CI.DataModel.IModelItem).Name != selectCombinationControl.Name && !string.IsNullOrEmpty(selectCombinationControl.Name))
                {
                    (resultClass as CI.DataModel.IModelItem).Name = selectCombinationControl.Name;
                    changed = true;
                }
                if (resultClass.Description != selectCombinationControl.Description)
                {
                    resultClass.Description = selectCombinationControl.Description;
                    changed = true;
                }
                // ChangeContent sets the update type but does not by itself make the method return
                // true.
                if (selectCombinationControl.ChangeContent)
                {
                    resultClass.TypeUpdateResultClass = TypeUpdateResultClass.Changed;
                }
                // The selection is written back through UpdateRCFromList. Its result is OR-ed in,
                // so a rename or a selection change is each enough to notify.
                changed |= UpdateRCFromList(selList, resultClass);
                // Listeners are informed twice: through the element's own property-change call
                // with an empty property name, and through the model's change tracking.
                if (changed)
                {
                    (resultClass as CI.DataModel.ElementBase).NotifyPropertyChanged("");
                    ((CI.DataModel.IModelChanges)resultClassProviderData.StructModel.ModelChanges).NotifyItemChange(resultClass as CI.DataModel.IModelItem);
                }
                return changed;
            }
            return false;
        }

        /// <summary>
        /// Runs the same flow with the stress lists and SelectStressCombinationControl. The
        /// description is not written back here, so only the name and the selection can change the
        /// class.
        /// </summary>
        public bool EditStressResultsClass(IResultClass resultClass, bool editable)
        {
            IList<ResultClassItem> allList = new List<ResultClassItem>();
            IList<ResultClassItem> selList = new List<ResultClassItem>();

            GetListForStressRC(allList, selList, resultClass);
            UI.StructModel.SelectStressCombinationControl selectStressCombinationControl = new UI.StructModel.SelectStressCombinationControl((resultClass as CI.DataModel.IModelItem).Name, resultClass.Description,
                                                                                allList, selList, resultClass.TypeResultClass, false, editable);

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
            {
                if (System.Windows.Application.Current.MainWindow.IsActive)
                {
                    selectStressCombinationControl.Owner = System.Windows.Application.Current.MainWindow;
                }
            }

            selectStressCombinationControl.Title = UI.StructModel.Properties.Resources.ResultsClass;
            selectStressCombinationControl.Top = 50;
            selectStressCombinationControl.Left = 100;

            if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null && System.Windows.Application.Current.MainWindow.WindowState != System.Windows.WindowState.Maximized && !double.IsNaN(System.Windows.Application.Current.MainWindow.Left))
            {
                selectStressCombinationControl.Left = System.Windows.Application.Current.MainWindow.Left + 25;
            }

            selectStressCombinationControl.ShowDialog();
            if (selectStressCombinationControl.DialogResult == true)
            {
                bool changed = false;
                // The name is read through the dialog's FrameworkElement view, which is the WPF
                // Name property and not any member the control type may declare under that name.
                string controlName = (selectStressCombinationControl as System.Windows.FrameworkElement).Name;
                if ((resultClass as CI.DataModel.IModelItem).Name != controlName && !string.IsNullOrEmpty(controlName))
                {
                    (resultClass as CI.DataModel.IModelItem).Name = controlName;
                    changed = true;
                }
                if (selectStressCombinationControl.ChangeContent)
                {
                    resultClass.TypeUpdateResultClass = TypeUpdateResultClass.Changed;
                }
                changed |= UpdateRCFromList(selList, resultClass);
                if (changed)
                {
                    (resultClass as CI.DataModel.ElementBase).NotifyPropertyChanged("");
                    ((CI.DataModel.IModelChanges)resultClassProviderData.StructModel.ModelChanges).NotifyItemChange(resultClass as CI.DataModel.IModelItem);
                }
                return changed;
            }
            return false;
        }


        #region IResultClassProvider_EVENTS_ATRIBUTY
        public event EventHandler Redraw;

        public event CanRedrawEventHandler CanRedraw;

        public event EventHandler OnCloseOKEditLoadGroup;

        public event EventHandler OnCloseOKEditResultsClass;

        public event EventHandler OnCloseOKNewCombination;

        public event EventHandler OnCloseOKEditSelectResultsClass;

        /// <summary>
        /// A plain wrapper over presentedResultClass with no change notification.
        /// </summary>
        public IResultClass PresentedResultClass
        {
            get
            {
                return presentedResultClass;
            }

            set
            {
                presentedResultClass = value;
            }
        }

        /// <summary>
        /// Derived from the presented class, and null when none is set. The setter is empty, so
        /// assignments are discarded.
        /// </summary>
        public string NamePresentedResultClass
        {
            get
            {
                if (presentedResultClass != null)
                {
                    return (presentedResultClass as CI.DataModel.IModelItem).Name;
                }
                return null;
            }
            set
            {

            }
        }
        #endregion // END IResultClassProvider_EVENTS_ATRIBUTY

    }

}
