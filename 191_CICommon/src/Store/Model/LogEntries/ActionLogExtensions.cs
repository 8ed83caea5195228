using System.Linq;
using CI.Common.Store.Actions;
using Redux;

namespace CI.Common.Store.Model.LogEntries
{
	/// <summary>
	/// The line that a store writes to the log for a dispatched action.
	/// </summary>
	public static class ActionLogExtensions
	{
		/// <summary>
		/// The action's own text; for a sequence, the texts of its actions in the order they are
		/// applied.
		/// </summary>
		public static string GetMessage4Logger(this IAction action)
		{
			if (action is ActionSequence sequence)
			{
				return $"{nameof(ActionSequence)} [{string.Join(", ", sequence.Select(a => a.GetMessage4Logger()))}]";
			}

			return action?.ToString() ?? "null";
		}
	}
}
