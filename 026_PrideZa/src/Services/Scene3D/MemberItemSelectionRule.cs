namespace PrideZa.Services.Scene3D
{
	using GALVENO.UI.Common.Selection;

	/// <summary>
	/// Selection Rule for checkBot. This rule says, that selection is never complete.
	/// </summary>
	public class MemberItemSelectionRule : ISelectionCompleteRule
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MemberItemSelectionRule"/> class.
		/// </summary>
		public MemberItemSelectionRule()
		{
		}

		/// <summary>
		/// Returns true if completition criteria is satisfied
		/// </summary>
		/// <returns>true if completition criteria is satisfied</returns>
		public bool IsSelectionComplete(ISelector selector)
		{
			// Always false, so selection with this rule never finishes by itself and has to be
			// ended from outside.
			return false;
		}
	}
}
