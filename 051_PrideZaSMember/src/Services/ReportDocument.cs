/*
 * Runs each report paragraph through its matching section. It looks up sections by ID from the
 * factory for the builder's settings, walks the presenter's paragraphs in list order, and lets the
 * matching section write into the shared builder.
 */
using System.Collections.Generic;
using System.Threading;
using SyneLin.WsBasicTypes.Report;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember.Services
{
	public class ReportDocument
	{
		public void Create(IPresentationData state, string outputDirectory, IReportBuilder repBuilder, CancellationToken token)
		{
			Dictionary<string, ReportSection> repSections = ReportSectionFactory.GetSections(repBuilder.Setting);
			int paragraphIndex = 0;
			// The count is read once, so the loop covers only the paragraphs present at the start.
			int paragraphCount = state.NetworkPresenter.ReportParagraphs.Count;
			while (paragraphIndex < paragraphCount)
			{
				ReportParagraph reportParagraph = state.NetworkPresenter.ReportParagraphs[paragraphIndex];
				// A paragraph with no matching section is skipped, and a repeated ID runs the same
				// section again.
				if (repSections.ContainsKey(reportParagraph.ID))
				{
					repSections[reportParagraph.ID].Create(state, outputDirectory, repBuilder, token);
				}
				paragraphIndex++;
			}
		}
	}
}
