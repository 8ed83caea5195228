namespace Singletons
{
	/// <summary>Holder of 075's start-up program: releases the event of an import.</summary>
	internal static class MenuSentinel
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Dispose();
		}
	}
}
