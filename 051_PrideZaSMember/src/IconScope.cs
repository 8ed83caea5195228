using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets whether the configuration shows its dialog.</summary>
	internal static class IconScope
	{
		internal static void UpdateDirectory(MemoryEventArgs config, bool value)
		{
			config.ShowDlg = value;
		}
	}
}
