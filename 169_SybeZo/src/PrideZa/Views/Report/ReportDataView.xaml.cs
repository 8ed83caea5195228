/*
 * Runs, on the UI thread, whichever parameterless method each ReportEvent payload names on the
 * html control.
 */
using Prism.Events;
using System.Windows.Controls;
using GALVENO.UI.Common.Events;

namespace PrideZa.Views.Report
{
	/// <summary>
	/// Interaction logic for ReportDataView.xaml
	/// </summary>
	public partial class ReportDataView : UserControl
	{
		public ReportDataView(IEventAggregator eventAggregator)
		{
			InitializeComponent();
			eventAggregator
				.GetEvent<ReportEvent>()
				.Subscribe(ReportEventHandler, ThreadOption.UIThread);
		}

		private void ReportEventHandler(ReportPayload payload)
		{
			// Looks the method up by name through reflection and passes no arguments, so the
			// payload name must match a public method taking none.
			html.GetType().GetMethod(payload.MethodName).Invoke(html, null);
		}
	}
}
