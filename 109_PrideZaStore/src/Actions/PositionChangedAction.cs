/*
 * Carries a selected-item type and the positions for it; the list is kept as passed, not copied.
 */
using Redux;
using System.Collections.Generic;
using PrideZa.Store.States;

namespace PrideZa.Store.Actions
{
	public class PositionChangedAction : IAction
	{
		public PositionChangedAction(SelectedItemType type, List<int> positions)
		{
			Type = type;
			Positions = positions;
		}

		public SelectedItemType Type { get; }
		public List<int> Positions { get; }
	}
}
