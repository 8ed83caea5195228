namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the question whether to save the project before it is closed.</summary>
	internal static partial class Holder025
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#Holder025";
		}
	}
}
