using System;
using System.Collections.Generic;
using Redux;

namespace CI.Common.Store.Actions
{
	/// <summary>
	/// Actions dispatched together: a reducer applies them in order to one state, as one step.
	/// The reducers read it as the list of its actions.
	/// </summary>
	public class ActionSequence : List<IAction>, IAction
	{
		public ActionSequence(params IAction[] actions)
		{
			foreach (IAction action in actions)
			{
				Add(action);
			}
		}

		/// <summary>A sequence that begins with the action.</summary>
		public static ActionSequence First(IAction action)
		{
			return new ActionSequence(action);
		}

		/// <summary>Adds the action after those already in the sequence; returns the sequence.</summary>
		public ActionSequence Then(IAction action)
		{
			Add(action);
			return this;
		}

		public ActionSequence Append(IAction action) => Then(action);

		/// <summary>Adds the action that the factory makes, where the condition holds at this call.</summary>
		public ActionSequence ThenIf(Func<bool> condition, Func<IAction> action)
		{
			return condition() ? Then(action()) : this;
		}
	}
}
