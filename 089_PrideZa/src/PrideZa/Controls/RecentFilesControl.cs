using System.Windows.Controls;

namespace PrideZa.Controls
{
	/// <summary>
	/// The home section's list of recent project files (its items are the section's recent files).
	/// </summary>
	public class RecentFilesControl : ItemsControl
	{
	}
}
