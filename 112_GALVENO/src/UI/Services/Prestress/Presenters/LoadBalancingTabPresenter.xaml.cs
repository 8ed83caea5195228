/*
 * Code-behind for a tab with three content hosts, for XY, XZ and pretensioned content. Whenever
 * its DataContext changes, it makes each host choose its data template again for the new data.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	public partial class LoadBalancingTabPresenter
	{
		public LoadBalancingTabPresenter()
		{
			InitializeComponent();
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// this is due to binding to TemplateSelecor refresh 
			DataTemplateSelector templateSelector = SGContentXY.ContentTemplateSelector;
			// Assigning null and then the same selector counts as two property changes, so WPF
			// re-runs template selection. Assigning the same reference once would change nothing.
			SGContentXY.ContentTemplateSelector = null;
			SGContentXY.ContentTemplateSelector = templateSelector;
			templateSelector = SGContentXZ.ContentTemplateSelector;
			SGContentXZ.ContentTemplateSelector = null;
			SGContentXZ.ContentTemplateSelector = templateSelector;
			templateSelector = SGContentPretensioned.ContentTemplateSelector;
			SGContentPretensioned.ContentTemplateSelector = null;
			SGContentPretensioned.ContentTemplateSelector = templateSelector;
		}
	}
}
