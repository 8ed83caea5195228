/*
 * Embeddable units grid that applies the shared skin, expands groups, hides the row indicator and
 * allows column reordering. BuildViewModel must be called to give it a data context.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SyneLin.Controls;
using CI.Common.UnitConverters;
using Prism.Events;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Interaction logic for WsUnitsView.xaml
	/// </summary>
	public partial class WsUnitsView : UserControl
	{
		public WsUnitsView()
		{
			InitializeComponent();
			TelerikHelpers.DefaultGridViewSkin(this.myTableUnits);

			myTableUnits.AutoExpandGroups = true;
			myTableUnits.RowIndicatorVisibility = Visibility.Collapsed;
			myTableUnits.CanUserReorderColumns = true;
		}
		/// <summary>
		/// The view model gets a copy of the controller's setting plus the event aggregator; no
		/// write-back to the controller happens here.
		/// </summary>
		public void BuildViewModel(IEventAggregator eventAggregator, IList<UnitsEnum> filter)
		{
			WsUnitsVM w = new WsUnitsVM(UnitDataControler.Instance.CopySetting(), filter, eventAggregator);
			this.DataContext = w;
		}


	}
}
