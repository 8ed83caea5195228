using System;
using CI.DataModel;

namespace GALVENO.UI.Common.Selection
{
	/// <summary>
	/// Runs a selection in the scene: the scene hands on each item the user picks, the controller passes it
	/// to the selector of the running selection, and the user ends it by consent or cancel.
	/// </summary>
	public interface ISelectionController
	{
		/// <summary>
		/// Raised when a selection starts.
		/// </summary>
		event EventHandler SelectionStarted;

		/// <summary>
		/// Raised when an item is taken or given back.
		/// </summary>
		event EventHandler SelectionChanged;

		/// <summary>
		/// Raised when a selection ends, accepted or cancelled.
		/// </summary>
		event EventHandler SelectionCompleted;

		/// <summary>
		/// True while a selection runs.
		/// </summary>
		bool IsSelecting { get; }

		/// <summary>
		/// True when the last selection ended with the user's consent.
		/// </summary>
		bool IsAccepted { get; }

		/// <summary>
		/// The selector of the running selection, or null.
		/// </summary>
		ISelector Selector { get; }

		/// <summary>
		/// Starts a selection into <paramref name="selector"/>, limited by <paramref name="rule"/> (null: any
		/// item); a selection still running is cancelled first.
		/// </summary>
		void StartSelection(ISelector selector, ISelectionRule rule);

		/// <summary>
		/// The user has picked <paramref name="item"/>: a taken item is given back, another one is taken
		/// when the rule allows it. False when nothing changed.
		/// </summary>
		bool Pick(IModelItem item);

		/// <summary>
		/// Ends the running selection with the user's consent.
		/// </summary>
		void FinishSelection();

		/// <summary>
		/// Ends the running selection as cancelled.
		/// </summary>
		void CancelSelection();
	}
}
