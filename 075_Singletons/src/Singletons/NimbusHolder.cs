namespace Singletons
{
	/// <summary>Holder of 075's start-up program: two paths joined.</summary>
	internal static class NimbusHolder
	{
		internal static string Invoke(string first, string second)
		{
			return System.IO.Path.Combine(first, second);
		}

		internal static string c949c1f9717b25ab294829b24496140f0(string first, string second)
		{
			return System.IO.Path.Combine(first, second);
		}
	}
}
