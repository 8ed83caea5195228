/*
 * Ribbon tab view model that subscribes to the Redux store's state changes and wires EditCommand
 * to toggle the checker flag. The command reads the current state when it runs and dispatches a
 * CheckerAction carrying the opposite of IsCheckerActive.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Redux;
using PrideZa.Store.Actions.UiActions;
using PrideZa.Store.States;
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.ViewModels.Ribbon
{
    /// <summary>
    /// This interprets tab in ribbon
    /// </summary>
    public class MaterialsTabViewModel : ReduxViewModelBase<State>
    {
        public MaterialsTabViewModel(IStore<State> store, IEventAggregator eventAggregator) : base(store, null)
        {
            // The key is an anonymous wrapper around the whole state, so OnStateChanged runs
            // whenever the new state compares unequal to the previous one.
            IDisposable disposable = store.DistinctUntilChanged((State s) => new { s }).Subscribe(new Action<State>(OnStateChanged));
            this.EditCommand = new DelegateCommand(delegate ()
            {
                // State is read at execution time, not captured at construction, so the toggle
                // always flips the latest value: IsCheckerActive true dispatches
                // CheckerAction(false).
                State state = store.GetState();
                store.Dispatch(new CheckerAction(!state.IsCheckerActive));
            });
        }
        public ICommand EditCommand { get; set; }

        public ICommand ChangeCommand { get; set; }

        public ICommand CopyCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public ICommand CleanCommand { get; set; }

        public ICommand ActionCommand { get; set; }

        public ICommand AddCommand { get; set; }

        public ICommand SaveCommand { get; set; }

        private void OnStateChanged(State state)
        {
        }
    }

}
