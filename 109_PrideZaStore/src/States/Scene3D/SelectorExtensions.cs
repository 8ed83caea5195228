namespace PrideZa.Store.States.Scene3D
{
	using CI.DataModel;
	using GALVENO.UI.Common.Selection;
	using SyneLin.ConnectionPresenter;

	/// <summary>
	/// The 3D scene's picking helpers that 026's selectors call.
	/// </summary>
	public static class SelectorExtensions
	{
		/// <summary>
		/// A second pick of a taken item gives it back: true when the item was taken and is now
		/// removed, false when it is not taken (the selector then decides whether to take it).
		/// </summary>
		public static bool ToggleItem(this ISelector selector, IModelItem item)
		{
			if (!selector.Contains(item))
			{
				return false;
			}

			selector.RemoveItemFromSelection(item);
			return true;
		}

		/// <summary>
		/// The design member that the scene's member view model draws (its <see cref="DesignMemberVM.DesignMember"/>):
		/// the model item a pick of the member stands for.
		/// </summary>
		public static IModelItem BuilderStack(this DesignMemberVM designMemberVM)
		{
			return designMemberVM.DesignMember;
		}
	}
}
