/*
 * Keeps the store's container storage in step with the project's library repository. Once a
 * state's repository is subscribed, each Updated event takes a snapshot of the current storage and
 * replaces its cross sections and materials with the main container's items where those containers
 * exist. It then posts a refresh action to the WPF dispatcher. Dispose clears the store, so a
 * refresh still queued after that dispatches nothing.
 */
using Redux;
using System;
using System.Windows;
using PrideZa.BimApi;
using PrideZa.ConnectionRestApi;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService.LibraryEntities;
using System.Collections.Immutable;
using CI.DataModel;
using PrideZa.BimInterface.Geometry3D;
using System.Windows.Threading;

namespace PrideZa.SMember.Services
{
    public class ContainerStorageService : IDisposable
    {
        private IStore<SMemberState> store;

        public ContainerStorageService(IStore<SMemberState> store)
        {
            this.store = store;
        }

        public void SubscribeEvents(SMemberState state)
        {
            // The cast gives null when there is no model or the repository is not an
            // IWsLibEntityRepository, and then nothing is subscribed.
            var projectCrossSectionRepository = state.BimApiModel?.GetLibEntityRepository() as IWsLibEntityRepository;
            if (projectCrossSectionRepository != null)
            {
                projectCrossSectionRepository.Updated += OnRepositoryUpdated;
            }
        }

        private void OnRepositoryUpdated(object sender, EventArgs e)
        {
            // The context carries the snapshot and its owner, so the deferred call reads the
            // owner's store only when it runs.
            var mem = new RefreshContext();
            mem.owner = this;

            var state = this.store.GetState();

            // Where a container is not found, the matching collection keeps what ToImmutable
            // returned.
            mem.immutableStorage = state.ContainerStorage.Storage.ToImmutable();
            if (state.BimApiModel.ProjectData.DataModel.MainContainer.TryGetContainer<ICrossSection>(out var csContainer))
            {
                var builder = ImmutableDictionary.CreateBuilder<int, ICrossSection>();
                // A duplicate key with a different value in Items would make AddRange throw.
                builder.AddRange(csContainer.Items);
                mem.immutableStorage.CrossSections = builder.ToImmutable();
            }

            if (state.BimApiModel.ProjectData.DataModel.MainContainer.TryGetContainer<IMaterial>(out var materialContainer))
            {
                ImmutableDictionary<int, IMaterial>.Builder materialBuilder = ImmutableDictionary.CreateBuilder<int, IMaterial>();
                materialBuilder.AddRange(materialContainer.Items);
                mem.immutableStorage.Materials = materialBuilder.ToImmutable();
            }

            // The action is queued rather than dispatched here, so it runs later on the
            // dispatcher's thread, possibly after Dispose.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(mem.DispatchRefresh));
        }

        /// <summary>
        /// The state whose project's repository is followed, as 051's member module hands it over on
        /// each change of the project: its repository's updates are subscribed to.
        /// </summary>
        public void Set(SMemberState state)
        {
            SubscribeEvents(state);
        }

        public void Dispose()
        {
            // The null-conditional chain makes a second Dispose, with the store already null, do
            // nothing.
            var projectCrossSectionRepository = this.store?.GetState().BimApiModel?.GetLibEntityRepository() as IWsLibEntityRepository;
            if (projectCrossSectionRepository != null)
            {
                projectCrossSectionRepository.Updated -= OnRepositoryUpdated;
            }
            // DispatchRefresh checks this null to drop refreshes still queued.
            this.store = null;
        }

        private sealed class RefreshContext
        {
            public ContainerStorageService owner;

            public ContainerStorageImmutable immutableStorage;

            internal void DispatchRefresh()
            {
                var store = owner.store;
                if (store == null)
                {
                    return;
                }
                var storageData = new RefreshDataFromLibraryRepositoryAction();
                storageData.ContainerStorageModel = immutableStorage;
                store.Dispatch(storageData);
            }
        }
    }
}
