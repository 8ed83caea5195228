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

		internal static string c949c1f9717b25ab294829b24496140f0(string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
