namespace Singletons
{
	/// <summary>Holder of 075's start-up program: waits for the end of an import.</summary>
	internal static class c1ddb558b0b080f139626ebbb9dab57fe
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Wait();
		}
	}
}
