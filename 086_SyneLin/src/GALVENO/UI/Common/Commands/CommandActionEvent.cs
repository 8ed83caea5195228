using Prism.Events;

namespace GALVENO.UI.Common.Commands
{
	/// <summary>
	/// Tells the whole program that a command has changed its state, so that the controls that must not
	/// run beside it step aside.
	/// </summary>
	public class CommandActionEvent : PubSubEvent<CommandActionEventArg>
	{
	}
}
