/*
 * Picks the message list for each action: opening a project or setting messages replaces it, a BIM
 * action appends new messages, and other actions keep it.
 */
using SyneLin.OpenModel.Message;
using PrideZa.Store.Actions;
using PrideZa.Store.Helpers;
using Redux;
using System.Collections.Immutable;
using System.Linq;

namespace PrideZa.Store.Reducers
{
	internal static class MessagesReducer
	{
		public static ImmutableList<OpenMessage> Invoke(ImmutableList<OpenMessage> state, IAction action)
		{
			switch (action)
			{
				case OpenProjectAction a:
					return a.ImportMessages;
				case BimAction a:
					// Except also drops duplicates within the incoming batch, using the same
					// comparer.
					return state.AddRange(a.Messages.Messages.Except(state, OpenMessageEqualityComparer.Instance));
				case SetMessagesAction a:
					return a.Messages;
				default:
					return state;
			}
		}
	}
}
