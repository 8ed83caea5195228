namespace CI.BasicTypes
{
	/// <summary>
	/// The axis convention that the program's geometry follows.
	/// </summary>
	public static class IdeaConventionSettings
	{
		/// <summary>Sets the provider of the axes; nothing reads it back.</summary>
		public static void SetAxisProvider(IdeaConventionAxisProvider axisProvider)
		{
		}
	}
}
