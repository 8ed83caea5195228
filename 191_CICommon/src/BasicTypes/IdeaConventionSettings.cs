namespace CI.BasicTypes
{
	/// <summary>
	/// The axis convention that the program's geometry follows.
	/// </summary>
	public static class IdeaConventionSettings
	{
		/// <summary>Gets the provider of the axes, as the program set it.</summary>
		public static IdeaConventionAxisProvider AxisProvider { get; private set; }

		/// <summary>Sets the provider of the axes.</summary>
		public static void SetAxisProvider(IdeaConventionAxisProvider axisProvider)
		{
			AxisProvider = axisProvider;
		}
	}
}
