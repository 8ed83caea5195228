namespace Licensing
{
	/// <summary>
	/// Names of the diagnostics tags that the licence code sets.
	/// </summary>
	internal static class Constants
	{
		internal const string IdeaUserLoginSentryTagName = "IdeaUserLogin";
	}
}
