namespace GALVENO.UI.Common
{
	/// <summary>
	/// The page a navigator is to show: the expander to open, the button to mark active in it and
	/// the button whose click is raised, each by its index.
	/// </summary>
	public class NavigatorSetting
	{
		public NavigatorSetting(int activeExpanderIndex, int activeButtonIndex, int activeButtonWithOnClickIndex)
		{
			ActiveExpanderIndex = activeExpanderIndex;
			ActiveButtonIndex = activeButtonIndex;
			ActiveButtonWithOnClickIndex = activeButtonWithOnClickIndex;
		}

		public int ActiveExpanderIndex { get; }

		public int ActiveButtonIndex { get; }

		public int ActiveButtonWithOnClickIndex { get; }
	}
}
