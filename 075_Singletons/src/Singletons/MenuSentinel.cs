namespace Singletons
{
	/// <summary>Holder of 075's start-up program: releases the event of an import.</summary>
	internal static class MenuSentinel
	{
		internal static void Invoke(System.Threading.ManualResetEventSlim signal)
		{
			signal.Dispose();
		}

		internal static void c4b4a9b57e2cf43911d0d352e2916ab93(System.Threading.ManualResetEventSlim signal)
		{
			signal.Dispose();
		}
	}
}
