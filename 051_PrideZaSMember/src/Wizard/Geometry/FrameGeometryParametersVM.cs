/*
 * Keeps a geometry preview in step with the wizard's member and node collections by calling a
 * refresh callback whenever either collection or an item in it changes. The constructor hooks
 * CollectionChanged on both collections and PropertyChanged on each existing item, and records the
 * hooked items in a list. Adds, removes and resets move the item subscriptions, and each change
 * invokes the callback with zoomAll true. Dispose clears the callback and unhooks the collections.
 */
namespace PrideZa.SMember.Wizard.Geometry;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using SyneLin.WsBase;
using PrideZa.SMember.Wizard.Settings;
using PrideZa.SMember.Wizard.WizardModel;
using Unity;

/// <summary>
/// View model for the frame geometry parameters page.
/// </summary>
internal class FrameGeometryParametersVM : ViewModelBase, IDisposable
{
    private readonly WizardParameters? parameters;
    private bool disposedValue;
    /// <summary>
    /// Items whose PropertyChanged is currently hooked. A Reset carries no old items, so this list
    /// is the only record of what to unhook.
    /// </summary>
    private readonly List<INotifyPropertyChanged> hookedItems = new List<INotifyPropertyChanged>();

    /// <summary>
    /// Initializes a new instance of the <see cref="FrameGeometryParametersVM"/> class.
    /// </summary>
    /// <param name="parameters">The wizard parameters.</param>
    /// <param name="settings">The settings view model.</param>
    /// <param name="refreshView">An action to refresh the view.</param>
    public FrameGeometryParametersVM(WizardParameters? parameters, SettingsVM settings, Action<bool> refreshView)
        : base((IUnityContainer?)null)
    {
        this.parameters = parameters;
        this.Setting = settings;
        this.myRefreshView = refreshView;
        // Members and Nodes are read from the parameters on each access, so these handlers attach
        // to whatever collections the parameters hold at this moment.
        this.Members.CollectionChanged += this.OnCollectionChanged;
        this.Nodes.CollectionChanged += this.OnCollectionChanged;
        this.RegisterRefresh(this.Members);
        this.RegisterRefresh(this.Nodes);
    }

    /// <summary>
    /// Gets the collection of members.
    /// </summary>
    public ObservableCollection<Member>? Members => (this.parameters?.GetParameter(Page.UpdateDirectory(9714))?.Value as ObservableCollection<Member>);

    /// <summary>
    /// Gets the collection of nodes.
    /// </summary>
    public ObservableCollection<Node>? Nodes => (this.parameters?.GetParameter(Page.UpdateDirectory(9586))?.Value as ObservableCollection<Node>);

    /// <summary>
    /// Gets the settings view model.
    /// </summary>
    public SettingsVM Setting { get; }

    private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            // ToArray takes a copy because UnregisterRefresh removes entries from hookedItems
            // while it iterates.
            this.UnregisterRefresh(this.hookedItems.ToArray());
            this.RegisterRefresh(this.Members);
            this.RegisterRefresh(this.Nodes);
        }
        else
        {
            // Replace and Move supply both lists. Old items are unhooked before new ones are
            // hooked, so a moved item ends up hooked exactly once.
            this.UnregisterRefresh(e.OldItems);
            this.RegisterRefresh(e.NewItems);
        }

        this.RefreshView(true);
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        this.RefreshView(true);
    }

    private void RefreshView(bool zoomAll)
    {
        this.myRefreshView?.Invoke(zoomAll);
    }

    private void RegisterRefresh(IList? newItems)
    {
        if (newItems == null) return;
        // The foreach casts each element to INotifyPropertyChanged, so a non-null element without
        // that interface throws InvalidCastException.
        foreach (INotifyPropertyChanged? pc in newItems)
        {
            if (pc == null) continue;
            pc.PropertyChanged += this.OnPropertyChanged;
            // An item added twice is hooked and listed twice; UnregisterRefresh removes one hook
            // and one list entry per occurrence.
            this.hookedItems.Add(pc);
        }
    }

    private void UnregisterRefresh(IList? oldItems)
    {
        if (oldItems == null) return;
        foreach (INotifyPropertyChanged? pc in oldItems)
        {
            if (pc == null) continue;
            pc.PropertyChanged -= this.OnPropertyChanged;
            this.hookedItems.Remove(pc);
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        this.Dispose(true);
    }

    private Action<bool>? myRefreshView;

    /// <summary>
    /// Dispose method.
    /// </summary>
    /// <param name="disposing">Disposing unmanaged resources if true.</param>
    protected virtual void Dispose(bool disposing)
    {
        // disposedValue turns repeated Dispose calls into no-ops.
        if (!this.disposedValue)
        {
            if (disposing)
            {
                // Once the callback is cleared, RefreshView does nothing for any event that
                // arrives later.
                this.myRefreshView = null;
                this.UnregisterRefresh(this.Members);
                this.UnregisterRefresh(this.Nodes);
                this.Members.CollectionChanged -= this.OnCollectionChanged;
                this.Nodes.CollectionChanged -= this.OnCollectionChanged;
            }

            this.disposedValue = true;
        }
    }
}
