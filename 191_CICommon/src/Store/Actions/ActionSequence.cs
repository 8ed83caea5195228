using System;
using System.Collections;
using System.Collections.Generic;
using Redux;

namespace CI.Common.Store.Actions
{
	/// <summary>
	/// Actions dispatched together: a reducer applies them in order to one state, as one step.
	/// </summary>
	public class ActionSequence : IAction, IEnumerable<IAction>
	{
		private readonly List<IAction> actions = new List<IAction>();

		public ActionSequence(params IAction[] actions)
		{
			foreach (IAction action in actions)
			{
				Add(action);
			}
		}

		public int Count => actions.Count;

		/// <summary>A sequence that begins with the action.</summary>
		public static ActionSequence First(IAction action)
		{
			return new ActionSequence(action);
		}

		public void Add(IAction action)
		{
			actions.Add(action);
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

		public IEnumerator<IAction> GetEnumerator()
		{
			return actions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
