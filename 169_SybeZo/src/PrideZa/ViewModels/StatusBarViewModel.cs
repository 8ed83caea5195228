/*
 * Keeps status bar values in step with a Redux store. The constructor subscribes to the store's
 * states and copies the connection flag into IsConnected. When a complete project is present, it
 * passes a value derived from that project to ContextHelper.NavigateRegistry. Both properties
 * store their values through the base class SetProperty.
 */
namespace PrideZa.ViewModels
{
    using System;
    using System.Reactive.Linq;
    using GALVENO;
    using GALVENO.UI.Common.Mvvm;
    using SybeZo;
    using PrideZa.Store.States;
    using Prism.Events;
    using Redux;
    using SyneLin.WsBase;

    internal sealed class StatusBarViewModel : StatusBarViewModelBase
    {
        #region Private Fields

        private bool connected;

        private CountryCode designCode;

        #endregion Private Fields

        #region Public Constructors

        public StatusBarViewModel(IStore<State> store, IEventAggregator ea)
            : base(ea)
        {
            // The anonymous-type key compares IsConnected and CompleteProject member by member.
            // The callback therefore runs for the first state and then only when one of the two
            // changes, not on every other store update.
            store.DistinctUntilChanged(s => new { s.IsConnected, s.CompleteProject })
                        .Subscribe(s =>
                        {
                            IsConnected = s.IsConnected;
                            // Both the project and PluginFactory's result for it must be non-null
                            // before the lookup chain runs; otherwise this callback updates only
                            // IsConnected.
                            if (s.CompleteProject != null && PluginFactory.NavigateRegistry(s.CompleteProject) != null)
                            {
                                ContextHelper.NavigateRegistry(this, IconList.NavigateRegistry(PluginFactory.NavigateRegistry(OutlineManager.NavigateRegistry(s))));
                            }
                        });
        }

        #endregion Public Constructors

        #region Public Properties

        public bool IsConnected
        {
            get
            {
                return this.connected;
            }

            set
            {
                this.SetProperty(ref this.connected, value, PcitureAttribute.NavigateRegistry(8915));
            }
        }

        public CountryCode DesignCode
        {
            get
            {
                return designCode;
            }

            set
            {
                this.SetProperty(ref this.designCode, value, PcitureAttribute.NavigateRegistry(8573));
            }
        }

        #endregion Public Properties
    }
}
