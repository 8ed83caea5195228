using System.Windows;
using System.Windows.Controls;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf.Controls
{
	/// <summary>
	/// Two 2D scenes side by side (the reports' pictures: a scene and its legend or a second view).
	/// <see cref="Split"/> is the left scene's share of the width: 1 gives it the whole control, 0.5 half.
	/// </summary>
	public class TwoScene2DControl : UserControl
	{
		private readonly Grid grid = new Grid();
		private readonly SceneControl2D left = new SceneControl2D();
		private readonly SceneControl2D right = new SceneControl2D();
		private readonly ColumnDefinition leftColumn = new ColumnDefinition();
		private readonly ColumnDefinition rightColumn = new ColumnDefinition();
		private double split = 0.5;

		public TwoScene2DControl()
		{
			grid.ColumnDefinitions.Add(leftColumn);
			grid.ColumnDefinitions.Add(rightColumn);
			Grid.SetColumn(left, 0);
			Grid.SetColumn(right, 1);
			grid.Children.Add(left);
			grid.Children.Add(right);
			Content = grid;
			Split = split;
		}

		/// <summary>The presenter of the left scene.</summary>
		public PresenterScene2D LeftPresenter => left.PresenterScene;

		/// <summary>The presenter of the right scene.</summary>
		public PresenterScene2D RightPresenter => right.PresenterScene;

		/// <summary>The scene shown on the left; the whole of it comes into view.</summary>
		public Scene2D SceneLeft
		{
			get => left.Scene;
			set => left.UpdateScene(value, true);
		}

		/// <summary>The scene shown on the right; the whole of it comes into view.</summary>
		public Scene2D SceneRight
		{
			get => right.Scene;
			set => right.UpdateScene(value, true);
		}

		/// <summary>
		/// The left scene's share of the width, from 0 (right scene only) to 1 (left scene only).
		/// </summary>
		public double Split
		{
			get => split;
			set
			{
				split = value < 0 ? 0 : value > 1 ? 1 : value;
				leftColumn.Width = new GridLength(split, GridUnitType.Star);
				rightColumn.Width = new GridLength(1 - split, GridUnitType.Star);
				left.Visibility = split > 0 ? Visibility.Visible : Visibility.Collapsed;
				right.Visibility = split < 1 ? Visibility.Visible : Visibility.Collapsed;
			}
		}
	}
}
