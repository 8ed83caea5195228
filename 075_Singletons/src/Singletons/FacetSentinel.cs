namespace Singletons
{
	/// <summary>Holder of 075's start-up program: signals the end of an import.</summary>
	internal static class FacetSentinel
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Set();
		}
	}
}
