namespace Singletons
{
	/// <summary>Holder of 075's start-up program: texts joined.</summary>
	internal static class KelpHolder
	{
		internal static string Get(string[] parts)
		{
			return string.Concat(parts);
		}

		internal static string Create(string[] parts)
		{
			return string.Concat(parts);
		}

		internal static string Invoke(string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
