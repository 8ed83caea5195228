using Prism.Events;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// Published when a command of the start-up program ends, so listeners waiting on it can finish.
	/// </summary>
	public class CmdExecutionEvent : PubSubEvent<CmdExecutionEventArg>
	{
	}
}
