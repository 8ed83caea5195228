namespace Singletons
{
	/// <summary>Holder of 075's start-up program: three texts joined.</summary>
	internal static class InstanceHolder083
	{
		internal static string Invoke(string first, string second, string third)
		{
			return string.Concat(first, second, third);
		}

		internal static string Call(string first, string second, string third)
		{
			return string.Concat(first, second, third);
		}
	}
}
