namespace Licensing
{
	/// <summary>
	/// Joins three texts.
	/// </summary>
	internal static class SingletonHolder077
	{
		internal static string Invoke(string first, string second, string third)
		{
			return string.Concat(first, second, third);
		}
	}
}
