using System.Windows;
using System.Windows.Documents;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using ResultCheckViewModel = GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// Blocks that the flow-document result chapters share: the section that lists the
	/// non-conformities of a result, a row each, with its text from the setup's catalogue.
	/// </summary>
	public static class ResultPresentationHelper
	{
		/// <summary>The non-conformities of the result that the view model presents.</summary>
		public static Section CreateNonconformitiesSection(ResultCheckViewModel result)
		{
			return CreateNonconformitiesSection(result.Setup?.NonConformity, result.Result?.NonConformityInSection);
		}

		/// <summary>The non-conformities given, under the table's header; a section with no rows when there is none.</summary>
		public static Section CreateNonconformitiesSection(INonConformitySetup setup, INonConformityInSection nonConformities)
		{
			var section = new Section();
			if (nonConformities == null || nonConformities.Items.Count == 0)
			{
				return section;
			}

			section.Blocks.Add(FlowDocumentHelpers.CreateSectionHeader(PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity));
			var table = new Table { CellSpacing = 0 };
			table.Columns.Add(new TableColumn());
			table.Columns.Add(new TableColumn { Width = new GridLength(100) });
			var rows = new TableRowGroup();
			foreach (INonConformity item in nonConformities.Items)
			{
				var row = new TableRow();
				row.Cells.Add(new TableCell(new Paragraph(new Run(setup?.GetNonConformityIssue(item.Purpose)?.Description ?? item.Purpose.ToString()))));
				row.Cells.Add(new TableCell(new Paragraph(new Run(item.Severity.ToString()))));
				rows.Rows.Add(row);
			}

			table.RowGroups.Add(rows);
			section.Blocks.Add(table);
			return section;
		}
	}
}
