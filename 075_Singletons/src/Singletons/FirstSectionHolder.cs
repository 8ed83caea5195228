namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the first section of the project that is flushed before a save.</summary>
	internal static class FirstSectionHolder
	{
		internal static object Invoke(GALVENO.Services.Common.IServiceInputParam projectInput)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
