namespace Singletons
{
	/// <summary>Holder of 075's start-up program: flushes the second section of the project before a save.</summary>
	internal static class SecondSectionReset
	{
		internal static void Invoke(object section)
		{
			// What it stands for is in no file: it has an empty body.
		}
	}
}
