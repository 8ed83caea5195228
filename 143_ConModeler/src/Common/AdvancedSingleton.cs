namespace ConModeler.Common
{
	/// <summary>
	/// The process-wide flag that shows the code setup's expert entries (advanced settings).
	/// </summary>
	public sealed class AdvancedSingleton
	{
		private static readonly AdvancedSingleton instance = new AdvancedSingleton();

		private AdvancedSingleton()
		{
		}

		/// <summary>The one instance.</summary>
		public static AdvancedSingleton Self() => instance;

		/// <summary>The expert entries are shown.</summary>
		public bool IsAdvanced { get; set; }
	}
}
