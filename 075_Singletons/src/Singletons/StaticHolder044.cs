namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an event that signals the end of an import.</summary>
	internal static class StaticHolder044
	{
		internal static System.Threading.ManualResetEventSlim Get(bool initialState)
		{
			return new System.Threading.ManualResetEventSlim(initialState);
		}

		internal static System.Threading.ManualResetEventSlim Invoke(bool initialState)
		{
			return new System.Threading.ManualResetEventSlim(initialState);
		}
	}
}
