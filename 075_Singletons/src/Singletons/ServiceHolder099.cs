namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the folder dialog's description of a new model.</summary>
	internal static class ServiceHolder099
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#ServiceHolder099";
		}
	}
}
