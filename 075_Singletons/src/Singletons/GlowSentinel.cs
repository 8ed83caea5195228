namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a result's description.</summary>
	internal static class GlowSentinel
	{
		internal static void Invoke(CommandResult result, string description)
		{
			result.IssueDescription = description;
		}
	}
}
