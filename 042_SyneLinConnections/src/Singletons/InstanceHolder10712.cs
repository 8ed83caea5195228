namespace Singletons
{
	/// <summary>A holder of the connection errors: the message of a connection command that failed.</summary>
	internal static class InstanceHolder10712
	{
		// What it stands for is in no file: the text gives its key, as a missing string table does.
		public static string Invoke()
		{
			return "#10712";
		}
	}
}
