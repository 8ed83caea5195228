/*
 * Shows the design-member operation that the store's current selection points to, and picks an
 * editor view model that matches its runtime type. A store subscription, filtered on the selection
 * and the substructure geometry, calls UpdateFromStore. That method finds the operation by the
 * selected item's operation id, then either updates the existing child view model or builds a new
 * one in SetViewModel. The copy and delete commands read the selected design member from the store
 * and dispatch add or delete actions. The copy gets the next free id and a unique name, both
 * worked out from the member's existing operations.
 */
namespace PrideZa.SMember.ViewModels.Structure;

using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;
using PrideZa.SMember.ConnectionChecks;
using PrideZa.SMember.ViewModels.Structure.MemberOperations;
using PrideZa.SMemberStore;
using SyneLin.Common;
using SyneLin.Connections.Data;
using Unity;
using Redux;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Events;
using System.Reactive.Linq;

/// <summary>
/// ViewModel for <see cref="SyneLin.Connections.Data.ConnectionCmdData"/> model.
/// Selects appropriate viewmodel of action based on real type of the action.
/// </summary>
public class OperationViewModel : ReduxViewModelBase
{
    private readonly IUnitsProvider units;
    /// <summary>
    /// Id of the design member that owns the current model; UpdateFromStore compares it to decide
    /// whether the child view model can be reused.
    /// </summary>
    private int designMemberId;
    private ConnectionCmdData model;
    /// <summary>
    /// Type-specific editor for the current model, replaced only when the operation type or the
    /// design member changes.
    /// </summary>
    private MemberOperationViewModelBase viewModel;
    private readonly IUnityContainer myContainer ;
    private IEventAggregator myEventAggregator ;

    /// <summary>
    /// Initializes a new instance of the <see cref="OperationViewModel"/> class.
    /// </summary>
    /// <param name="store">Application store.</param>
    public OperationViewModel(Redux.IStore<SMemberState> store, IUnitsProvider units, IUnityContainer container, IEventAggregator ea) :
        base(store, null)
    {
        this.units = units;
        CopyCommand = new DelegateCommand(OnCopy);
        DeleteCommand = new DelegateCommand(OnDelete);
        myContainer = container      ;
        myEventAggregator = ea;
        // Kept after the field assignments, because store updates reach SetViewModel, which hands
        // these fields to the child view models.
        this.SubscribeStoreChanges();
    }

    private static readonly IIdeaLogger ideaLogger = LogFactory.Create(nameof(OperationViewModel), LoggerCreationOptions.PerThreadLogger);

    /// <summary>
    /// Gets copy command.
    /// </summary>
    public System.Windows.Input.ICommand CopyCommand { get; }

    /// <summary>
    /// Gets delete command.
    /// </summary>
    public System.Windows.Input.ICommand DeleteCommand { get; }

    /// <summary>
    /// Gets name of the model.
    /// </summary>
    public string Name => model.GetLabel();

    /// <summary>
    /// Gets or sets ViewModel of the action.
    /// </summary>
    public MemberOperationViewModelBase ViewModel
    {
        get => this.viewModel;
        set => this.SetProperty(ref this.viewModel, value);
    }

    /// <summary>
    /// Creates unique name for operation.
    /// </summary>
    /// <param name="operationName">Operation name.</param>
    /// <param name="operation">Operation.</param>
    /// <param name="designMemberOperations">Design member operations.</param>
    /// <returns>Unique name for operation.</returns>
    internal static string CreateName(string operationName, IConnectionCmdData operation, IDesignMemberOperations designMemberOperations)
    {
        // Only operations of the same runtime type whose label starts with operationName are
        // counted; the text after the name, without spaces and parentheses, is read as the counter
        // and anything else counts as 0. No match gives "Name (1)", through DefaultIfEmpty.
        var counter = designMemberOperations.Operations.OfType<IConnectionCmdData>().
            Where(o => operation.GetType() == o.GetType() && o.GetLabel().StartsWith(operationName)).
            Select(o => int.TryParse(o.GetLabel().Substring(operationName.Length).Trim(' ', '(', ')'), out int number) ? number : 0).DefaultIfEmpty(0).Max();
        // Example: labels "Opening (1)" and "Opening (3)" give a maximum of 3, so the result is
        // "Opening (4)"; with no matching labels the maximum is 0 and the result is "Opening (1)".
        counter++;

        return $"{operationName} ({counter})";
    }

