namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the licence's flags of a module and of the geometry, combined.</summary>
	internal static class InstanceHolder067
	{
		internal static uint Invoke(uint moduleFlags, uint geometryFlags)
		{
			// What it stands for is in no file: in the licence path, it gives the default that refuses.
			return 0u;
		}
	}
}
