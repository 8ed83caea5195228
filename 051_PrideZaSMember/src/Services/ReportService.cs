/*
 * Produces the HTML report for presentation data. Render works on the calling thread, while
 * RenderAsync runs the same work on a thread-pool task, and the explicit interface members forward
 * to these. CreateReport derives display flags from two features and a project setting, then fills
 * a builder setting. It ties progress cancellation to a token, lets ReportDocument fill the
 * builder and saves it. On any exception it saves an empty report and returns a failure. Progress
 * is finished either way.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.Common;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportBuilder.HTML;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember.Services
{
	public class ReportService : IReportService
	{
		public ReportResult Render(IPresentationData data, string outputDirectory, ICalculationProgress progress)
		{
			return this.CreateReport(data, outputDirectory, progress);
		}

		public async Task<ReportResult> RenderAsync(IPresentationData data, string outputDirectory, ICalculationProgress progress)
		{
			return await Task.Run<ReportResult>(() => this.CreateReport(data, outputDirectory, progress));
		}

		ReportResult IReportService.CreateReport(IPresentationData data, string outputDirectory, ICalculationProgress progress) => this.CreateReport(data, outputDirectory, progress);

		Task<ReportResult> IReportService.CreateReportAsync(IPresentationData data, string outputDirectory, ICalculationProgress progress) => this.RenderAsync(data, outputDirectory, progress);

		private ReportResult CreateReport(IPresentationData data, string outputDirectory, ICalculationProgress progress)
		{
			IFeature feature = null;
			IFeature feature2 = null;
			CancellationTokenSource cts = new CancellationTokenSource();
			HtmlReportBuilderSetting htmlReportBuilderSetting;
			try
			{
				FeatureProvider.Current.Features.TryGetFeature(874, out feature);
				// A feature that is missing from the provider counts as inactive.
				bool flag = feature != null && feature.IsActive;
				FeatureProvider.Current.Features.TryGetFeature(1030, out feature2);
				// Model info shows when the second feature is active or the project asks for it.
				bool flag2 = (feature2 != null && feature2.IsActive) || data.Project.Settings.ReportSettings.IncludeModelInfo;
				// Model info forces check details on. For example, with the first feature off and
				// IncludeModelInfo true, both flags end up true.
				flag |= flag2;
				if (progress != null)
				{
					progress.SetProgress(0.0, ReportResources.CreatingReport);
				}
				htmlReportBuilderSetting = new HtmlReportBuilderSetting();
				htmlReportBuilderSetting.Culture = Thread.CurrentThread.CurrentUICulture;
				htmlReportBuilderSetting.ReportName = Strings.Get(33974);
				htmlReportBuilderSetting.OutputDirectory = outputDirectory;
				htmlReportBuilderSetting.TemplateName = Strings.Get(49038);
				htmlReportBuilderSetting.ShowCheckDetails = flag;
				htmlReportBuilderSetting.ShowModelInfo = flag2;
				htmlReportBuilderSetting.ProjectName = data.Project.ProjectInfo.GetName().ToString();
				if (progress != null)
				{
					// The handler is attached before sections run, so cancelling progress stops
					// them through the token.
					progress.Cancelled += (sender, e) => cts.Cancel();
				}
				IReportBuilder reportBuilder = new HtmlReportBuilder(htmlReportBuilderSetting);
				new ReportDocument().Create(data, outputDirectory, reportBuilder, cts.Token);
				// Saving happens only after every section has written, and the saved file path
				// becomes the success result.
				return ReportResult.Success(reportBuilder.Save().FilePath);
			}
			catch (Exception ex)
			{
				// The catch builds a fresh, minimal setting because the first one is unassigned if
				// the failure came before it was created.
				htmlReportBuilderSetting = new HtmlReportBuilderSetting();
				htmlReportBuilderSetting.Culture = Thread.CurrentThread.CurrentUICulture;
				htmlReportBuilderSetting.ReportName = Strings.Get(33974);
				htmlReportBuilderSetting.OutputDirectory = outputDirectory;
				return ReportResult.Failure(new HtmlReportBuilder(htmlReportBuilderSetting).SaveEmpty().FilePath, ex);
			}
			finally
			{
				// This runs after either return value is computed, so the token source is disposed
				// and progress finished on success and failure alike.
				cts.Dispose();
				if (progress != null)
				{
					progress.Finish();
				}
			}
		}
	}
}
