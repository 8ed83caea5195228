using System;
using GALVENO.UI.Common.Selection;
using Prism.Events;

namespace GALVENO.UI.Common.Commands.Selection
{
	/// <summary>
	/// Lets the user pick any number of items in the scene into the context's selector. It announces
	/// <see cref="CommandStatus.Active"/> on each pick and ends <see cref="CommandStatus.Completed"/> when
	/// the user consents, <see cref="CommandStatus.Canceled"/> when he cancels.
	/// </summary>
	public class MultiSelectionCommand : AsyncCommandBase
	{
		private readonly ISelectionCommandContext context;
		private readonly ISelectionRule rule;

		/// <summary>
		/// A command picking through <paramref name="context"/>; <paramref name="rule"/> limits what may be
		/// picked (null: anything).
		/// </summary>
		public MultiSelectionCommand(IEventAggregator eventAggregator, ISelectionCommandContext context, ISelectionRule rule)
			: base(eventAggregator)
		{
			this.context = context ?? throw new ArgumentNullException(nameof(context));
			this.rule = rule;
		}

		/// <summary>
		/// The context the command picks through.
		/// </summary>
		public ISelectionCommandContext Context => this.context;

		/// <inheritdoc/>
		public override bool CanExecute(object parameter)
		{
			return base.CanExecute(parameter) && this.context.Controller != null && this.context.Selector != null;
		}

		/// <inheritdoc/>
		protected override bool Start(object parameter)
		{
			ISelectionController controller = this.context.Controller;
			// A selection that runs still ends (and its own command with it) before this one is listened to.
			controller.StartSelection(this.context.Selector, this.rule);
			if (!controller.IsSelecting)
			{
				End(CommandStatus.Canceled);
				return false;
			}

			controller.SelectionChanged += OnSelectionChanged;
			controller.SelectionCompleted += OnSelectionCompleted;
			return true;
		}

		/// <inheritdoc/>
		protected override void Cancel()
		{
			this.context.Controller.CancelSelection();
		}

		/// <summary>
		/// Announces a pick; the single selection command ends on it.
		/// </summary>
		protected virtual void OnPicked()
		{
			ChangeStatus(CommandStatus.Active);
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			OnPicked();
		}

		private void OnSelectionCompleted(object sender, EventArgs e)
		{
			ISelectionController controller = this.context.Controller;
			controller.SelectionChanged -= OnSelectionChanged;
			controller.SelectionCompleted -= OnSelectionCompleted;
			End(controller.IsAccepted ? CommandStatus.Completed : CommandStatus.Canceled);
		}
	}
}
