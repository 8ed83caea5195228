using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Documents;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Writes the selected extremes of member deformations into a flow document: one table row per
	/// extreme (member, combination, position) with every visible deformation component, each in
	/// its own unit.
	/// </summary>
	public static class Member1DDeformationPrint
	{
		public static void PreparePrintObjectForDocumentPD(List<ExtremeItem> listExt, IServiceInputParam serviceInputParam, BlockCollection document, IResultsSettings resultsSettings, IResultClass resultClassSA)
		{
			List<IResultsProperty> props = resultsSettings.ListResultsProp.MyList().FindAll(p => p.Visible);
			props.Sort((a, b) => a.ID.CompareTo(b.ID));
			Table table = new Table();
			TableRowGroup rows = new TableRowGroup();
			table.RowGroups.Add(rows);
			TableRow header = new TableRow();
			foreach (string text in new[] { "Member", "Combination", "x" })
				header.Cells.Add(new TableCell(new Paragraph(new Run(text))));
			foreach (IResultsProperty prop in props)
				header.Cells.Add(new TableCell(new Paragraph(new Run(prop.Name))));
			rows.Rows.Add(header);
			foreach (ExtremeItem item in listExt)
			{
				TableRow row = new TableRow();
				row.Cells.Add(new TableCell(new Paragraph(new Run(item.ModelItem?.Name))));
				row.Cells.Add(new TableCell(new Paragraph(new Run(item.CombiDescription?.CombinationInput?.Name))));
				string x = item.dx != null ? item.dx.GetDx().ToString("0.###", CultureInfo.CurrentCulture) : string.Empty;
				row.Cells.Add(new TableCell(new Paragraph(new Run(x))));
				float[] values = item.obj as float[];
				foreach (IResultsProperty prop in props)
				{
					string text = string.Empty;
					if (values != null && prop.ID < values.Length)
					{
						object val = prop.Unit != null ? prop.Unit.Convert(values[prop.ID], typeof(double), "default", null) : values[prop.ID];
						text = Convert.ToDouble(val).ToString("0.###", CultureInfo.CurrentCulture);
					}
					row.Cells.Add(new TableCell(new Paragraph(new Run(text))));
				}
				rows.Rows.Add(row);
			}
			document.Add(table);
		}
	}
}
