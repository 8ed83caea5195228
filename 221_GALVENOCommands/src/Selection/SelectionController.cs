using System;
using System.Linq;
using System.Windows.Input;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.UI.Common.Selection;
using Prism.Commands;

namespace GALVENO.Commands.Selection
{
	/// <summary>
	/// The selection controller of a 3D scene: the scene hands on the items the user clicks
	/// (<see cref="Pick"/>), the controller keeps them in the running selection's selector, and its OK and
	/// Cancel buttons end the selection.
	/// </summary>
	public class SelectionController : ISelectionController, ISelectionControllerCommands
	{
		private readonly DelegateCommand okCommand;
		private readonly DelegateCommand cancelCommand;
		private ISelectionRule rule;
		private IViewport highlightViewport;

		/// <summary>
		/// A controller with no selection running.
		/// </summary>
		public SelectionController()
		{
			this.okCommand = new DelegateCommand(FinishSelection, () => IsSelecting);
			this.cancelCommand = new DelegateCommand(CancelSelection, () => IsSelecting);
		}

		/// <inheritdoc/>
		public event EventHandler SelectionStarted;

		/// <inheritdoc/>
		public event EventHandler SelectionChanged;

		/// <inheritdoc/>
		public event EventHandler SelectionCompleted;

		/// <inheritdoc/>
		public bool IsSelecting => Selector != null;

		/// <inheritdoc/>
		public bool IsAccepted { get; private set; }

		/// <inheritdoc/>
		public ISelector Selector { get; private set; }

		/// <inheritdoc/>
		public ICommand OKCommand => this.okCommand;

		/// <inheritdoc/>
		public ICommand CancelCommand => this.cancelCommand;

		/// <inheritdoc/>
		public void StartSelection(ISelector selector, ISelectionRule rule)
		{
			if (selector == null)
			{
				throw new ArgumentNullException(nameof(selector));
			}

			if (IsSelecting)
			{
				CancelSelection();
			}

			Selector = selector;
			this.rule = rule;
			IsAccepted = false;
			RaiseCanExecuteChanged();
			SelectionStarted?.Invoke(this, EventArgs.Empty);
		}

		/// <inheritdoc/>
		public bool Pick(IModelItem item)
		{
			if (!IsSelecting || item == null)
			{
				return false;
			}

			bool changed = Selector.Contains(item)
				? Selector.RemoveItemFromSelection(item)
				: (this.rule == null || this.rule.CanSelect(item)) && Selector.AddSelectedItem(item);
			if (changed)
			{
				Highlight();
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}

			return changed;
		}

		/// <summary>
		/// Highlights, in <paramref name="viewport"/>, the entities of the items of the running
		/// selection whenever it changes or ends (none after it ends).
		/// </summary>
		public void SetAutoHighlight(IViewport viewport)
		{
			this.highlightViewport = viewport;
		}

		/// <summary>
		/// The 3D scene the controller works in: its items are highlighted there (<see cref="SetAutoHighlight"/>).
		/// </summary>
		public void SetScene(IViewport scene) => SetAutoHighlight(scene);

		private void Highlight()
		{
			if (this.highlightViewport == null)
			{
				return;
			}

			foreach (IDrawEntity entity in this.highlightViewport.Entities.OfType<IDrawEntity>())
			{
				entity.EntityHighlighted = IsSelecting && entity.DataElement is IModelItem item && Selector.Contains(item);
			}

			this.highlightViewport.Invalidate();
		}

		/// <inheritdoc/>
		public void FinishSelection()
		{
			End(true);
		}

		/// <inheritdoc/>
		public void CancelSelection()
		{
			End(false);
		}

		private void End(bool accepted)
		{
			if (!IsSelecting)
			{
				return;
			}

			Selector = null;
			this.rule = null;
			IsAccepted = accepted;
			RaiseCanExecuteChanged();
			Highlight();
			SelectionCompleted?.Invoke(this, EventArgs.Empty);
		}

		private void RaiseCanExecuteChanged()
		{
			this.okCommand.RaiseCanExecuteChanged();
			this.cancelCommand.RaiseCanExecuteChanged();
		}
	}
}
