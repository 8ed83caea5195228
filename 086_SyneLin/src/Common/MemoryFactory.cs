namespace SyneLin.Common
{
	internal static class MemoryFactory
	{
		// What this holder stands for is in no file: it takes nothing and hands nothing back.
		internal static void ExitEmulator()
		{
		}
	}
}
