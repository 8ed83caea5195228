/*
 * Supplies the view model's helpers for picking plugin data items by type GUID, for matching a
 * check member to a plugin item, for enabling and running a selection command, and for lazily
 * enumerating items of a requested type. TypedItemEnumerable reads the owner's
 * availablePluginsDataItems and data model. When T is ICheckMember, it maps each matching plugin
 * item to the check member with the same GUID; for any other T, it looks each matching item up in
 * the data model's container for T. CommandHandlers reads the owner's selectedContainerItem and,
 * after extracting results, replays the owner's last command.
 */
namespace GALVENO.StructuralModelPresenter
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using CI.Common;
  using CI.DataModel;
  using GALVENO.HandlerBase;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;
  using SyneLin.Common.PlugIn;
  using SyneLin.WsBase;
  using StructuralModelPresenterGUI.Commands;

  public partial class StructuralModelPresenterVM : NotifyPropertyChangedImpl, IHandlerController, I3DSceneCommandContext
  {
    private enum TypeResultsDrawing
    {
      noResults = 0,
      Results2D = 1,
      Results1D = 2,
      CheckSummary = 3
    }

    /// <summary>Filters plugin data items by the type of the requested items.</summary>
    /// <typeparam name="T">The type of the requested items.</typeparam>
    private sealed partial class ModelItemIdentifierFilterSet<T> where T : class
    {
      /// <summary>
      /// Resolves the item's DataItemType string to a type and compares that type's GUID with
      /// typeGuid; serves as the Where predicate when the requested type is ICheckMember.
      /// </summary>
      internal bool MatchesTypeGuid(ModelItemIdentifier it)
      {
        return Type.GetType(it.DataItemType).GUID == this.typeGuid;
      }

      /// <summary>
      /// Performs the same comparison as MatchesTypeGuid; TypedItemEnumerable uses it as the
      /// predicate for every requested type other than ICheckMember.
      /// </summary>
      internal bool MatchesTypeGuidFallback(ModelItemIdentifier it)
      {
        return Type.GetType(it.DataItemType).GUID == this.typeGuid;
      }
    }

    /// <summary>Matches a check member to a plugin data item.</summary>
    /// <typeparam name="T">The type of the requested items.</typeparam>
    private sealed class ItemMatcher<T> where T : class
    {
      /// <summary>
      /// Must be set before MatchesItem is used as a predicate, so that each lookup captures
      /// exactly one plugin item.
      /// </summary>
      public ModelItemIdentifier item;

      /// <summary>
      /// True when the check member's DGuid equals item.UniqueId, which lets FirstOrDefault find
      /// the check member that belongs to one plugin item.
      /// </summary>
      internal bool MatchesItem(ICheckMember it)
      {
        return it.DGuid == this.item.UniqueId;
      }
    }

    internal sealed class CommandHandlers
    {
      /// <summary>
      /// Must be assigned before either handler runs, since both read the owner's data model and
      /// selectedContainerItem.
      /// </summary>
      public StructuralModelPresenterVM Owner;
      /// <summary>
      /// ExecuteCommand sets this to the current container item, but only when the results data
      /// source has selected items.
      /// </summary>
      public ContainerItem zalSelectedContainerItem;

      /// <summary>Decides which container are related to selected result class.</summary>
      /// <param name="sender">The event sender.</param>
      /// <param name="eargs">The event arguments.</param>
      /// <returns>True if the container is related to result class.</returns>
      internal bool CanExecuteCommand(object sender, EventArgs eargs)
      {
        IContainer<ICombiInput> combiInputContainer = this.Owner._dataModel.GetContainer<ICombiInput>();
        IContainer<IResultClass> resultsContainer = this.Owner._dataModel.GetContainer<IResultClass>();
        IContainer<ILoadCase> loadCaseContainer = this.Owner._dataModel.GetContainer<ILoadCase>();
        IResultClass resultClass = null;
        var typeItem = this.Owner.selectedContainerItem.TypeContainerItem;
        // Load cases and load combinations always enable the command, result classes depend on a
        // lookup, and any other container type disables it.
        switch (typeItem)
        {
          default:
            return false;
          case TypeContainerItem.LoadCombinations:
          case TypeContainerItem.LoadCases:
            return true;
          case TypeContainerItem.ResultClasses:
            {
              // TryGetValue leaves resultClass null when the Id is not a known result class, so
              // the check below yields false instead of throwing.
              resultsContainer.GetElements().TryGetValue(this.Owner.selectedContainerItem.Id, out resultClass);

              return resultClass != null && resultClass.SelectedItems.Any();
            }
        }
      }

      /// <summary>Occurs when [deselect all].</summary>
      /// <param name="sender">The sender.</param>
      /// <param name="eargs">The <see cref="EventArgs"/> instance containing the event data.</param>
      internal void ExecuteCommand(object sender, EventArgs eargs)
      {
        IContainer<ICombiInput> combiInputContainer = this.Owner._dataModel.GetContainer<ICombiInput>();
        IContainer<IResultClass> resultsContainer = this.Owner._dataModel.GetContainer<IResultClass>();
        IContainer<ILoadCase> loadCaseContainer = this.Owner._dataModel.GetContainer<ILoadCase>();
        // Runs before resultsDataSource is read, so the check below sees whatever state this
        // extraction left behind.
        bool notResultClass = this.Owner.ExtractSelectionItemFromResults(loadCaseContainer, combiInputContainer, resultsContainer, this.Owner.selectedContainerItem);
        if (this.Owner.resultsDataSource != null && this.Owner.resultsDataSource.SelectedItems.Any())
        {
          this.zalSelectedContainerItem = this.Owner.selectedContainerItem;
          // The last command is replayed only if one exists; lastCommand and lastScene are cleared
          // first, so OnModelContainerItemSelected starts with no remembered command or scene and
          // receives the saved reference instead.
          if (this.Owner.lastCommand != null)
          {
            var oldCommand = this.Owner.lastCommand;
            this.Owner.lastCommand = null;
            this.Owner.lastScene = string.Empty;
            this.Owner.OnModelContainerItemSelected(oldCommand);
          }
        }
      }
    }

    /// <summary>
    /// Enumerates the check members of a specified type.
    /// </summary>
    /// <typeparam name="T">The type of check members to retrieve.</typeparam>
    private sealed class TypedItemEnumerable<T> : IEnumerable<T>, IEnumerator<T> where T : class
    {
      /// <summary>
      /// 0 means ready to start, -1 running or finished, and -2 disposed or an enumerable that
      /// GetEnumerator may reuse; -3 and -4 mean iterating check members or container elements, and
      /// 1 and 2 mean paused after yielding from those two branches.
      /// </summary>
      private int state;
      private T current;
      /// <summary>
      /// Lets GetEnumerator reuse this instance only on the thread that created it.
      /// </summary>
      private int initialThreadId;
      public StructuralModelPresenterVM owner;
      private IContainer<T> container2;
      private IEnumerable<ICheckMember> checkMembers;
      /// <summary>
      /// Walks the plugin items whose type GUID matches; it is disposed by the release helpers or
      /// by Dispose.
      /// </summary>
      private IEnumerator<ModelItemIdentifier> itemEnumerator;

      [DebuggerHidden]
      public TypedItemEnumerable(int state)
      {
        this.state = state;
        this.initialThreadId = Environment.CurrentManagedThreadId;
      }

      T IEnumerator<T>.Current
      {
        [DebuggerHidden]
        get { return this.current; }
      }

      object IEnumerator.Current
      {
        [DebuggerHidden]
        get { return this.current; }
      }

      [DebuggerHidden]
      void IDisposable.Dispose()
      {
        // Only states that hold a live itemEnumerator need it disposed; every other state goes
        // straight to clearing fields.
        switch (this.state)
        {
          case -3:
          case 1:
            this.ReleaseCheckMemberEnumerator();
            break;
          case -4:
          case 2:
            this.ReleaseContainerEnumerator();
            break;
        }

        this.container2 = null;
        this.checkMembers = null;
        this.itemEnumerator = null;
        // State -2 makes any later MoveNext return false through the default case.
        this.state = -2;
      }

      bool IEnumerator.MoveNext()
      {
        try
        {
          StructuralModelPresenterVM vm = this.owner;
          switch (this.state)
          {
            case 0:
              {
                // Marking the enumerator as running means an early return leaves nothing
                // resumable, so later calls return false.
                this.state = -1;
                var filterSet = new ModelItemIdentifierFilterSet<T>();
                filterSet.typeGuid = typeof(T).GUID;

                // Comparing the GUIDs of typeof(T) and ICheckMember picks the branch: check
                // members are mapped from plugin items, and any other T is looked up in its own
                // container.
                if (typeof(ICheckMember).GUID == filterSet.typeGuid)
                {
                  // Return all check members if the requested type is ICheckMember
                  this.checkMembers = vm.GetCheckMembers();
                  if (filterSet.firstFilter == null)
                  {
                    filterSet.firstFilter = filterSet.MatchesTypeGuid;
                  }

                  this.itemEnumerator = vm.availablePluginsDataItems.Where(filterSet.firstFilter).GetEnumerator();
                  this.state = -3;
                }
                else
                {
                  // Try to get a container for the specific type and return its elements
                  vm._dataModel.TryGetContainer<T>(out this.container2);
                  // With no container for T there is nothing to enumerate; state stays -1, so
                  // further calls also return false.
                  if (this.container2 == null)
                  {
                    return false;
                  }

                  if (filterSet.secondFilter == null)
                  {
                    filterSet.secondFilter = filterSet.MatchesTypeGuidFallback;
                  }

                  this.itemEnumerator = vm.availablePluginsDataItems.Where(filterSet.secondFilter).GetEnumerator();
                  this.state = -4;
                }

                break;
              }

            // On resume, states 1 and 2 return to the branch that produced the last item.
            case 1:
              this.state = -3;
              break;
            case 2:
              this.state = -4;
              break;
            default:
              return false;
          }

          if (this.state == -3)
          {
            if (this.itemEnumerator.MoveNext())
            {
              var matcher = new ItemMatcher<T>();
              matcher.item = this.itemEnumerator.Current;
              // FirstOrDefault returns null when no check member carries this DGuid, so such a
              // plugin item yields null.
              this.current = this.checkMembers.FirstOrDefault(matcher.MatchesItem) as T;
              this.state = 1;
              return true;
            }

            this.ReleaseCheckMemberEnumerator();
            this.itemEnumerator = null;
            return false;
          }

          // Items whose UniqueId has no element in the container are skipped; for example, three
          // matching plugin items with one missing element yield two elements.
          while (this.itemEnumerator.MoveNext())
          {
            ModelItemIdentifier item = this.itemEnumerator.Current;
            T element;
            this.container2.GetElements().TryGetValue(item.UniqueId, out element);
            if (element == null)
            {
              continue;
            }

            this.current = element;
            this.state = 2;
            return true;
          }

          // When the items run out, the item enumerator is disposed and state is left at -1.
          this.ReleaseContainerEnumerator();
          this.itemEnumerator = null;
          return false;
        }
        catch
        {
          ((IDisposable)this).Dispose();
          // Rethrows only after Dispose has released the item enumerator and set state -2.
          throw;
        }
      }

      [DebuggerHidden]
      void IEnumerator.Reset()
      {
        // Restarting is unsupported; call GetEnumerator again to get a new pass.
        throw new NotSupportedException();
      }

      [DebuggerHidden]
      IEnumerator<T> IEnumerable<T>.GetEnumerator()
      {
        // The first call on the creating thread reuses this object by setting state 0; any later
        // or cross-thread call returns a new instance at state 0 that shares only owner.
        if (this.state == -2 && this.initialThreadId == Environment.CurrentManagedThreadId)
        {
          this.state = 0;
          return this;
        }

        var enumerable = new TypedItemEnumerable<T>(0);
        enumerable.owner = this.owner;
        return enumerable;
      }

      [DebuggerHidden]
      IEnumerator IEnumerable.GetEnumerator()
      {
        return ((IEnumerable<T>)this).GetEnumerator();
      }

      /// <summary>
      /// Sets state -1 before disposing, so a later Dispose does not dispose the item enumerator a
      /// second time.
      /// </summary>
      private void ReleaseCheckMemberEnumerator()
      {
        this.state = -1;
        if (this.itemEnumerator != null)
        {
          this.itemEnumerator.Dispose();
        }
      }

      /// <summary>
      /// Behaves exactly like ReleaseCheckMemberEnumerator but serves the container branch in
      /// states -4 and 2.
      /// </summary>
      private void ReleaseContainerEnumerator()
      {
        this.state = -1;
        if (this.itemEnumerator != null)
        {
          this.itemEnumerator.Dispose();
        }
      }
    }
  }
}
