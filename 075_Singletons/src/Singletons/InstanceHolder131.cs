namespace Singletons
{
	/// <summary>Holder of 075's start-up program: what of the project's input is written to its file.</summary>
	internal static class InstanceHolder131
	{
		internal static object Invoke(GALVENO.Services.Common.IServiceInputParam projectInput)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