    /// <summary>
    /// Gets new operation Id.
    /// </summary>
    /// <param name="dmo">Design member operations.</param>
    /// <returns>New operation Id.</returns>
    internal static int GetNewOperationId(IDesignMemberOperations dmo)
    {
        // Only IConnectionCmdData operations are counted; ids 2 and 5 give 6, and an empty list
        // gives 1.
        return dmo.Operations.OfType<IConnectionCmdData>().Select(o => o.Id).DefaultIfEmpty(0).Max() + 1;
    }

    /// <inheritdoc />
    protected override IDisposable SubsribeStoreChangesInternal(Redux.IStore<SMemberState> store)
    {
        // The key is an anonymous object, whose equality compares its members, so a new state
        // passes only when the selected item or the substructure's static geometry differs from
        // the last one.
        var dmGemWithNumbersStream = store.DistinctUntilChanged(state =>
        {
            var selectedItem = state.AppState?.SelectedItem();
            var dmGeom = state.InputModel?.SubStructure()?.GeometryStatic();
            return new { selectedItem, dmGeom };
        });

        return dmGemWithNumbersStream.Subscribe(state => this.UpdateFromStore(state));
    }

    private static string CreateNameOfCopy(string name, IDesignMemberOperations dmo)
    {
        // An empty or null name skips counter parsing and returns the default name for a new
        // action.
        if (string.IsNullOrEmpty(name))
        {
            return DefaultViewNameConstants.NewAction;
        }

        // Parse operation name (without counter)
        string nameWithoutCounter = name;
        int counter;
        // Example: for "Opening (3)" open is 7, the digits are read from index 9 with length 11 -
        // 7 - 3 = 1, giving counter 3 and base "Opening".
        int open = name.LastIndexOf(" (");
        // A trailing " (n)" is read as the counter; otherwise only the last one or two characters
        // are read as a counter.
        if (name.EndsWith(")") && open >= 0 && int.TryParse(name.Substring(open + 2, name.Length - open - 3), out counter))
        {
            nameWithoutCounter = name.Substring(0, open);
        }
        else if (int.TryParse(name.Substring(name.Length - 1), out counter))
        {
            nameWithoutCounter = nameWithoutCounter.Substring(0, nameWithoutCounter.Length - 1);
            if (counter == 9)
            {
                if (int.TryParse(name.Substring(name.Length - 2), out int counter2))
                {
                    counter = counter2;
                    nameWithoutCounter = nameWithoutCounter.Substring(0, nameWithoutCounter.Length - 1);
                }
            }
        }
        else
        {
            // A name with no counter starts at 1, so its first candidate is " (2)".
            counter = 1;
        }

        string[] existingNames = dmo.Operations.OfType<IConnectionCmdData>().Select(o => o.GetLabel()).ToArray();
        string newName;
        // The counter is raised before each try, so the copy never reuses the source's number, and
        // it keeps rising until the name is not yet used by any operation of the member.
        do
        {
            counter++;
            newName = $"{nameWithoutCounter} ({counter})";
        }
        while (existingNames.Contains(newName));

        return newName;
    }

