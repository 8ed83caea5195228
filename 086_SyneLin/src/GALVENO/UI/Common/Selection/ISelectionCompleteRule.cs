namespace GALVENO.UI.Common.Selection
{
	/// <summary>
	/// Tells whether a selection made through a selector is complete.
	/// </summary>
	public interface ISelectionCompleteRule
	{
		/// <summary>Returns true when the selection of the selector is complete.</summary>
		bool IsSelectionComplete(ISelector selector);
	}
}
