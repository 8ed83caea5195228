/*
 * Shows the selected connection points in a property grid and lets the user pick a result class. A
 * store subscription fires when the selection or container storage changes. It turns the selected
 * items into connection points, writes the backing fields directly, then raises one change notice
 * covering every property. In Checkbot projects a results selector over the stored result classes
 * is added. Picking a value finds the connection point of the first selected item and dispatches
 * an action that assigns the chosen result class to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using CI.BasicTypes;
using CI.Common.CheckMember;
using CI.Common.Structure;
using CI.DataModel;
using CI.Geometry3D;
using CI.ServicesCommon.StructureHelpers;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.CustomDialogs;
using GALVENO.UI.Library.Models.Templates;
using GALVENO.UI.Modules.GraphicScenes;
using GALVENO.UI.Modules.GraphicScenes.Service;
using GALVENO.UI.Services.Helpers;
using SyneLin.Common;
using SyneLin.Controls.Library;
using PrideZa.BlockEditor.Model;
using PrideZa.Checkbot;
using PrideZa.Diagnostics;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Attributes;
using PrideZa.Store;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using Unity;
using PrideZa.Properties;

namespace PrideZa.ViewModels.Structure;

internal sealed class ConnectionPointViewModel : ReduxPropertyGridViewModelBase
{
    /// <summary>
    /// One logger is shared by all instances; it records exceptions caught inside the store
    /// subscription.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger =
        LoggerFactory.Instance.CreateLogger<ConnectionPointViewModel>();

    private IEnumerable<IConnectionPoint> connections;
    private string name;
    private string nodeId;
    private string connectedMembers;
    private string point;
    /// <summary>
    /// Zero stands for no selected result class. FillUpProperties writes this field directly,
    /// bypassing the setter, so loading a selection never dispatches a change back to the store.
    /// </summary>
    private int selectedResultClassId;
    private readonly IStructuralModelService _structuralModelService;
    private IUnityContainer container;

    public ConnectionPointViewModel(IStore<State> store, IUnitsProvider units,
        IDialogService ds, IEventAggregator eventAggregator,
        IStructuralModelService structuralModelService, IUnityContainer container)
        : base(store, units, eventAggregator, ds)
    {
        _structuralModelService = structuralModelService;
        this.container = container;
    }

    public IEnumerable<IConnectionPoint> Connections
    {
        get => connections;
        set => SetProperty(ref connections, value);
    }

    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }

    public string NodeId
    {
        get => nodeId;
        set => SetProperty(ref nodeId, value);
    }

    public string ConnectedMembers
    {
        get => connectedMembers;
        set => SetProperty(ref connectedMembers, value);
    }

    public string Point
    {
        get => point;
        set => SetProperty(ref point, value);
    }

    public int SelectedResultClassId
    {
        get => selectedResultClassId;
        // A value set through this setter, such as a pick from the grid, runs
        // OnResultClassChanged, which sends the choice to the store.
        set => SetProperty(ref selectedResultClassId, value, OnResultClassChanged);
    }

    /// <summary>
    /// Adds the Results category only when a result class container exists and holds at least one
    /// entry. Each list item carries the class Id as its value and its Name as its label, and the
    /// item binds to the property named SelectedResultClassId.
    /// </summary>
    internal static void BuildResultClassesSelector(IContainerStorage storage,
        ReduxPropertyGridViewModelBase reduxPropertyGrid)
    {
        if (storage.TryGetContainer<IResultClass>(out IContainer<IResultClass> resultClasses) &&
            resultClasses.Count > 0)
        {
            var category = reduxPropertyGrid.CreateCategory(Resources.PropertyGridResources.Results);

            var items = resultClasses.Select(rc => new ListItemData(rc.Id, rc.Name));
            reduxPropertyGrid.CreateItem(category, Resources.PropertyGridResources.Results,
                nameof(ConnectionPointViewModel.SelectedResultClassId), items, null,
                Resources.PropertyGridResources.ResultsDescription);
        }
    }

    protected override void BuildProperties()
    {
        // A collapsed grid gets no items at all.
        if (IsNotExpanded)
        {
            return;
        }

        var pgCategory = this.CreateCategory(PrideZa.Resources.PropertyGridResources.Basic);

        // All four basic items are read-only; their text comes from FillUpProperties.
        this.CreateItem(pgCategory, PrideZa.Resources.PropertyGridResources.Basic,
            nameof(Name), isReadOnly: true);
        this.CreateItem(pgCategory, PrideZa.Resources.PropertyGridResources.Basic,
            nameof(NodeId), isReadOnly: true);
        this.CreateItem(pgCategory, PrideZa.Resources.PropertyGridResources.Basic,
            nameof(ConnectedMembers), isReadOnly: true);
        this.CreateItem(pgCategory, PrideZa.Resources.PropertyGridResources.Basic,
            nameof(Point), isReadOnly: true);
    }

    /// <summary>
    /// DistinctUntilChanged compares the anonymous pair member by member, so a state emits only
    /// when SelectedItems or ContainerStorage differs from the previous one.
    /// </summary>
    protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store) =>
        store
            .DistinctUntilChanged(state => new { state.DomainContext.SelectedItems, state.ContainerStorage })
            .Subscribe(state =>
            {
                // Catching here stops an exception from escaping the observer callback; it is
                // logged instead.
                try
                {
                    // Selected items that do not resolve to a connection point are dropped by
                    // OfType.
                    var cps = state.DomainContext.SelectedItems
                        .Select(x => StructureHelper.GetModelObjectFromSelectedItem(state, x))
                        .OfType<IConnectionPoint>().ToList();

                    CheckThemeIfNeeded(cps);

                    // With no connection point selected, the fields keep their previous values and
                    // no notice is raised.
                    if (cps.Count > 0)
                    {
                        AddResultClasses();
                        FillUpProperties(cps);
                        // An empty property name tells bindings that every property changed. This
                        // is needed because the fields were set without individual notices.
                        RaisePropertyChanged(string.Empty);
                    }
                }
                catch (Exception e)
                {
                    ideaLogger.LogError("Error detected", e);
                }
            });

    private void AddResultClasses()
    {
        var state = store.CurrentState;
        // The results selector exists only in Checkbot projects.
        if (state.DomainContext.ProjectUsage != ProjectUsage.Checkbot)
        {
            return;
        }

        // Only the first selected item is checked. A mixed selection whose first item is not a
        // connection point therefore gets no selector.
        var selectedCp = state.DomainContext.SelectedItems[0];
        if (typeof(IConnectionPoint) != selectedCp.ItemType)
        {
            return;
        }

        BuildResultClassesSelector(state.ContainerStorage, this);
    }

    private void FillUpProperties(List<IConnectionPoint> cps)
    {
        if (cps.Count == 1)
        {
            IConnectionPoint cp = cps[0];
            name = cp.Name;
            nodeId = cp.Id.ToString();
            IPoint3D point3d = cp.Point3d;
            point = (point3d as IModelItem).ToText();
            IEnumerable<IDesignMember> members = cp.ConnectedMember.Select(x => x.Member as IDesignMember);
            connectedMembers = Helpers.ConvertConnectedMembersToText(members);
            // The result class is chosen in this order: the first one in the point's own item
            // context, then the first in storage, then 0.
            if (cp.ItemContext.Count > 0)
            {
                selectedResultClassId = cp.ItemContext.First<IResultClass>().Id;
            }
            else if (store.CurrentState.ContainerStorage.TryGetContainer<IResultClass>(out var resultclasses) &&
                     resultclasses.Any())
            {
                selectedResultClassId = resultclasses.First().Id;
            }
            else
            {
                // to show no result is selected
                selectedResultClassId = 0;
            }
        }
        else
        {
            //multi selection
            var empty = StructureHelper.EmptyString;
            // Name, id and coordinates differ per point, so a multi-selection shows them blank.
            name = empty;
            nodeId = empty;
            point = empty;

            // A member counts as common only if its group size equals the number of selected
            // points, e.g. 3 points each listing member M gives a group of 3. Each point adds a
            // member at most once, so the count matches only when every point has it.
            var common = cps.SelectMany(c => c.ConnectedMember.Select(x => x.Member as IDesignMember).Distinct()).GroupBy(x => x)
                .Where(group => group.Count() == cps.Count);

            // For example, if point A lists members M and N and point B lists only N, the result
            // is N alone. If nothing is shared, an empty text is shown.
            if (common.Any())
            {
                IEnumerable<IDesignMember> members =
                    common.Select(x => x.Key);

                connectedMembers = Helpers.ConvertConnectedMembersToText(members);
            }
            else
            {
                connectedMembers = empty;
            }
        }
    }

    private void OnResultClassChanged()
    {
        var state = store.CurrentState;
        // Single throws unless exactly one stored connection point matches the first selected
        // item's Id. Under a multi-selection, only that first point is updated.
        IConnectionPoint toUpdate = state.ContainerStorage.GetContainer<IConnectionPoint>().Single(cp =>
            cp.Id == state.DomainContext.SelectedItems[0].Id);

        IResultClass resultClass;
        // When the chosen id matches no stored result class, nothing is dispatched.
        if (state.ContainerStorage.GetContainer<IResultClass>().TryGetByKey(selectedResultClassId, out resultClass))
        {
            store.Dispatch(
                ConnectionPointActions.ChangeResultClass(_structuralModelService, state.ContainerStorage,
                    toUpdate, resultClass));
        }
    }
}
