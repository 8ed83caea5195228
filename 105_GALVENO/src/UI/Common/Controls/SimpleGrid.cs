using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// The table of the input forms: a data grid that tells when a value was edited, and when an edit
	/// of several cells at once (a paste) begins and ends, so that its view redraws once after it.
	/// </summary>
	public class SimpleGrid : DataGrid
	{
		private bool multiEditing;

		public SimpleGrid()
		{
			CellEditEnding += OnCellEditEnding;
			CommandManager.AddPreviewExecutedHandler(this, OnPreviewExecuted);
			// A paste is handled by the cell's editor before it gets here: its end is heard all the same.
			AddHandler(CommandManager.ExecutedEvent, new ExecutedRoutedEventHandler(OnExecuted), true);
		}

		/// <summary>A value of a cell was edited.</summary>
		public event EventHandler ValueChanged;

		/// <summary>An edit of several cells at once begins.</summary>
		public event EventHandler MultiEditing;

		/// <summary>An edit of several cells at once has ended.</summary>
		public event EventHandler MultiEdited;

		/// <summary>Shows the help row (the details) of the selected row.</summary>
		public bool DisplayHelp
		{
			get => RowDetailsVisibilityMode != DataGridRowDetailsVisibilityMode.Collapsed;
			set => RowDetailsVisibilityMode = value ? DataGridRowDetailsVisibilityMode.VisibleWhenSelected : DataGridRowDetailsVisibilityMode.Collapsed;
		}

		private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
		{
			if (e.EditAction == DataGridEditAction.Commit && !multiEditing)
			{
				// The edited value reaches the row's item after this event: tell of it once it is there.
				Dispatcher.BeginInvoke(new Action(() => ValueChanged?.Invoke(this, EventArgs.Empty)));
			}
		}

		private void OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command == ApplicationCommands.Paste && !multiEditing)
			{
				multiEditing = true;
				MultiEditing?.Invoke(this, EventArgs.Empty);
			}
		}

		private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command == ApplicationCommands.Paste && multiEditing)
			{
				multiEditing = false;
				MultiEdited?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
