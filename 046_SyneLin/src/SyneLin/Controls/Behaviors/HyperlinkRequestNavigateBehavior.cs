using System;
using System.Diagnostics;

namespace SyneLin.Controls.Behaviors
{
	/// <summary>
	/// Opens a hyperlink's address in the user's browser (the main controllers' F1 opens the help
	/// page through it).
	/// </summary>
	public static class HyperlinkRequestNavigateBehavior
	{
		public static void Navigate(Uri uri)
		{
			Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
		}
	}
}
