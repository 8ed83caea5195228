/*
 * Carries a busy flag; ToString returns it as True or False.
 */
using Redux;

namespace PrideZa.Store.Actions
{
	public class SetBusyStateAction : IAction
	{
		public SetBusyStateAction(bool busy)
		{
			IsBusy = busy;
		}

		internal bool IsBusy { get; }

		public override string ToString() => IsBusy.ToString();
	}
}
