using System.Windows.Controls;

namespace GALVENO.UI.Common.Controls.IdeaGrid
{
	/// <summary>
	/// The rows of a form, one under the other; each row holds its own content and can be hidden.
	/// </summary>
	public class Grid : StackPanel
	{
		private int editDepth;

		/// <summary>Starts a group of row changes; the layout is measured again when the group ends.</summary>
		public void BeginEdit()
		{
			this.editDepth++;
		}

		/// <summary>Ends a group of row changes begun by <see cref="BeginEdit"/>; the outermost end measures the rows again.</summary>
		public void EndEdit()
		{
			if (this.editDepth > 0)
				this.editDepth--;
			if (this.editDepth == 0)
				this.InvalidateMeasure();
		}
	}
}
