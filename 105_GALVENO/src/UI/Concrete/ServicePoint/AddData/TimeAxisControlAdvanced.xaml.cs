using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.ReinfSectPresenter;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete;
using CI.ConcreteResults;
using CI.ConcreteResults.Fatigue;
using System.Windows.Controls;
using CI.Common;
using CI.ControlLibraryWpf;
using System.Collections.Generic;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for TimeAxisControlAdvanced.xaml
	/// </summary>
	public partial class TimeAxisControlAdvanced : ObjectPresentationControl
	{
		/// <summary>
		/// TimeAxisControlAdvanced
		/// </summary>
		public TimeAxisControlAdvanced()
		{
			this.InitializeComponent();

			// The scene opens with the default coordinate shape status.
			SceneControl2D.PresenterScene.CoordShapeFlag = default(ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape);
			DataContextChanged += new DependencyPropertyChangedEventHandler(TimeAxisControlAdvanced_DataContextChanged);
			SceneControl2D.PresenterScene.OnHitMouse += new ControlLibraryWpf.WpfPresenterScene2D.HitMouseDelegate(OnHitMouseInScene);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// The same handler is detached as in the constructor, so the scene no longer calls
			// into this control.
			SceneControl2D.PresenterScene.OnHitMouse -= new ControlLibraryWpf.WpfPresenterScene2D.HitMouseDelegate(OnHitMouseInScene);
		}

		#region Event handlers

		/// <summary>
		/// TimeAxisControlAdvanced_DataContextChanged
		/// </summary>
		private void TimeAxisControlAdvanced_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue != null)
			{
				// This assumes the data context is always a TimeAxisDataAdvanced whose Times list
				// is an ObservableList; any other type throws. The handlers are attached on every
				// change and never detached.
				ITimeAxis data = (e.NewValue as TimeAxisDataAdvanced).TimeAxisVM.TimeAxis;
				data.PropertyChanged += new PropertyChangedEventHandler((object sender1, PropertyChangedEventArgs e1) =>
				{
					RefreshScene();
				});
				(data.Times as System.Collections.CI.Common.ObservableList<ITimePoint>).CollectionChanged +=
					new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
						(object sender1, System.Collections.Specialized.NotifyCollectionChangedEventArgs e1) =>
						{
							RefreshScene();
						});
			}
		}

		/// <summary>
		/// OnLoaded
		/// </summary>
		private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The inner grid gets the advanced view model here, so that changing the row selection
			// can redraw the scene.
			timeAxisControl1.TimeAxisAdvancedVM = DataContext as TimeAxisDataAdvanced;
			RefreshScene();
		}

		/// <summary>
		/// RefreshScene
		/// </summary>
		private void RefreshScene()
		{
			TimeAxisDataAdvanced vm = this.DataContext as TimeAxisDataAdvanced;
			if (vm != null)
			{
				vm.RefreshScene();

				SceneControl2D.PresenterScene.RewriteScene(vm.SceneAxis, true);
				SceneControl2D.PresenterScene.ZoomAll(3);
			}
		}

		/// <summary>
		/// Hits the left mouse button in scene.
		/// </summary>
		private void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, Point pt)
		{
			var item = scenedata.OfType<ISceneItem>().FirstOrDefault();
			// Only scene items tagged with a time point change the selection; other hits are
			// ignored.
			if (item != null && item.Tag != null && item.Tag is ITimePoint)
			{
				TimeAxisDataAdvanced vm = this.DataContext as TimeAxisDataAdvanced;
				if (vm != null)
				{
					// The selection falls back to null when no row matches the clicked point.
					vm.TimeAxisVM.SelectedTime = vm.TimeAxisVM.Times.FirstOrDefault(t => t.TimePoint.Equals(item.Tag as ITimePoint));
				}
			}
		}
		#endregion
	}
}
