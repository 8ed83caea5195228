namespace Singletons
{
	/// <summary>Holder of 075's start-up program: closes a written file.</summary>
	internal static class InstanceHolder0632
	{
		internal static void Run(System.IO.StreamWriter writer)
		{
			writer.Dispose();
		}
	}
}
