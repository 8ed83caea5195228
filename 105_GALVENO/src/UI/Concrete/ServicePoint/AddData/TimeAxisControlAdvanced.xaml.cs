/*
 * Hosts the time-point grid beside a 2D scene of the time axis and keeps the two in step. On each
 * DataContext change it detaches from the previous axis and its Times list and subscribes to the
 * new ones, so any property or collection change redraws the scene. On load it hands the view
 * model to the inner grid control so grid selection also redraws, and a mouse hit on a time point
 * in the scene selects the matching row. Dispose removes the scene's hit handler.
 */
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
		/// The axis and list currently subscribed to, kept so their handlers can be removed when
		/// the data context changes again.
		/// </summary>
		private ITimeAxis attachedAxis;
		private System.Collections.CI.Common.ObservableList<ITimePoint> attachedTimes;

		/// <summary>
		/// TimeAxisControlAdvanced
		/// </summary>
		public TimeAxisControlAdvanced()
		{
			this.InitializeComponent();

			SceneControl2D.PresenterScene.CoordShapeFlag = default(ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape);
			DataContextChanged += new DependencyPropertyChangedEventHandler(TimeAxisControlAdvanced_DataContextChanged);
			SceneControl2D.PresenterScene.OnHitMouse += new ControlLibraryWpf.WpfPresenterScene2D.HitMouseDelegate(OnHitMouseInScene);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			SceneControl2D.PresenterScene.OnHitMouse -= new ControlLibraryWpf.WpfPresenterScene2D.HitMouseDelegate(OnHitMouseInScene);
		}

		#region Event handlers

		/// <summary>
		/// TimeAxisControlAdvanced_DataContextChanged
		/// </summary>
		private void TimeAxisControlAdvanced_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (attachedAxis != null)
			{
				attachedAxis.PropertyChanged -= TimeAxis_PropertyChanged;
				attachedAxis = null;
			}
			if (attachedTimes != null)
			{
				attachedTimes.CollectionChanged -= Times_CollectionChanged;
				attachedTimes = null;
			}
			if (e.NewValue != null)
			{
				// This assumes the data context is always a TimeAxisDataAdvanced whose Times list
				// is an ObservableList; any other type throws. The handlers are detached from the
				// previous axis and list on every change.
				ITimeAxis data = (e.NewValue as TimeAxisDataAdvanced).TimeAxisVM.TimeAxis;
				data.PropertyChanged += new PropertyChangedEventHandler(TimeAxis_PropertyChanged);
				attachedAxis = data;
				attachedTimes = data.Times as System.Collections.CI.Common.ObservableList<ITimePoint>;
				attachedTimes.CollectionChanged +=
					new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Times_CollectionChanged);
			}
		}

		private void TimeAxis_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RefreshScene();
		}

		private void Times_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			RefreshScene();
		}

		/// <summary>
		/// OnLoaded
		/// </summary>
		private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Gives the inner grid the same view model so its selection changes call RefreshScene
			// too.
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
				// The view model rebuilds SceneAxis first; the control then redraws it and zooms
				// to fit.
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
			// Only the first scene item under the cursor is examined; if its tag is not a time
			// point, the click does nothing.
			var item = scenedata.OfType<ISceneItem>().FirstOrDefault();
			if (item != null && item.Tag != null && item.Tag is ITimePoint)
			{
				TimeAxisDataAdvanced vm = this.DataContext as TimeAxisDataAdvanced;
				if (vm != null)
				{
					// Points are matched with Equals on the model object; if no row wraps that
					// point, the selection becomes null.
					vm.TimeAxisVM.SelectedTime = vm.TimeAxisVM.Times.FirstOrDefault(t => t.TimePoint.Equals(item.Tag as ITimePoint));
				}
			}
		}
		#endregion
	}
}
