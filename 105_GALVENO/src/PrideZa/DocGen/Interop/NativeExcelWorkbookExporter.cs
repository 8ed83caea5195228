using ClosedXML.Excel;
using PrideZa.Spreadsheets.Abstractions;

namespace PrideZa.DocGen.Interop
{
	/// <summary>
	/// Writes a workbook model as an .xlsx file through ClosedXML: cells and rich text, the named
	/// styles of the styled ranges, wrapping, names, number formats, row heights, sheet
	/// visibility and the active sheet. ClosedXML writes no charts, so a sheet's Chart is not
	/// written.
	/// </summary>
	public class NativeExcelWorkbookExporter : IWorkbookExporter
	{
		public void Save(WorkbookModel model, string filePath)
		{
			using (var workbook = new XLWorkbook())
			{
				foreach (SheetModel sheet in model.Sheets)
				{
					IXLWorksheet worksheet = workbook.Worksheets.Add(sheet.Name);
					foreach (var cell in sheet.Cells)
					{
						WriteCell(worksheet.Cell(cell.Key.Row, cell.Key.Column), cell.Value);
					}

					foreach (StyledRange styled in sheet.StyledRanges)
					{
						if (model.Styles.TryGetValue(styled.StyleName, out CellStyle style))
						{
							ApplyStyle(Range(worksheet, styled.Range).Style, style);
						}
					}

					sheet.WrapTextRanges.ForEach(r => Range(worksheet, r).Style.Alignment.WrapText = true);
					sheet.Ranges.ForEach(r => Range(worksheet, r.Range).AddToNamed(r.Name));

					sheet.NumberFormats.ForEach(f => Range(worksheet, f.Range).Style.NumberFormat.Format = f.Format);
					foreach (var height in sheet.RowHeights)
					{
						worksheet.Row(height.Key).Height = height.Value;
					}

					if (sheet.Visibility == SheetVisibility.Hidden)
					{
						worksheet.Visibility = XLWorksheetVisibility.Hidden;
					}

					if (sheet.IsActive)
					{
						worksheet.SetTabActive();
					}
				}

				workbook.SaveAs(filePath);
			}
		}

		static IXLRange Range(IXLWorksheet worksheet, CellRange range)
		{
			return worksheet.Range(range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn);
		}

		static void WriteCell(IXLCell cell, CellModel model)
		{
			if (model.RichRuns.Count > 0)
			{
				foreach (RichTextRun run in model.RichRuns)
				{
					IXLRichString text = cell.RichText.AddText(run.Text);
					text.Bold = run.Bold;
					if (run.Subscript)
					{
						text.VerticalAlignment = XLFontVerticalTextAlignmentValues.Subscript;
					}
				}
			}
			else if (model.Number.HasValue)
			{
				cell.SetValue(model.Number.Value);
			}
			else
			{
				cell.SetValue(model.Text ?? string.Empty);
			}
		}

		static void ApplyStyle(IXLStyle target, CellStyle style)
		{
			if (style.Bold)
			{
				target.Font.Bold = true;
			}
			if (style.FontSize.HasValue)
			{
				target.Font.FontSize = style.FontSize.Value;
			}

			if (style.FillColor.HasValue)
			{
				ArgbColor color = style.FillColor.Value;
				target.Fill.BackgroundColor = XLColor.FromArgb(color.A, color.R, color.G, color.B);
			}

			if (style.HorizontalAlignment.HasValue)
			{
				target.Alignment.Horizontal = style.HorizontalAlignment.Value == HorizontalAlignment.Center ? XLAlignmentHorizontalValues.Center
					: style.HorizontalAlignment.Value == HorizontalAlignment.Right ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;
			}

			if (style.BorderLeft != BorderLineStyle.None)
			{
				target.Border.LeftBorder = Border(style.BorderLeft);
			}

			if (style.BorderRight != BorderLineStyle.None)
			{
				target.Border.RightBorder = Border(style.BorderRight);
			}

			if (style.BorderTop != BorderLineStyle.None)
			{
				target.Border.TopBorder = Border(style.BorderTop);
			}

			if (style.BorderBottom != BorderLineStyle.None)
			{
				target.Border.BottomBorder = Border(style.BorderBottom);
			}
		}

		static XLBorderStyleValues Border(BorderLineStyle line)
		{
			return line == BorderLineStyle.Thin ? XLBorderStyleValues.Thin : XLBorderStyleValues.Medium;
		}
	}
}
