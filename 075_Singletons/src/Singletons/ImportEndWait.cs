namespace Singletons
{
	/// <summary>Holder of 075's start-up program: waits for the end of an import.</summary>
	internal static class ImportEndWait
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Wait();
		}
	}
}
