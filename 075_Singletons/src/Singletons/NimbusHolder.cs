namespace Singletons
{
	/// <summary>Holder of 075's start-up program: two paths joined.</summary>
	internal static class NimbusHolder
	{
		internal static string Invoke(string first, string second)
		{
			return System.IO.Path.Combine(first, second);
		}
	}
}
