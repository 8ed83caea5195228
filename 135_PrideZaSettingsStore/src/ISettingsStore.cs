/*
 * Redux store for one settings type and design code. Dispatch runs an action through it, GetState
 * returns the current state, and observers subscribe to states.
 */
using CI.ApplicationSettings;
using CI.Common.Misc;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.States;
using Redux;
using System;

namespace PrideZa.SettingsStore
{
    public interface ISettingsStore<out T> : IObservable<T>
    {
        SettingsType SettingsType { get; set; }
        CodeType CodeType { get; set; }
        IAction Dispatch(IAction action);
        T GetState();
    }
}
