namespace PrideZa.SettingsUI.ViewModels
{
	/// <summary>
	/// The settings UI's texts, one instance for the program. Its string table is not in the tree:
	/// each text is its key, as a missing string table gives it.
	/// </summary>
	public class CAZSettings
	{
		public static CAZSettings Instance { get; } = new CAZSettings();

		/// <summary>
		/// The hint shown when bars chosen for a merge do not run in one direction.
		/// </summary>
		public string HintMergeVerticalBars => nameof(HintMergeVerticalBars);
	}
}
