/*
 * Keeps a BIM wizard in step with the items selected in the store. On each change of the selection
 * or storage, it rebuilds a structural model over an immutable copy of the storage, wraps it in a
 * project object and points a connection wizard or a member wizard at the selected item. When the
 * wizard finishes, Control_OnFinish writes the wizard's storage back to the store and saves the
 * project. If a selected connection point was deleted, it also selects the items again.
 */
#region Using directives

using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.ApplicationEntry;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Mvvm;
using GALVENO.UI.ProjectUI.ViewModels.ModelTreeNode;
using SyneLin.Connections.Connections;
using SyneLin.StucturalModelFromOpenModel;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Translation;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
#endregion

namespace PrideZa.Configurator.ViewModels
{
    public class MainViewModel : ReduxViewModelBase<State>
    {
        readonly IProjectService projectService;
        readonly IModuleService moduleService;
        readonly IBimService bimService;
        
        /// <summary>
        /// The subscription starts only after the services are assigned, because the finish handler
        /// it wires up uses projectService, moduleService and bimService.
        /// </summary>
        public MainViewModel(IStore<State> store, IDialogService ds, IProjectService projectService, IModuleService moduleService, IBimService bimService)
            : base(store, ds)
        {
            this.projectService = projectService;
            this.moduleService = moduleService;
            this.bimService = bimService;
            this.SubsribeStoreChanges();
        }



        private IModelItem currentItem;

        #region properties
        readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.configurator.viewmodels.mainviewmodel");

        public IModelItem CurrentItem
        {
            get { return this.currentItem; }
            set { this.SetProperty(ref this.currentItem, value); }
        }
        #endregion properties

