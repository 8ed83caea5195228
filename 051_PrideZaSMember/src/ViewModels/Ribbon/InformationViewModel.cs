/*
 * Keeps the project information shown on the ribbon in sync with the store in both directions. A
 * store subscription copies project data out of the input model's container storage whenever that
 * storage changes, and the ProjectData setter dispatches an edit action back to the store. The
 * subscription writes the backing field directly and raises the notification itself, so updates
 * that come from the store do not cause another dispatch.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Utils;
using Redux;
using System;
using System.Reactive.Linq;
using ChangeGeneralInformationAction = PrideZa.SMemberStore.Actions.EditProjectDataAction;

namespace PrideZa.SMember.ViewModels.Ribbon
{
    internal sealed class InformationViewModel : GALVENO.UI.Common.Mvvm.ReduxViewModelBase<SMemberState>
    {
        private CI.ProjectData.IProjectData projectData;

        public InformationViewModel(IStore<SMemberState> store)
            : base(store, null)
        {
            this.WhenPropertyChanged();
        }
        
        public CI.ProjectData.IProjectData ProjectData
        {
            get
            {
                return this.projectData;
            }

            set
            {
                // SetProperty calls OnChanged only when the value differs, and OnChanged sends the
                // new data to the store.
                var u = this.SetProperty(ref this.projectData, value, this.OnChanged, nameof(this.ProjectData));
            }
        }

        protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
        {
            return store.DistinctUntilChanged(state => state.InputModel.GetContainerStorage()).Subscribe(
            state =>
            {
                CI.ProjectData.IProjectData projectData = state.InputModel?.GetContainerStorage()?.ToProjectData();
                // If no project data can be built, the previous value stays in place.
                if (projectData != null)
                {
                    this.projectData = projectData;
                    this.ViewPropertyChanged(nameof(this.ProjectData));
                }
            });
        }

        private void OnChanged()
        {
            SMemberState state = this.store.GetState();
            this.store.ActionDispatch(new ChangeGeneralInformationAction(state.InputModel.GetTemplateDictionary(), this.projectData));
        }
    }
}
