/*
 * Code-behind for the time-point grid: it sets column visibility and editability when loaded and
 * handles adding and deleting time points through the TimeAxisControlVM in DataContext. Both
 * button handlers edit the underlying time axis, then call Initialize to rebuild the point view
 * models and Update to renumber stage and prestressing indices, in that order. When a
 * TimeAxisDataAdvanced is assigned to TimeAxisAdvancedVM, selection changes in the grid also
 * redraw its scene.
 */
using System;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.ReinfSectPresenter;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete;
using CI.ConcreteResults;
using GALVENO.Services.Results.Concrete;
using System.Windows.Controls;
using CI.ConcreteResults.Fatigue;
using CI.ControlLibraryWpf;
using CI.Common;
using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for TimeAxisControl.xaml
	/// </summary>
	public partial class TimeAxisControl : ObjectPresentationControl
	{
		/// <summary>
		/// TimeAxisControl
		/// </summary>
		public TimeAxisControl()
		{
			this.InitializeComponent();

			// Stays null unless a host control assigns it; while null, grid selection changes
			// redraw nothing.
			TimeAxisAdvancedVM = null;

			Loaded += new RoutedEventHandler(ControlLoaded);
		}

		#region Properties

		/// <summary>
		/// TimeAxisAdvancedVM - advanced view with scene
		/// </summary>
		public TimeAxisDataAdvanced TimeAxisAdvancedVM { get; set; }

		#endregion

		#region Event handlers

		/// <summary>
		/// ControlLoaded
		/// </summary>
		private void ControlLoaded(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			// All optional columns are shown first so each load starts from the same state before
			// the flags hide some of them.
			Grid.Columns[2].Visibility = Visibility.Visible;
			Grid.Columns[3].Visibility = Visibility.Visible;
			Grid.Columns[4].Visibility = Visibility.Visible;
			Grid.Columns[5].Visibility = Visibility.Visible;
			Grid.Columns[6].Visibility = Visibility.Visible;

			var vm = this.DataContext as TimeAxisControlVM;
			if (vm != null)
			{
				if (!vm.IsStaged)
				{
					Grid.Columns[2].Visibility = Visibility.Hidden;
					Grid.Columns[3].Visibility = Visibility.Hidden;
					Grid.Columns[4].Visibility = Visibility.Hidden;
				}

				// Column 6 is shown only when the axis is staged and rotation can be fixed; column
				// 5 is shown only with fatigue.
				if (!vm.IsStaged || !vm.CanFix2D)
				{
					Grid.Columns[6].Visibility = Visibility.Hidden;
				}

				if (!vm.IsFatigue)
				{
					Grid.Columns[5].Visibility = Visibility.Hidden;
				}
			}

			foreach (var col in Grid.Columns)
			{
				// Without a view model, or without the advanced time-analysis functionality, every
				// column is read-only.
				col.IsReadOnly = vm == null || !vm.EnableProperties;
			}
		}

		/// <summary>
		/// Called if the selection on the list of displayed or hidden objects changes.
		/// </summary>
		private void Grid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (TimeAxisAdvancedVM != null)
			{
				TimeAxisAdvancedVM.RefreshScene();
			}
		}

		/// <summary>
		/// AddTime_Click
		/// </summary>
		private void AddTime_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			var vm = this.DataContext as TimeAxisControlVM;
			if (vm != null)
			{
				// Unstaged axes are limited to four time points.
				if (!vm.IsStaged && vm.Times.Count >= 4)
				{
					MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotPossibleAddTime,
						GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotPossibleAddTimeTitle,
						MessageBoxButton.OK,
						MessageBoxImage.Asterisk);
					return;
				}

				var timeAxis = vm.TimeAxis as TimeAxis;

				// The new point goes 0.1 day after the later of LastAddedTime and the earliest
				// point (Times is sorted ascending); e.g. LastAddedTime at 28 days and the first
				// point at 0 gives 28.1 days, with the 0.1 day converted to system units by
				// DaysToSystem.
				double maxTime = timeAxis.LastAddedTime;
				var timePoint = vm.Times.FirstOrDefault();
				if(timePoint != null)
				{
					maxTime = System.Math.Max(maxTime, timePoint.Time);
				}
				bool isAnyFixed = vm.Times.Any(c => c.Fix2DRotation);
				var timePoint1 = timeAxis.AddTime("t", maxTime + CI.Mathematics.Conversions.DaysToSystem(0.1), "", false, 0.0, false, false, null, isAnyFixed);
				// Initialize replaces every TimePointVM, so the new one can be found only
				// afterwards, by matching its TimePoint reference.
				vm.Initialize();
				var timePointVM = vm.Times.Where(c => c.TimePoint == timePoint1).FirstOrDefault();
				vm.SelectedTime = timePointVM;
				vm.Update();
			}
		}

		/// <summary>
		/// DeleteTime_Click
		/// </summary>
		private void DeleteTime_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			var vm = this.DataContext as TimeAxisControlVM;
			if (vm != null)
			{
				// At three or fewer points the delete is ignored without a message.
				if (vm.Times.Count <= 3)
				{ 
					return; 
				}

				if (Grid.SelectedValue != null)
				{
					var dr = MessageBoxResult.No;

					// The confirmation comes before the IsEnabledBasic check, so a point that
					// cannot be deleted is refused only after the user confirms; No is passed as
					// the default result.
					dr = MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DeleteTime, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DeleteTimeTitle, MessageBoxButton.YesNo,
						MessageBoxImage.Question, dr);
					if (dr == MessageBoxResult.No)
					{
						return;
					}

					var timePointVM = Grid.SelectedValue as TimePointVM;

					if (!timePointVM.IsEnabledBasic)
					{
						MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotPossibleDeleteTime, 
							GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotPossibleDeleteTimeTitle,
							MessageBoxButton.OK, MessageBoxImage.Asterisk);
						return;
					}
					vm.TimeAxis.DeleteTime(timePointVM.TimePoint);

					vm.Initialize();
					vm.Update();
				}
			}
		}
		#endregion
	}
}
