using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Selection;
using PrideZa.SMember.Views;
using Prism.Events;


namespace PrideZa.Views
{
	/// <summary>
	/// The ContentView, which displays the graphic scene of the structural entities
	/// </summary>
	public partial class ContentView : UserControl
	{
		#region Fields
		private readonly Dictionary<FloatingWindow, GALVENO.UI.Common.Controls.AutoPositionFloatingWindow> floatingWindows = new Dictionary<FloatingWindow, GALVENO.UI.Common.Controls.AutoPositionFloatingWindow>();
		#endregion
		#region Constructors
		public ContentView(IEventAggregator ea, PrideZa.Services.IPresentationService presentationSevice, ISelectionController selController)
		{

			InitializeComponent();
			if (ea != null)
			{
				// The scene hides while the backstage is open; callbacks run on the UI thread
				// because they change visibility.
				ea.GetEvent<BackstageOpenStateChangedEvent>().Subscribe((bool open) =>
				{
					this.SetComponentVisibility(!open);
				}, ThreadOption.UIThread);
			}
			
			this.scene.Viewport.Focus();

			// The presentation service draws into this viewport, so it must be set before any
			// store update reaches UpdatePresentation.
			presentationSevice.SetViewport(this.scene.Viewport);

			var selectionController = selController as GALVENO.Commands.Selection.SelectionController;
			if (null != selectionController)
			{
				selectionController.SetAutoHighlight(this.scene.Viewport);
			}

		}

		/// <summary>
		/// Sets the component visibility.
		/// </summary>
		/// <param name="visible">if set to <c>true</c> the component will be visible.</param>
		private void SetComponentVisibility(bool visible)
		{
			this.scene.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
			this.SetFloatingWindowsVisibility(visible);
		}

		/// <summary>
		/// Sets the floating windows visibility.
		/// </summary>
		/// <param name="visible">if set to <c>true</c> the floating window will be visible.</param>
		private void SetFloatingWindowsVisibility(bool visible)
		{
			foreach (var floatingWindow in this.floatingWindows.Values)
			{
				// Closed windows are left alone so they are not shown again when the backstage
				// closes.
				if (!floatingWindow.IsClosed)
				{
					// Floating windows collapse rather than hide, while the scene only hides and
					// keeps its layout.
					floatingWindow.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
				}
			}
		}

		#endregion
	}
}