    /// <summary>
    /// The design member id is read from the current store state rather than from the field, so the
    /// copy goes to whatever member is selected now.
    /// </summary>
    private void OnCopy()
    {
        var state = this.store.GetState();
        var designMemberId = state.AppState.SelectedItem().Id;
        // A deep copy, so editing the new operation does not change the model held by the source.
        var copyOperation = ReflectionTools.DeepCopy(this.model);
        var dmo = state.InputModel.DesignMemberOperations(designMemberId);

        // The id is set before the name because both are derived from the same operation list,
        // read before the add is dispatched.
        copyOperation.Id = GetNewOperationId(dmo);
        copyOperation.Name = CreateNameOfCopy(copyOperation.GetLabel(), dmo);

        var action = new InputDataAction_AddDesignMemberOperations(designMemberId, copyOperation);
        this.store.Dispatch(action);
    }

    private void OnDelete()
    {
        var state = this.store.GetState();
        var designMemberId = state.AppState.SelectedItem().Id;

        List<IConnectionCmdData> dmo = state.InputModel.DesignMemberOperations(designMemberId).Operations.OfType<IConnectionCmdData>().ToList();

        // This is used to change the selected operation in the selection manager
        int operationInd = -1;
        int operationDmId = -1;        
        // With a single operation nothing remains to select, so -1 is passed for both the
        // operation and its design member.
        if (dmo.Count > 1)
        {
            int index = dmo.IndexOf(this.model);
            // The next operation is chosen, or the previous one when the deleted operation is
            // last; for [A, B, C], deleting C selects B and deleting A selects B.
            operationInd = dmo[index == dmo.Count - 1 ? index - 1 : index + 1].Id;
            operationDmId = designMemberId;
        }

        var action = new InputDataAction_DeleteDesignMemberOperation(designMemberId, this.model, operationInd, operationDmId);

        this.store.Dispatch(action);
    }

    private void SetViewModel()
    {
        // Cases match on the runtime type of the model; an unlisted type leaves the previous
        // ViewModel in place. Only the cut plate editor also receives the Unity container.
        switch (this.model)
        {
            case MemberOpeningData data:
                this.ViewModel = new MemberOpening.MemberOpeningMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            case MemberTransversalStiffenerData data:
                this.ViewModel = new TransversalStiffenerMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            case MemberLongitudinalStiffenerData data:
                this.ViewModel = new LongitudinalStiffenerMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            case MemberCutPlateData data:
                this.ViewModel = new CutPlates.CutPlateMemberViewModel(this.store, this.units, data, this.designMemberId, myContainer, myEventAggregator);
                break;
            case MemberAddedMemberData data:
                this.ViewModel = new AddedBeam.AddedBeamMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            case MemberCutBeamData data:
                this.ViewModel = new CutBeamMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            case MemberGeneralWeldData data:
                this.ViewModel = new GeneralWelds.GeneralWeldMemberViewModel(this.store, this.units, data, this.designMemberId, myEventAggregator);
                break;
            default:
                break;
        }
    }

    private void UpdateFromStore(SMemberState state)
    {
        try
        {
            // The operation is found by the selected item's OperationInd; if none matches, or the
            // match is not a ConnectionCmdData, d is null and nothing is changed.
            var d = state.InputModel.DesignMemberOperations(state.AppState.SelectedItem().Id).Operations.Where(e => e.Id == state.AppState.SelectedItem().OperationInd).FirstOrDefault() as ConnectionCmdData;
            if (d != null)
            {
                // Worked out before model is replaced, because it compares the old model's type
                // and design member with the new ones.
                var isSameModel = this.model != null && this.model.GetType() == d.GetType() && this.designMemberId == state.AppState.SelectedItem().Id;
                this.model = d;
                this.RaisePropertyChanged(nameof(this.Name));
                // Set before SetViewModel, which passes this id to the newly built child view
                // model.
                this.designMemberId = state.AppState.SelectedItem().Id;

                if (isSameModel)
                {
                    this.viewModel.UpdateModel(d);
                }
                else
                {                    
                    this.SetViewModel();
                }
            }
        }
        catch (Exception ex) 
        {
            // Exceptions from the lookup or from the child update are logged and not rethrown.
            ideaLogger.Error(TelemetryConstants.UnhandledError, ex);
        }       
    }
}
