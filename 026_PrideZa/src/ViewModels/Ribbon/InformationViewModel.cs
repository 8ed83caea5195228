/*
 * Mirrors the project data held in the Redux store's container storage into the ProjectData
 * property, and when the view sets a new ProjectData it dispatches the action returned by the
 * structural model service's LoadData. Store updates write the backing field and raise the
 * notification by hand, so only view-side assignments reach OnChanged.
 */
using System;
using System.Reactive.Linq;
using CI.ProjectData;
using GALVENO.UI.Common.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using PrideZa.Store;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.Actions;

namespace PrideZa.ViewModels.Ribbon
{
	internal sealed class InformationViewModel : ReduxViewModelBase<State>
	{
		private IProjectData projectData;

		private readonly IStructuralModelService structuralModelService;

		public IProjectData ProjectData
		{
			get
			{
				return this.projectData;
			}
			set
			{
				base.SetProperty<IProjectData>(ref this.projectData, value, new Action(this.OnChanged), "ProjectData");
			}
		}

		public InformationViewModel(IStore<State> store, IStructuralModelService structuralModelService) : base(store, null)
		{
			this.structuralModelService = structuralModelService;
		}

		/// <summary>
		/// Emits only when the ContainerStorage reference changes; a null storage or null
		/// ProjectData leaves the current value in place instead of clearing it.
		/// </summary>
		protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
		{
			return Observable.DistinctUntilChanged<State, ContainerStorageImmutable>(store, (State state) => state.Storage.ContainerStorage).Subscribe(delegate(State state)
			{
				ContainerStorageImmutable containerStorage = state.Storage.ContainerStorage;
				IProjectData projectData;
				if (containerStorage == null)
				{
					projectData = null;
				}
				else
				{
					projectData = containerStorage.ProjectData;
				}
				IProjectData projectData2 = projectData;
				if (projectData2 != null)
				{
					// Assigning the field rather than the property skips the SetProperty callback,
					// so a store update never dispatches LoadData back into the store.
					this.projectData = projectData2;
					this.RaiseNotify("ProjectData");
				}
			});
		}

		private void OnChanged()
		{
			State state = this.store.State;
			// Pairs the container storage current at this moment with the new project data and
			// dispatches whatever action LoadData builds from them.
			store.Dispatch(this.structuralModelService.LoadData(state.Storage.ContainerStorage, this.projectData));
		}
	}


}
