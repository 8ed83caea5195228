using System.Windows;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf.Controls
{
	/// <summary>
	/// A 2D scene control that keeps its whole scene in view: a scene given as its data context is
	/// shown zoomed to fit, and each resize zooms to fit again.
	/// </summary>
	public class Scene2DAutoZoom : SceneControl2D
	{
		public Scene2DAutoZoom()
		{
			DataContextChanged += OnDataContextChanged;
			SizeChanged += OnSizeChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is Scene2D scene)
			{
				UpdateScene(scene, true);
			}
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			PresenterScene.ZoomAll();
		}
	}
}
