using System.Windows.Controls;

namespace GALVENO.UI.Common.Controls.IdeaGrid
{
	/// <summary>
	/// The rows of a form, one under the other; each row holds its own content and can be hidden.
	/// </summary>
	public class Grid : StackPanel
	{
	}
}
