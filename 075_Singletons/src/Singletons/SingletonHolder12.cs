namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a text is empty.</summary>
	internal static class SingletonHolder12
	{
		internal static bool Invoke(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		internal static bool Call(string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}
}
