using SyneLin.Connections;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the exception of a connection command with its message.</summary>
	internal static class InstanceHolder895
	{
		public static ConnectionCmdException Invoke(string message)
		{
			return new ConnectionCmdException(message);
		}
	}
}
