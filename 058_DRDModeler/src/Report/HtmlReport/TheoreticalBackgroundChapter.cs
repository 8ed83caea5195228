namespace DRDModeler.Report.HtmlReport;

using DRDModeler.Data;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using DRDModeler.Properties;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;
using DRDModeler.DRDPlugIn;

/// <summary>
/// <see cref="DRDModeler.Report.HtmlReport.ProtocolChapterDRD"/> for calculation presumptions
/// </summary>
public class TheoreticalBackgroundChapter :
	 ProtocolChapterDRD
{

	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.TheoreticalBackgroundChapter"/> class.
	/// </summary>
	/// <param name="model">Model creating the chapter</param>
	/// <param name="presumptions">Calculation presumptions</param>
	/// <param name="stringPresumptions">Additional calculation presumptions as text</param>
	public TheoreticalBackgroundChapter(DRDesignReportModel model, IList<CalculationPresumptionResData> presumptions, IList<string> stringPresumptions)
		: base(model, presumptions, stringPresumptions)
	{
	}

	/// <summary>
	/// Sets the item source.
	/// </summary>
	protected override void SetItemSource()
	{
		// The whole chapter, title included, is left out unless it is enabled in the report setup.
		if (model.Data.MainData.ReportSetup.TheoreticalBckg)
		{
			this.AddChapterDestription($"{Properties.Resources.CalculationPresumptions}", 1);

			List<NonConformityIssue> issues = new()
			{
				new IssueExcessiveTensileStrain(),
				new IssueTransverseReinforcement(),
				new IssueConstructionStages()
			};

			// This issue is added only when the project code is CODE_ACI318d19.
			if (this.model.Data.MainData.ProjectData.CountryCode == CodeType.CODE_ACI318d19)
			{
				issues.Add(new IssueStrengthReductionFactorIncluded());
			}

			// The order of the list is fixed: the built-in issues first, then the presumption
			// descriptions, then the text presumptions.
			List<string> messages = new();
			messages.AddRange(issues.Select<NonConformityIssue, string>(i => i.Description));
			messages.AddRange(presumptions.Select(i => i.Description));
			messages.AddRange(stringPresumptions);

			this.PresentCalculationPresumptions(messages);
		}
	}

	/// <summary>
	/// Presents the calculation presumptions.
	/// </summary>
	/// <param name="calcPresumptions">Calculation presumptions</param>
	private void PresentCalculationPresumptions(IList<string> calcPresumptions)
	{
		this.AddText("<ul>");
		foreach (string message in calcPresumptions)
		{
			// Each message is written into the HTML unescaped, so markup inside a message is
			// rendered as markup.
			this.AddText($"<li>{message}</li>");
		}
		this.AddText("</ul>");
	}
}
