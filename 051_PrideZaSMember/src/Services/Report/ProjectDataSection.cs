/*
 * Writes a project-data chapter into the report builder, or nothing at all when the state has no
 * designed connection infos. Otherwise Create adds, in this order, a bookmark, a level-1 chapter
 * header whose subtitle carries the application version, a two-column label/value table with
 * country, date and engineer rows, and a page break.
 */
namespace PrideZa.SMember.Services.Report;

using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

/// <summary>
/// Project data.
/// </summary>
public class ProjectDataSection : ReportSection
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ProjectDataSection"/> class.
	/// </summary>
	/// <param name="culture">Culture information.</param>
	public ProjectDataSection(CultureInfo culture)
		: base(culture)
	{
	}

	/// <inheritdoc />
	public override void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token)
	{
		// The early return comes before the bookmark, so an empty connection list leaves the
		// builder untouched.
		if (!state.DesignedConnectionInfos.Any())
		{
			return;
		}

		var projectInfo = state.Project.ProjectInfo;
		var countryName = CoddeNames.GetCountry(state.Project.Country).Name;

		builder.AddBookmark("ProjectData");

		var subtitle = string.Format("Version {0}", ApplicationInfo.Version.ToString());
		var title = Data.ProjektniInformace;

		var chapterHeader = new ChapterHeader();
		chapterHeader.Level = 1;
		chapterHeader.Title = title;
		chapterHeader.Subtitle = subtitle;
		builder.Add(chapterHeader);

		// Trimming drops surrounding whitespace, and an all-whitespace engineer yields an empty
		// value cell.
		var engineer = projectInfo.Engineer.Trim();

		var table = new Table();
		table.Style = "ProjectDataTable";

		// Column 0 gets the label style and column 1 keeps the default; each TableCell's
		// constructor index places it in one of these two columns.
		var labelColumn = new TableColumn();
		labelColumn.Style = ReportStyles.Label;
		table.Columns.Add(labelColumn);
		table.Columns.Add(new TableColumn());

		var countryCells = new List<TableCell>();
		var countryLabel = new TableCell(0);
		countryLabel.Text = Data.Country;
		countryCells.Add(countryLabel);
		var countryValue = new TableCell(1);
		countryValue.Text = countryName;
		countryCells.Add(countryValue);
		table.Rows.Add(new TableRow(countryCells));

		var dateCells = new List<TableCell>();
		var dateLabel = new TableCell(0);
		dateLabel.Text = Data.Date;
		dateCells.Add(dateLabel);
		var dateValue = new TableCell(1);
		// The date is formatted with the current thread culture's short date pattern.
		dateValue.Text = projectInfo.Date.ToShortDateString();
		dateCells.Add(dateValue);
		table.Rows.Add(new TableRow(dateCells));

		var engineerCells = new List<TableCell>();
		var engineerLabel = new TableCell(0);
		engineerLabel.Text = Data.Inzenyr;
		engineerCells.Add(engineerLabel);
		var engineerValue = new TableCell(1);
		engineerValue.Text = engineer;
		engineerCells.Add(engineerValue);
		table.Rows.Add(new TableRow(engineerCells));

		builder.Add(table);
		// The page break makes whatever the builder receives next start on a new page.
		builder.AddPageBreak();
	}
}