        /// <summary>
        /// The wizard currently shown. It is either DataCon or DataSmem, or null when nothing
        /// suitable is selected. DataCon and DataSmem are created once and reused for later
        /// selections.
        /// </summary>
        public BIMWizardVM Data { get; private set; }
        public BIMWizardVMConnection DataCon { get; private set; }
        public BIMWizardVMSMember DataSmem { get; private set; }
        protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
        {
           // Anonymous-type equality compares SelectedItems and Storage with Equals, so the
           // handler runs only when one of them differs from the previous emission.
           return store.DistinctUntilChanged(state => new {state.SelectedItems, state.Storage }).Subscribe(state =>
           {
               try
               {
                   // Clears the wizard when the selection is null, empty or made up only of items
                   // whose Type is SelectedItem itself. The cached DataCon and DataSmem are kept
                   // for reuse.
                   if (state.SelectedItems == null || state.SelectedItems.Count == 0 || state.SelectedItems.TrueForAll((SelectedItem i) => { return i.Type == typeof(SelectedItem); }))
                   {
                       CurrentItem = null;
                       Data = null;
                       RaisePropertyChanged(nameof(Data));
                       return;
                   }
                    
                   // The structural model is rebuilt over the store's storage on every change.
                   // Indexes are created before the factories are set, and the result replaces
                   // StructuralModel in a copy of the project's service input.
                   ContainerStorageImmutable storage = new ContainerStorageImmutable(state.Storage);
                   StructuralModelProxyImmutable structModel = new StructuralModelProxyImmutable(storage, state.Project.ServiceInputParam.StructuralModel);
                   StructModelIndexFactory structModelIndexFactory = new StructModelIndexFactory(storage);
                   StructModelIndexes structModelIndexes = new StructModelIndexes(storage, "SMIndexProxy", structModelIndexFactory);
                   structModel.StructModelIndexes = structModelIndexes;
                   structModel.StructModelIndexes.CreateAllIndexes();

                   structModel.GeomItemFactory = new CI.Geometry3D.GeomItemFactory3D(storage);
                   structModel.LoadingFactory = new LoadingItemFactoryEC(storage);
                   structModel.StructureItemFactory = new StructureItemFactory(storage);

                   FakeData.FakeIdeaProject serviceInputParams = new FakeData.FakeIdeaProject(
                       new ServiceInputData(state.Project.ServiceInputParam) { StructuralModel = structModel },
                       state.Project.ProjectLocation, state.Project.ProjectInfo);

                   // Items are handled in order, and each match overwrites CurrentItem and Data.
                   // The last non-configured connection point or substructure in the selection
                   // therefore decides which wizard is shown.
                   CurrentItem = null;
                   Data = null;
                    foreach (var selectedItem in state.SelectedItems)
                   {
                       if(typeof(IConnectionPoint).IsAssignableFrom(selectedItem.Type))
                       {
                           IConnectionPoint item = serviceInputParams.ServiceInputParam.StructuralModel?.ContainerStorage.GetContainer<IConnectionPoint>().GetValue(selectedItem.Id);
                           // A configured connection point is skipped; later items are still
                           // processed, and with none left the wizard stays cleared.
                           if (item.IsConfigured)
                           {
                               continue;
                           }
                           CurrentItem = item;
                           // The connection wizard and its OnFinish handler are set up only the
                           // first time, so the handler is attached once. Later selections only
                           // call SetSelectedNode with the new project object.
                           if (this.DataCon == null)
                           {
                               var ff = new IDEAOpenFormatModelGenerator(null);
                               this.DataCon = new BIMWizardVMConnection(serviceInputParams, store, dialogService)
                               {
                                   OpenMessages = new SyneLin.OpenModel.Message.OpenMessages()
                               };
                               DataCon.OnFinish += Control_OnFinish;
                           }
                           Data = DataCon;
                           this.Data.SetSelectedNode(serviceInputParams, item.Id);
                           
                       }
                       else if (typeof(ISubStructure).IsAssignableFrom(selectedItem.Type))
                       {
                           ISubStructure item = serviceInputParams.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ISubStructure>().GetValue(selectedItem.Id);
                           CurrentItem = item;
                           // As with connections, the member wizard is created and hooked up once.
                           // It is then given the new project object and substructure on each
                           // selection.
                           if (this.DataSmem == null)
                           {
                               var ff = new IDEAOpenFormatModelGenerator(null);
                               this.DataSmem = new BIMWizardVMSMember(serviceInputParams, store)
                               {
                                   OpenMessages = new SyneLin.OpenModel.Message.OpenMessages()
                               };
                               DataSmem.OnFinish += Control_OnFinish;
                           }
                           Data = DataSmem;
                           this.DataSmem.SetSubStructureVM(serviceInputParams, item);
                           
                           if (Environment.UserName == "Jane Sample")
                           {
                              BIMWizardVMSMember.Test_IdeaProjectSMember(item);
                           }
                       }
                   }
                   if (this.Data != null)
                   {
                       // Import messages are appended on every selection change; ones already
                       // present in the wizard are not added again.
                       this.Data.OpenMessages.Messages.AddRange(state.ImportMessages.Where(m => !this.Data.OpenMessages.Messages.Contains(m)).ToList());
                   }

                   this.RaisePropertyChanged(nameof(this.Data));
               }
               catch (Exception ex)
               {
                   // Any failure while building the model or the wizard is logged and shown in an
                   // error dialog. The exception is caught inside the handler, so the subscription
                   // keeps running for later changes.
                   ideaLogger.LogWarning("SubsribeStoreChangesInternal : failed", ex);

                   this.dialogService.ShowError(ex.Message, PrideZa.Translation.Resources.CommonDictionary_Error);
               }

           });
        }
        /// <summary>
        /// Runs when either wizard finishes. Each selected connection point that still exists in
        /// the store's storage is deleted through the Connections module, and each deletion also
        /// requests a reselect.
        /// </summary>
        private void Control_OnFinish(object sender, EventArgs e)
        {
           try
           {
               var state = store.GetState();
               bool reselectItem = false;
               foreach (var selmodItem in state.SelectedItems)
               {
                   if (typeof(IConnectionPoint).IsAssignableFrom(selmodItem.Type))
                   {
                       var md = moduleService.GetModule("Connections") as PrideZa.AppAutomation.IConnectionModule;
                       if (state.Storage.GetContainer<IConnectionPoint>().TryGetValue(selmodItem.Id, out IConnectionPoint selectedItem))
                       {
                           md.DeleteItem(selectedItem);
                           reselectItem = true;
                       }
                   }
               }
               // The actions run in this order: the wizard's container storage replaces the
               // store's storage, then the project is saved with it. Only after that, and only if
               // a connection point was deleted, is the saved selection selected again against the
               // same storage. The lambda reads reselectItem when the sequence reaches that step.
               var setStorageAction = new SetImmutableStorageAction(Data.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage);
               // Copies the current selection before dispatching, so the reselect uses the items
               // that were selected when the wizard finished.
               var itemList = state.SelectedItems.Select(i => new SelectedItem(i)).ToImmutableList();
               store.Dispatch(ActionSequence.First(setStorageAction)
                   .Then(new SaveProjectAction(projectService, state.Project))
                   .ThenIf(
                       () => reselectItem,
                       () => new SelectItemsAction(itemList, bimService, setStorageAction.Storage)
                    )
               );
           }
           catch (Exception ex)
           {
               ideaLogger.LogWarning("Control_OnFinish : failed", ex);

               this.dialogService.ShowError(ex.Message, PrideZa.Translation.Resources.CommonDictionary_Error);
           }
        }


    }
}
