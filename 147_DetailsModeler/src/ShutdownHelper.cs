namespace DetailsModeler
{
	internal static class ShutdownHelper
	{
		internal static void Invoke()
		{
			// What this holder stands for is in no file: it takes nothing and hands back nothing.
		}
	}
}
