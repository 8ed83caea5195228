namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an event that signals the end of an import.</summary>
	internal static class StaticHolder044
	{
		internal static System.Threading.ManualResetEventSlim Get(bool initialState)
		{
			return new System.Threading.ManualResetEventSlim(initialState);
		}

		internal static System.Threading.ManualResetEventSlim c949c1f9717b25ab294829b24496140f0(bool initialState)
		{
			return new System.Threading.ManualResetEventSlim(initialState);
		}
	}
}
