namespace SyneLin.Connections.Param
{
	/// <summary>
	/// Base of the parameters an operation's command is run with.
	/// </summary>
	public abstract class ConnectionParamBase
	{
	}
}
