using System;
using System.Windows.Controls;
using System.Windows.Input;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
	/// <summary>
	/// A control that shows a 2D scene, with a toolbar and a status bar of the cursor's coordinates. Its
	/// <see cref="PresenterScene"/> keeps the scene; the clicks on the control go to the presenter.
	/// </summary>
	public class SceneControl2D : UserControl
	{
		private readonly Canvas canvas = new Canvas();

		/// <summary>
		/// The tools the toolbar offers.
		/// </summary>
		[Flags]
		public enum ToolbarAction
		{
			/// <summary>No toolbar.</summary>
			None = 0,

			/// <summary>No toolbar (<see cref="None"/>).</summary>
			NoActions = None,

			/// <summary>Pan and zoom.</summary>
			Navigation = 1,

			/// <summary>Copy and save the picture.</summary>
			Image = 2,

			/// <summary>Move the items.</summary>
			MoveCommand = 4,
		}

		/// <summary>
		/// An empty scene control.
		/// </summary>
		public SceneControl2D()
		{
			Content = this.canvas;
			PresenterScene = new PresenterScene2D(this.canvas);
			MouseLeftButtonUp += OnMouseLeftButtonUp;
		}

		/// <summary>
		/// The presenter of the scene.
		/// </summary>
		public PresenterScene2D PresenterScene { get; }

		/// <summary>
		/// The presenter of the scene (<see cref="PresenterScene"/>).
		/// </summary>
		public PresenterScene2D Presenter => PresenterScene;

		/// <summary>
		/// The canvas the scene is drawn on.
		/// </summary>
		public Canvas MainCanvas => this.canvas;

		/// <summary>
		/// The scene shown.
		/// </summary>
		public Scene2D Scene
		{
			get => PresenterScene.Scene;
			set => PresenterScene.RewriteScene(value);
		}

		/// <summary>
		/// The tools of the toolbar.
		/// </summary>
		public ToolbarAction ToolbarActions { get; set; } = ToolbarAction.Navigation | ToolbarAction.Image;

		/// <summary>
		/// The tools of the toolbar (<see cref="ToolbarActions"/>).
		/// </summary>
		public ToolbarAction ActionToolbar
		{
			get => ToolbarActions;
			set => ToolbarActions = value;
		}

		/// <summary>
		/// The tool active when the user does not choose one.
		/// </summary>
		public ToolbarAction DefaultAction { get; set; } = ToolbarAction.Navigation;

		/// <summary>
		/// How the cursor's coordinates are shown.
		/// </summary>
		public StatusCoordShape StatusCoordShape
		{
			get => PresenterScene.CoordShapeFlag;
			set => PresenterScene.CoordShapeFlag = value;
		}

		/// <summary>
		/// How the cursor's coordinates are shown (<see cref="StatusCoordShape"/>).
		/// </summary>
		public StatusCoordShape ShowStatusCoord
		{
			get => StatusCoordShape;
			set => StatusCoordShape = value;
		}

		/// <summary>
		/// How the cursor's coordinates are shown (<see cref="StatusCoordShape"/>).
		/// </summary>
		public StatusCoordShape CoordinateShapeFlags
		{
			get => StatusCoordShape;
			set => StatusCoordShape = value;
		}

		/// <summary>
		/// True to show the status bar.
		/// </summary>
		public bool ShowStatusBar { get; set; } = true;

		/// <summary>
		/// True to show the axis cross.
		/// </summary>
		public bool CoordinatePresent { get; set; } = true;

		/// <summary>
		/// True to let zooming to fit shrink the scene below its own size.
		/// </summary>
		public bool IsShrinkOnZoomToFitEnabled { get; set; }

		/// <summary>
		/// The colours the scene is drawn in.
		/// </summary>
		public object ColorScheme { get; set; }

		/// <summary>
		/// Shows the cursor's coordinates as <paramref name="shape"/>.
		/// </summary>
		public void SetStatusControl(StatusCoordShape shape)
		{
			StatusCoordShape = shape;
		}

		/// <summary>
		/// Shows <paramref name="scene"/>; with <paramref name="limits"/> the whole of it comes into view,
		/// else the part in view stays.
		/// </summary>
		public void UpdateScene(Scene2D scene, bool limits = false)
		{
			PresenterScene.RewriteScene(scene, !limits);
		}

		private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			PresenterScene.Hit(PresenterScene.ToScene(e.GetPosition(this.canvas), this.canvas.ActualWidth, this.canvas.ActualHeight));
		}
	}
}
