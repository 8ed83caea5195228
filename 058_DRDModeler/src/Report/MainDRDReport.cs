/*
 * Builds the HTML for the main reinforcement design report. CreateHtml picks a report builder from
 * the project's country code and starts the header and footer page on a separate task. Meanwhile
 * it writes the HTML head, an optional watermark wrapper, and the body from the builder. It
 * returns only after the header task ends within five seconds. AppendHtml runs the builder with a
 * cancellation token and passes a cancellation on to the report's own token source.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CI.Common.CalculationControl;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using DRDModeler.DRDPlugIn;
using DRDModeler.Report.HtmlReport;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using Unity;
using DRDModeler.Data;

namespace DRDModeler.Report
{
	/// <summary>
	/// Represents main wbs Drd protocol.
	/// </summary>
	public class MainDRDReport : WsReport<MainReportData>
	{
		private IDRDEditor myEditor;
		private IUnityContainer myContainer;

		public MainDRDReport(IUnityContainer container, IDRDEditor editor)
		{
			myContainer = container;
			myEditor = editor;
		}

		/// <summary>
		/// Creates the report html.
		/// </summary>
		protected override string CreateHtml(string outputDir, MainReportData data)
		{
			// SmallDetail reports give an empty string, and nothing else is built.
			if (data.TypeReport == TypeReport.SmallDetail)
				//SmallDetail not supported yet - return empty string
				return string.Empty;

			var reportModel = new DRDesignReportModel(myEditor, data, outputDir);
			DRDesignReportBuilder drdReportBuilder;
			//Check if code type is supported 
			switch (data.MainData.ProjectData.CountryCode)
			{
				case CodeType.EUROCODE: drdReportBuilder = new DRDesignReportBuilderEc2(reportModel, MyWsCallback, myContainer); break;
				case CodeType.EUROCODE_IS: drdReportBuilder = new DRDesignReportBuilderSIA(reportModel, MyWsCallback, myContainer); break;
				case CodeType.ACI_318: drdReportBuilder = new DRDesignReportBuilderACI(reportModel, MyWsCallback, myContainer); break;
				default: throw new NotImplementedException();
			}

			// A task runs on a pool thread with its own culture, so the caller's UI culture is
			// copied in to keep header texts in the same language.
			var clientCulture = Thread.CurrentThread.CurrentUICulture;
			var TaskCreateHeaderFooter = new Task(() =>
			{
				Thread.CurrentThread.CurrentUICulture = clientCulture;
				IHeaderFooterViewModel viewModel = new HeadeFooterViewModel
				{
					Author = data.MainData.ProjectData.Author,
					ProjectName = data.MainData.ProjectData.Name,
					ProjectNumber = data.MainData.ProjectData.Number,
					IdeaLogoFileName = "CustomerLogo.png"
				};
				CreateHeaderFooterPage(outputDir, viewModel);
			});
			TaskCreateHeaderFooter.Start();
			
			
			var htmlBuilder = new StringBuilder();
			htmlBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
			htmlBuilder.Append(ProtocolHelpersCs.WriteHead("Fabrikam Detail", new CultureInfo(data.RequiredCulture)));

			htmlBuilder.AppendLine("<body>");
			// Records whether a watermark div was opened, so the closing tag is written only in
			// that case; the student check comes first.
			var isRevision = false;
			if (data.MainData.IsStudent)
			{
				isRevision = true;
				htmlBuilder.AppendLine("<div class='watermarked' title=\"     " + CI.Common.StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.StudentVersion) + " \" >");
			}
			else if (CI.Common.DE.Instance.Data.TryGetValue(874, out var oValue) && Convert.ToBoolean(oValue))
			{
				// Set only when the entry 874 exists in the shared data and converts to true.
				isRevision = true;
				htmlBuilder.AppendLine("<div class='watermarked' title=\"     " + CI.Common.StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.TrialVersion) + " \" >");
			}
            
			AppendHtml(htmlBuilder, drdReportBuilder);

			if (isRevision)
			{
				htmlBuilder.AppendLine("</div>");
			}

			htmlBuilder.AppendLine("</body>");
            htmlBuilder.Append(ProtocolHelpersCs.WriteEndHtml());
			var result = htmlBuilder.ToString();
			// The body is already built, but the call throws if the header task has not finished
			// within five seconds; a fault inside the task also surfaces from Wait.
			if (!TaskCreateHeaderFooter.Wait(TimeSpan.FromSeconds(5)))
				throw new InvalidOperationException("Creating header footer doc failed");
			return result;

		}

		private void AppendHtml(StringBuilder outHtml, DRDesignReportBuilder dRDesignReportBuilder)
		{
			// Total is 1 because the whole report counts as one step; the status is disposed even
			// when the builder throws, and a cancellation seen afterwards is passed to
			// CancellationTokenSrc rather than thrown.
			var status = new CalulationStatusImpl(CancellationTokenSrc);
			status.Total = 1;
			var cancelToken = status.Cancellation.Token;
			try
			{
				dRDesignReportBuilder.CreateReport(outHtml, cancelToken);
			}
			finally
			{
				status.Dispose();
				GC.Collect();
			}

			//Cancellation is ok.
			if (cancelToken.IsCancellationRequested)
				CancellationTokenSrc.Cancel();
		}
	}
}
