/*
 * Backs the dialog for browsing, editing and deleting connection design items from the private and
 * company design sets. RefreshDialogData loads the proposed items on a worker thread, keeps only
 * those of the first private and first company set allowed by the two filter flags, fetches each
 * item's picture with four parallel workers backed by a picture cache, and then rebuilds
 * DesignItems and selects its first entry. Save and Delete send the change through the cloud
 * client, pull all data again through the synchronizer and then reload the dialog. IsBusy gates
 * the CanExecute of all five commands, and IsEditing and SelectedDesignItem carry the edit state
 * that Edit, Cancel and Close read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ConDesignBrowserUI.Properties;
using ConDesignBrowserUI.View;
using CI.Common;
using SyneLin.Controls;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Prism.Commands;
using PrideZa.ConDesignProposer;

namespace ConDesignBrowserUI.ViewModel
{
    public class ManagerDlgVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// One static logger is shared by every instance; each property change, command click and
        /// CanExecute evaluation below is traced through it.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.managerdlg", LoggerCreationOptions.CreateDistinctLogger);

        /// <summary>
        /// Helper for Repository access 
        /// </summary>
        private readonly IConDesignRepository conDesignRepository;
        /// <summary>
        /// Helper for Dataservice access 
        /// </summary>
        private readonly IConDesignProposer conDesignProposer;
        /// <summary>
        /// Design set synchronizer.
        /// </summary>
        private readonly IDesignSetSynchronizer synchronizer;

        /// <summary>
        /// Designset client.
        /// </summary>
        private readonly IConnectionBrowserCloudClient client;

        /// <summary>
        /// Current typology like plate column and plate connectim
        /// </summary>
        private readonly ConTypology typology;

        /// <summary>
        /// Item collection from Dataservice.
        /// </summary>
        private ObservableCollection<DesignItemVM> itemsView = null;

        /// <summary>
        /// Filter flag for the private set; it starts true, so the first load run by the
        /// constructor includes private set items.
        /// </summary>
        private bool privateSet = true;

        /// <summary>
        /// Filter flag for the company set; it also starts true, so by default both sets are shown.
        /// </summary>
        private bool companySet = true;

        /// <summary>
        /// Picture bytes keyed by design item id. It lives as long as this view model and is never
        /// cleared, so later reloads fetch from the repository only items not seen before. It is
        /// concurrent because the four download workers read and write it at once.
        /// </summary>
        private ConcurrentDictionary<Guid, byte[]> picturesCache = new ConcurrentDictionary<Guid, byte[]>();

        /// <summary>
        /// Select design item 
        /// </summary>
        private DesignItemVM selectedDesignItem = null;

        /// <summary>
        /// Editing is active means edit buttons are not active
        /// </summary>
        private bool isEditing = false;

        /// <summary>
        /// Dialog is busy and buttons are disabled
        /// </summary>
        private bool isBusy = false;

        /// <summary>
        /// Only the commands' CanExecute is re-queried here, with no property-change notification,
        /// so buttons follow this flag through their commands.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            // Setting true disables all five commands because every CanExecute predicate checks
            // IsBusy first.
            set { isBusy = value; RaiseCommandsCanExecute(); }
        }

        public bool PrivateSetManager
        {
            get
            {
                return this.privateSet;
            }
            set
            {
                // Each assignment, even of the current value, runs a full reload synchronously on
                // the calling thread.
                ideaLogger.LogDebug($"Setting Private set filter value to {value}.");
                this.privateSet = value;
                this.OnPropertyChanged("PrivateSetManager");
                this.RefreshDialogData();
            }
        }

        public bool CompanySetManager
        {
            get
            {
                return this.companySet;
            }
            set
            {
                // As with the private flag, every assignment reloads all items and pictures before
                // the setter returns.
                ideaLogger.LogDebug($"Setting Company set filter value to {value}.");
                this.companySet = value;
                this.OnPropertyChanged("CompanySetManager");
                this.RefreshDialogData();
            }
        }

        public CDSSelectionVM CDSSelection { get; set; }

        /// <summary>
        /// Collection of design items from the sets selected in dialog
        /// </summary>
        public ObservableCollection<DesignItemVM> DesignItems
        {
            get { return itemsView; }
            // Reloads replace the whole collection instead of editing it, so bindings receive a
            // new instance each time.
            internal set { itemsView = value; OnPropertyChanged("DesignItems"); }
        }


        /// <summary>
        /// Selected item from DesignItems
        /// Can be null
        /// </summary>
        public DesignItemVM SelectedDesignItem
        {
            get { return selectedDesignItem; }
            set
            {
                // A null value is allowed and is logged separately. It happens when a reload finds
                // no items.
                if (value != null)
                {
                    ideaLogger.LogDebug($"Selected item set to id = '{value.DesignItem.ConDesignItemId}', name = '{value.Name}'.");
                }
                else
                {
                    ideaLogger.LogDebug("Selected item set to null.");
                }

                selectedDesignItem = value;
                OnPropertyChanged("SelectedDesignItem");
                // Edit and Delete both depend on the selection, so their enabled state is
                // re-queried on every assignment.
                EditCommand.RaiseCanExecuteChanged();
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Means that edit is active
        /// </summary>
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                ideaLogger.LogDebug($"Editing mode set to {value}.");
                // IsNotEditing has no field of its own and is derived from this one, so both
                // notifications are raised together.
                isEditing = value;
                OnPropertyChanged("IsEditing");
                OnPropertyChanged("IsNotEditing");
            }
        }

        /// <summary>
        /// Opposite of flag to use in xaml
        /// </summary>
        public bool IsNotEditing
        {
            get { return !isEditing; }
        }

        #region Commands
        /// <summary>
        /// For Edit button
        /// </summary>
        public DelegateCommand EditCommand { get; }

        /// <summary>
        /// For Cancel button
        /// </summary>
        public DelegateCommand CancelCommand { get; set; }

        /// <summary>
        /// For Delete button
        /// </summary>
        public DelegateCommand DeleteCommand { get; }

        /// <summary>
        /// For Close button
        /// </summary>
        public DelegateCommand<ManagerDlg> CloseCommand { get; }

        /// <summary>
        /// For Save button
        /// </summary>
        public DelegateCommand SaveCommand { get; }
        #endregion


        /// <summary>
        /// Constructor for Edit, where you need to know current typology from the current connection
        /// </summary>
        public ManagerDlgVM(
            IConnectionBrowserCloudClient client,
            IDesignSetSynchronizer synchronizer,
            IConDesignProposer proposer,
            IConDesignRepository conDesignRepository,
            ConTypology currentTypology,
            string currentCode,
            IConTypologySelection selection)
        {
            // currentTypology is stored as given. The other services are kept for loading, saving,
            // deleting and synchronizing.
            this.conDesignProposer = proposer;
            this.conDesignRepository = conDesignRepository;
            this.client = client;
            this.typology = currentTypology;
            this.synchronizer = synchronizer;

            // A fresh selection view model is created for every dialog instance.
            this.CDSSelection = new CDSSelectionVM();

            // Commands
            this.EditCommand = new DelegateCommand(OnEditCommand, () =>
            {
                // Every predicate tests IsBusy first, so a running save or delete disables all
                // buttons. Edit and Delete also need a selected item.
                if (this.IsBusy)
                {
                    ideaLogger.LogTrace("CanEdit returns false, because the dialog is Busy.");
                    return false;
                }

                if (this.SelectedDesignItem == null)
                {
                    ideaLogger.LogTrace("CanEdit returns false, because no item is selected.");
                    return false;
                }

                ideaLogger.LogTrace("CanEdit returns true.");
                return true;
            });

            // Cancel needs only a dialog that is not busy. OnCancelCommand still reads
            // SelectedDesignItem.
            this.CancelCommand = new DelegateCommand(OnCancelCommand, () =>
            {
                if (this.IsBusy)
                {
                    ideaLogger.LogTrace("CanCancel returns false, because the dialog is Busy.");
                    return false;
                }

                ideaLogger.LogTrace("CanCancel returns true.");
                return true;
            });

            this.DeleteCommand = new DelegateCommand(OnDeleteCommand, () =>
            {
                if (this.IsBusy)
                {
                    ideaLogger.LogTrace("CanDelete returns false, because the dialog is Busy.");
                    return false;
                }

                if (this.SelectedDesignItem == null)
                {
                    ideaLogger.LogTrace("CanDelete returns false, because no item is selected.");
                    return false;
                }

                ideaLogger.LogTrace("CanDelete returns true.");
                return true;
            });

            // The dialog parameter is not consulted. Only IsBusy decides whether Close is enabled.
            this.CloseCommand = new DelegateCommand<ManagerDlg>(OnCloseCommand, dialog =>
            {
                if (this.IsBusy)
                {
                    ideaLogger.LogTrace("CanClose returns false, because the dialog is Busy.");
                    return false;
                }

                ideaLogger.LogTrace("CanClose returns true.");
                return true;
            });

            this.SaveCommand = new DelegateCommand(OnSaveCommand, () =>
            {
                if (this.IsBusy)
                {
                    ideaLogger.LogTrace("CanSave returns false, because the dialog is Busy.");
                    return false;
                }

                ideaLogger.LogTrace("CanSave returns true.");
                return true;
            });

            // Runs last because it assigns SelectedDesignItem, whose setter calls EditCommand and
            // DeleteCommand, so all commands must exist first. The constructor blocks until items
            // and pictures are loaded.
            RefreshDialogData();
        }

        /// <summary>
        /// Close button in dialog
        /// </summary>
        private void OnCloseCommand(ManagerDlg dlg)
        {
            ideaLogger.LogInformation("Clicked Close.");
            // A confirmation prompt appears only when an item is selected and has unsaved changes.
            // Otherwise the dialog closes at once.
            if (this.SelectedDesignItem != null && this.SelectedDesignItem.IsDirty)
            {
                ideaLogger.LogDebug("Showing confirmation dialog.");
                MessageDialog.YesNo(Resources.CancelPromptTitle, Resources.CancelPromptMessage, MessageDesign.Caution, (result) =>
                {
                    ideaLogger.LogDebug($"Confirmation dialog wa closed with result {result}.");
                    if (result == true)
                    {
                        ideaLogger.LogDebug("Closing dialog...");
                        // On a confirmed close this calls the parameterless Close and logs the
                        // event afterwards. The other path logs first and calls Close(false).
                        dlg.Close();
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Cancel", "button"), "ManagerDlg");
                    }
                });
            }
            else
            {
                ideaLogger.LogDebug("Closing without showing confirmation dialog.");
                ideaLogger.LogEventInformation(new NavigationClickEvent("Cancel", "button"), "ManagerDlg");
                // Closing without a prompt passes false to Close, unlike the confirmed path.
                dlg.Close(false);
            }
        }


        /// <summary>
        /// Edit button in dialog
        /// </summary>
        private void OnEditCommand()
        {
            ideaLogger.LogInformation("Clicked Edit.");
            ideaLogger.LogDebug("Setting the edit mode.");
            // Relies on CanEdit having ensured a selected item, so SelectedDesignItem is not null
            // here.
            IsEditing = true;
            SelectedDesignItem.IsEditMode = true;
        }

        /// <summary>
        /// Cancel button in dialog
        /// </summary>
        private void OnCancelCommand()
        {
            ideaLogger.LogInformation("Clicked Cancel.");
            // Assumes an item is selected. A clean item skips the prompt, and a dirty one is
            // reverted only after a Yes answer.
            if (this.SelectedDesignItem.IsDirty)
            {
                ideaLogger.LogDebug("Selected item's data were changed, showing confirmation dialog.");
                MessageDialog.YesNo(Resources.CancelPromptTitle, Resources.CancelPromptMessage, MessageDesign.Caution, (result) =>
                {
                    ideaLogger.LogDebug($"Confirmation dialog was closed with result {result}.");
                    if (result == true)
                    {
                        // Runs inside the prompt's callback, so the edit mode ends only when the
                        // user confirms.
                        CancelEditing();
                    }
                });
            }
            else
            {
                ideaLogger.LogDebug("Selected item's data were not changed.");
                CancelEditing();
            }
        }

        private void CancelEditing()
        {
            ideaLogger.LogDebug("Cancelling the edit mode.");
            // Leaves the edit mode on both the dialog and the item, then puts the item's values
            // back through RestoreValues.
            IsEditing = false;
            this.SelectedDesignItem.IsEditMode = false;
            this.SelectedDesignItem.RestoreValues();

            // Next lines ensure INotifyPropertyChanged interface between internal structure and controls in the dialog
            var designItemVM = SelectedDesignItem;
            // Assigning null and then the same item raises SelectedDesignItem twice and re-queries
            // Edit and Delete, so bound controls reread the restored values.
            SelectedDesignItem = null;
            SelectedDesignItem = designItemVM;
        }

        /// <summary>
        /// Reload data in the dialog, happens mainly after changes in database
        /// </summary>
        private void RefreshDialogData()
        {
            // The stopwatch covers the whole reload, including the blocking wait on the worker
            // task.
            var sw = Stopwatch.StartNew();
            // Workers add finished tuples of item, picture and set here. Its order is the order in
            // which downloads complete, not the proposer's order.
            var itemVmData = new ConcurrentQueue<(IConDesignItem item, byte[] image, ConDesignSet set)>();

            // can't use async here because WPF constructor can't be async and we are still on UI thread
            Task.Run(async () =>
            {
                ideaLogger.LogDebug("Reading data start.");

                {
                    // Items of this built-in set are excluded from both filters below.
                    var ideaSetId = new Guid(ConDesignProposer.PrideZaDesignSetID);
                    
                    var designSetsQueryable = this.conDesignProposer.ProposeDesignSets();
                    var privateSets = designSetsQueryable.Where(w => w.Type == ConDesignSetType.Internal && w.Id != ideaSetId);
                    var companySets = designSetsQueryable.Where(w => w.Type == ConDesignSetType.External && w.Id != ideaSetId);
                    // Only the first set of each type is used. Items of any further private or
                    // company set are not shown.
                    bool isPrivateSetPresent = privateSets.Any();
                    bool isCompaySetPresent = companySets.Any();

                    // When no set of a type exists, its id falls back to Guid.Empty.
                    var privateSetId = isPrivateSetPresent ? privateSets.FirstOrDefault().Id : Guid.Empty;
                    var companySetId = isCompaySetPresent ? companySets.FirstOrDefault().Id : Guid.Empty;

                    ideaLogger.LogTrace("IDEA set id is " + ideaSetId.ToString() + ".");

                    // RequiredTypology is null, so items of every typology are requested and then
                    // filtered only by set.
                    var proposerItems = conDesignProposer.ProposeItems(new ProposalPreferences {
                        RequiredTypology = null
                    });

                    ideaLogger.LogDebug($"Obtained {proposerItems.Count()} propose items for all topologies.");

                    // The lambda reads both flags on the worker thread when the queue is filled.
                    // For example, with PrivateSetManager false and CompanySetManager true, only
                    // items of the first company set are queued.
                    ConcurrentQueue<IConDesignItem> privateItems = new ConcurrentQueue<IConDesignItem>(proposerItems
                        .Where(w => ((w.ConDesignSetId == privateSetId) && (PrivateSetManager)) || ((w.ConDesignSetId == companySetId) && (CompanySetManager))));
                    List<ConcurrentQueue<IConDesignItem>> proposeResultsList = new List<ConcurrentQueue<IConDesignItem>>();
                    // The list holds one queue, and all four workers drain it.
                    proposeResultsList.Add(privateItems);

                    ideaLogger.LogDebug($"Obtained {proposeResultsList.Count()} non-IDEA set propose items for all topologies.");

                    List<Task> downloadTasks = new List<Task>();

                    // Four workers share the queue, and TryDequeue hands each item to exactly one
                    // of them. A worker ends when it finds the queue empty.
                    for (int i = 0; i < 4; i++)
                    {
                        downloadTasks.Add(Task.Run(async () =>
                        {
                            IConDesignItem taskToProcess = null;

                            foreach (var proposal in proposeResultsList)
                            {
                                while (proposal.TryDequeue(out taskToProcess))
                                {
                                    byte[] picture = null;

                                    // A cache hit skips the repository. A miss leaves picture
                                    // null, so the block below fetches it.
                                    if (picturesCache.ContainsKey(taskToProcess.ConDesignItemId))
                                    {
                                        picture = picturesCache[taskToProcess.ConDesignItemId];
                                        ideaLogger.LogTrace($"Obtained {picture.Length} bytes of picture data for '{taskToProcess.ConDesignItemId}' from cache.");
                                    }

                                    if (picture == null)
                                    {
                                        ideaLogger.LogTrace($"Getting picture data for '{taskToProcess.ConDesignItemId}' from repository...");
                                        // The repository result is stored in the cache, so the
                                        // next reload of the same item reads it from memory.
                                        picture = await conDesignRepository.GetPictureAsync(taskToProcess.ConDesignItemId);
                                        ideaLogger.LogTrace($"Obtained {picture.Length} bytes of picture data for '{taskToProcess.ConDesignItemId}' from repository.");
                                        picturesCache[taskToProcess.ConDesignItemId] = picture;
                                    }

                                    // Each item's design set is looked up by its own set id, so
                                    // the view model can later report the set type in save and
                                    // delete events.
                                    itemVmData.Enqueue((taskToProcess, picture, this.conDesignProposer.GetDesignSet(taskToProcess.ConDesignSetId)));
                                }
                            }
                        }));
                    }

                    ideaLogger.LogDebug($"Waiting for {downloadTasks.Count()} parallel tasks to download pictures.");
                    // The outer task ends only after all four workers finish, and the .Wait()
                    // below then releases the calling thread.
                    await Task.WhenAll(downloadTasks);
                }
                
            }).Wait();

            // Runs after the blocking wait, so itemVmData already holds every result.
            ideaLogger.LogDebug($"Constructing {itemVmData.Count()} picture VM.");
            var itemVms = itemVmData.Select(data => new DesignItemVM(data.item, data.image, data.set));
            ideaLogger.LogDebug($"Constructed {itemVms.Count()} design items VMs.");
            // With no items the collection is empty and the selection becomes null, which disables
            // Edit and Delete.
            DesignItems = new ObservableCollection<DesignItemVM>(itemVms);
            // Each reload resets the selection to the first item, whichever item was selected
            // before.
            this.SelectedDesignItem = this.DesignItems.FirstOrDefault();
            sw.Stop();

            // Elapsed is passed as a structured log argument rather than interpolated into the
            // message.
            ideaLogger.LogDebug("Reading data end. Elapsed {Elapsed} ms.", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Save button on Edit panel
        /// </summary>
        private async void OnSaveCommand()
        {
            try
            {
                ideaLogger.LogInformation("Clicked Save.");
                // Disables all commands for the whole round trip. Both the success path and the
                // failure path set it back to false.
                this.IsBusy = true;
                var item = this.SelectedDesignItem.DesignItem;

                ideaLogger.LogDebug($"Storing new values to design item '{item.ConDesignItemId}', name = '{this.SelectedDesignItem.Name}', design code = '{this.SelectedDesignItem.DesignCode}', version = '{this.SelectedDesignItem.Version}'.");
                // The edited values are written into the underlying item before the cloud call, so
                // after a failed update the item still holds them.
                item.DesignCode = this.SelectedDesignItem.DesignCode;
                item.Version = this.SelectedDesignItem.Version;
                item.Name = this.SelectedDesignItem.Name;

                ideaLogger.LogDebug("Saving item with id {ConBrowser_DesignItemId}", item.ConDesignItemId.ToString());
                // The cloud update comes first. The pull below then brings local data up to date,
                // so the later reload shows the saved values.
                await this.client.UpdateDesignItemAsync(item, CancellationToken.None);

                ideaLogger.LogEventInformation(new DesignSolutionUpdatedEvent(item.ConDesignItemId.ToString(), this.selectedDesignItem.DesignSet.Type.ToString()));

                ideaLogger.LogDebug("Synchronizing Connection Browser data");
                await this.synchronizer.PullAllDataFromCloudAsync(CancellationToken.None);

                // Busy and editing flags are reset through the dispatcher because this code may
                // continue off the UI thread after the awaits.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    this.IsBusy = false;
                    this.IsEditing = false;
                });

                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    ideaLogger.LogDebug($"Item saved '{item.ConDesignItemId}'.");
                    ideaLogger.LogDebug("Showing save confirmation dialog...");
                    // The confirmation is shown before the reload, so the dialog still lists the
                    // old items while it is open.
                    MessageDialog.MessageTreadSafe(Resources.SaveInfoTitle, Resources.SaveInfoMessage, MessageDesign.Info);
                    ideaLogger.LogDebug("Save confirmation dialog closed.");
                });

                // The reload is inside the try, so a failure while reloading also ends in the
                // save-failure message.
                RefreshDialogData();
            }
            catch (Exception ex)
            {
                ideaLogger.LogError($"Failed to save data of the edited design item", ex);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    this.IsBusy = false;
                    // After a failure the edit mode stays on, so the user keeps the edited values
                    // and can try Save again.
                    this.IsEditing = true;

                    ideaLogger.LogDebug("Showing saving failure dialog...");
                    MessageDialog.MessageTreadSafe(Resources.SaveFailedTitle, Resources.SaveFailedMessage, MessageDesign.Error);
                    ideaLogger.LogDebug("Saving failure dialog closed.");
                });
            }
        }

        /// <summary>
        /// Delete button on dialog
        /// </summary>
        private async void OnDeleteCommand()
        {
            ideaLogger.LogInformation("Clicked Delete.");
            ideaLogger.LogDebug("Showing deletion prompt dialog...");
            // Holds the prompt's answer and stays null unless the callback assigns it.
            bool? delete = null;
            // The answer is read right after YesNo returns, so deletion goes ahead only if the
            // callback has already set delete to true by then.
            MessageDialog.YesNo(Resources.DeletePromptTitle, Resources.DeletePromptMessage, MessageDesign.Warning, (result) =>
            {
                delete = result;
            });
            ideaLogger.LogDebug($"Deletion prompt dialog result = {delete}.");
            if (delete == true)
            {
                this.IsBusy = true;
                // The item is captured before the awaits, because the reload replaces the
                // selection.
                var selectedItem = this.SelectedDesignItem.DesignItem;

                try
                {
                    // The item is deleted by id. The event below uses the set type of the item
                    // that is still selected.
                    await this.client.DeleteDesignItemAsync(selectedItem.ConDesignItemId, CancellationToken.None);
                    ideaLogger.LogEventInformation(new DesignSolutionDeletedEvent(selectedItem.ConDesignItemId.ToString(), this.selectedDesignItem.DesignSet.Type.ToString()));

                    // The pull after the delete makes the following reload stop listing the
                    // removed item.
                    await this.synchronizer.PullAllDataFromCloudAsync(CancellationToken.None);

                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.IsBusy = false;
                        this.IsEditing = false;

                        ideaLogger.LogDebug("Showing deletion confirmation dialog...");
                        MessageDialog.MessageTreadSafe(Resources.DeleteInfoTitle, Resources.DeleteInfoMessage, MessageDesign.Info);
                        ideaLogger.LogDebug("Deletion confirmation dialog closed.");
                    });

                    // As in Save, the reload runs inside the try, so its failures lead to the
                    // deletion-failure message.
                    RefreshDialogData();
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError($"Failed to delete item {selectedItem.ConDesignItemId}", ex);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.IsBusy = false;
                        // Unlike a failed save, a failed delete leaves the edit mode off.
                        this.IsEditing = false;

                        ideaLogger.LogDebug("Showing deletion failure dialog...");
                        MessageDialog.MessageTreadSafe(Resources.DeleteFailedTitle, Resources.DeleteFailedMessage, MessageDesign.Error);
                        ideaLogger.LogDebug("Deletion failure dialog closed.");
                    });
                }
            }
        }

        /// <summary>
        /// We need to call this when IsBusy changed, otherwise the commands are not disable correctly.
        /// </summary>
        private void RaiseCommandsCanExecute()
        {
            // Covers all five commands, which matches the IsBusy check at the start of every
            // CanExecute predicate.
            EditCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            CloseCommand.RaiseCanExecuteChanged();
        }
    }
}
