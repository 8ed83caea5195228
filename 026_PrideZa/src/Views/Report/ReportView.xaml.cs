/*
 * Shows report output: on each ReportEvent, delivered on the UI thread, it calls a method of the
 * html element chosen by name from the payload's HtmlContent.
 */
using GALVENO.UI.Common.Events;
using PrideZa.Diagnostics;
using Plugin;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.Report
{
	/// <summary>
	/// Interaction logic for ReportView.xaml
	/// </summary>
	public partial class ReportView : UserControl
	{
		private static readonly IIdeaLogger ideaLogger = PrideZaLogger.GetLogger(typeof(MainWindow));

		public ReportView(IEventAggregator eventAggregator)
		{
			this.InitializeComponent();

			var subscriptionToken = eventAggregator.GetEvent<ReportEvent>().Subscribe(payload =>
			{
				// The named method must take no parameters, since Invoke passes null arguments.
				html.GetType().GetMethod(payload.HtmlContent).Invoke(html, null);
			}, ThreadOption.UIThread);
		}

	}
}
