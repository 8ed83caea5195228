namespace Singletons
{
	/// <summary>A holder of the connection errors: a message format filled with its three arguments.</summary>
	internal static class InstanceHolder794
	{
		public static string Invoke(string format, string first, string second, string third)
		{
			return string.Format(format, first, second, third);
		}
	}
}
