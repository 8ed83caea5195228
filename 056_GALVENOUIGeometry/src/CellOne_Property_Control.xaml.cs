/*
 * Hooks the editable text blocks and check boxes of this property panel so that finishing an edit
 * or clicking a check box calls a refresh action supplied by the owning control. An edit is
 * finished by leaving the field or pressing Enter. RegisterTextBoxes(Action) stores that action
 * and then walks mainGrid, descending into nested grids. Until the action is stored, the handlers
 * do nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CellOnePropertyControl.xaml
	/// </summary>
	public partial class CellOnePropertyControl : ObjectViewModelControlBase
	{

		// reference to parent method refreshing the scene
		private Action onRefreshScene = null;

		#region Constructors


		public CellOnePropertyControl()
		{
			this.InitializeComponent();
		}


		#endregion

		#region Private methods

		//
		// Registers textboxes events
		//
		internal void RegisterTextBoxes(Action onRefreshScene)
		{
			this.onRefreshScene = onRefreshScene;
			// Only direct children of grids are reached, so a field placed inside another kind of
			// panel gets no handlers.
			RegisterTextBoxes(mainGrid);
		}


		//
		// Registers textboxes events
		//
		private void RegisterTextBoxes(Grid grid)
		{
			foreach (object child in grid.Children)
			{
				// detect EditableTextBlockControl
				EditableTextBlockControl etbc = child as EditableTextBlockControl;
				if (etbc != null)
				{
					etbc.LostFocus += new RoutedEventHandler(OnTextBoxLostFocus);
					etbc.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
					continue;
				}

				// detect CheckBox
				CheckBox chBox = child as CheckBox;
				if (chBox != null)
				{
					chBox.Click += new RoutedEventHandler(OnCheckBoxChanged);
					continue;
				}

				// detect nested grid
				Grid nestedGrid = child as Grid;
				if (nestedGrid != null)
				{
					RegisterTextBoxes(nestedGrid);
					continue;
				}
			}
		}


		//
		// Default lost focus action - update the scene!
		//
		private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			// Marks the bubbling event handled so enclosing elements do not react to the same
			// focus loss.
			e.Handled = true;

			if (onRefreshScene != null)
				onRefreshScene();
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			// Other keys are left unhandled, so normal typing still reaches the field.
			if (e.Key == Key.Enter)
			{
				e.Handled = true;

				if (onRefreshScene != null)
				{
					onRefreshScene();
				}
			}
		}

		private void OnCheckBoxChanged(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			if (onRefreshScene != null)
				onRefreshScene();
		}


		#endregion Private methods
	}
}
