namespace Singletons
{
	/// <summary>Holder of 075's start-up program: four texts joined.</summary>
	internal static class ServiceHolder069
	{
		internal static string Invoke(string first, string second, string third, string fourth)
		{
			return string.Concat(first, second, third, fourth);
		}
	}
}
