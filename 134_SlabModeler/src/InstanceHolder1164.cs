namespace SlabModeler
{
	internal static class InstanceHolder1164
	{
		internal static void Release()
		{
			// What this holder stands for is in no file: it takes nothing and hands back nothing.
		}
	}
}
