namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that a model was loaded from a folder.</summary>
	internal static class ModelLoadedMessage
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#c07ed5a42141986920af1b6cba6fc6069";
		}
	}
}
