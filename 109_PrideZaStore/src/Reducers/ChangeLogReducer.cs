/*
 * Keeps a list of change records for connection points. It empties the list when a project is
 * opened, closed or created, and appends Delete records for connection points that are removed or
 * unconfigured. Every other action returns the list as it was.
 */
using GALVENO.StructModel.Structure;
using PrideZa.Store.Actions;
using PrideZa.Store.States;
using Redux;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.Store.Reducers
{
	internal static class ChangeLogReducer
	{
		public static ImmutableList<ChangedItemRecord> Invoke(ImmutableList<ChangedItemRecord> currentState, IAction action)
		{
			var newState = currentState;

			switch (action)
			{
				case OpenProjectAction _:
				case CloseProjectAction _:
				case CreateProjectAction _:
					newState = currentState.Clear();
					break;
				case SaveProjectAction _:
					break;
				case DeleteConnectionAction a:
					newState = currentState.AddRange(a.ConnectionPointId.Select(i => new ChangedItemRecord(SelectedItemType.ConnectionPoint, i, ChangeType.Delete)));
					break;
				case SetIsConfiguredAction a:
					// Only unconfiguring adds records; setting IsConfigured to true leaves the log
					// unchanged.
					if (!a.IsConfigured)
					{
						var newItems = a.Items.OfType<IConnectionPoint>().Select(i => new ChangedItemRecord(SelectedItemType.ConnectionPoint, i.Id, ChangeType.Delete));
						newState = currentState.AddRange(newItems);
					}
					break;
			}

			return newState;
		}
	}
}
