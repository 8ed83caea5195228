/*
 * Shows or hides the bar-distance input row to match the bar distance type chosen in the data
 * context. Both event handlers call one shared routine, so the row is set when the control loads
 * and again whenever the type selection changes.
 */
using System.Windows;
using System.Windows.Controls;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using PrideZa.ServicesPresenter.Input;

namespace GALVENO.UI.Concrete.ServicePoint
{
   /// <summary>
   /// Interaction logic for ReinfCreatorRectColumn2CutNearBegPoint.xaml
   /// </summary>
   public partial class ReinfCreatorRectColumn2CutNearBegPoint : ObjectPresentationControl
	{
		public ReinfCreatorRectColumn2CutNearBegPoint()
		{
			this.InitializeComponent();
		}

		private void Reinforcement_for_rectangle_Loaded(object sender, RoutedEventArgs e)
		{
			EnabledItems();
		}

		private void typeBarDist_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			EnabledItems();
		}

		/// <summary>
		/// The four row elements are Collapsed when the type is ColumnDistance and Visible for any
		/// other value.
		/// </summary>
		void EnabledItems()
		{
			var dataContext = DataContext as ReinfCreatorSectRectColumn2CutNearBegEnd;
			// If the data context is null or of another type, nothing changes and the elements
			// keep their current visibility.
			if (dataContext != null)
			{
				// Column distance or distance between bars
				barDistance.Visibility = dataContext.BarDistanceType == BarDistanceType.ColumnDistance ? Visibility.Collapsed : Visibility.Visible;
				barDistanceText.Visibility = dataContext.BarDistanceType == BarDistanceType.ColumnDistance ? Visibility.Collapsed : Visibility.Visible;
				barDistanceUnit.Visibility = dataContext.BarDistanceType == BarDistanceType.ColumnDistance ? Visibility.Collapsed : Visibility.Visible;
				line8.Visibility = dataContext.BarDistanceType == BarDistanceType.ColumnDistance ? Visibility.Collapsed : Visibility.Visible;
			}
		}
	}
}
