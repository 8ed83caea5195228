namespace Singletons
{
	/// <summary>Holder of 075's start-up program: signals the end of an import.</summary>
	internal static class FacetSentinel
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Set();
		}

		internal static void c4b4a9b57e2cf43911d0d352e2916ab93(System.Threading.ManualResetEventSlim signal)
		{
			signal.Set();
		}
	}
}
