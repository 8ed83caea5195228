using Prism.Events;

namespace GALVENO.UI.Common.Commands.Selection
{
	/// <summary>
	/// Lets the user pick one item in the scene: the first item the context's selector takes ends the
	/// selection as completed.
	/// </summary>
	public class SingleSelectionCommand : MultiSelectionCommand
	{
		/// <summary>
		/// A command picking through <paramref name="context"/> for the window (or control) <paramref name="owner"/>
		/// that the pick belongs to (may be null).
		/// </summary>
		public SingleSelectionCommand(IEventAggregator eventAggregator, ISelectionCommandContext context, object owner)
			: base(eventAggregator, context, null)
		{
			Owner = owner;
		}

		/// <summary>
		/// The window (or control) the user picks for.
		/// </summary>
		public object Owner { get; }

		/// <inheritdoc/>
		protected override void OnPicked()
		{
			base.OnPicked();
			if (Context.Selector.SelectedItems.Count > 0)
			{
				Context.Controller.FinishSelection();
			}
		}
	}
}
