/*
 * Writes nonlinear design results into an Excel sheet: a header row, then one row per result point
 * along each cut line for each load case. For every load case, the ratio, nEd and nxdEd values are
 * fetched for each cut line at the max nodes. Only segments whose point lists line up are written.
 * Rows of different load cases are interleaved rather than grouped.
 */
namespace SyneLin.DRDesignCalculator.Result
{
	using System.Collections.Generic;
	using System.Linq;
	using CI.Geometry2D;
	using CI.ResultsStorage;
	using SyneLin.DRDesign;
	using Singletons;
	using System.Windows;

	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Writes the nonlinear results into the sheet.
		/// </summary>
		/// <param name="ronl">Results of the calculation.</param>
		/// <param name="sheet">The sheet.</param>
		/// <param name="cutLines">The cut lines.</param>
		private void WriteNonLinearResults(IDRDResultNonLinear ronl, ExcelSheet sheet, IEnumerable<CutLine2D> cutLines)
		{
			sheet.Title = "DR results";

			sheet.Cells[1, 1].CellText = "Component";
			sheet.Cells[1, 2].CellText = "Load case";
			sheet.Cells[1, 3].CellText = "x [m]";
			sheet.Cells[1, 4].CellText = "y [m]";
			sheet.Cells[1, 5].CellText = "Failure mode ratio";
			sheet.Cells[1, 6].CellText = "nEd[N]";
			sheet.Cells[1, 7].CellText = "nxdEd.SP1[N/mm]";
			sheet.Cells[1, 8].CellText = "nydEd.SP1[N/mm]";
			sheet.Cells[1, 9].CellText = "nxyEd.SP1[N/mm]";
			sheet.Cells[1, 10].CellText = "nxdEd.SP2[N/mm]";
			sheet.Cells[1, 11].CellText = "nydEd.SP2[N/mm]";

			int n = 1;
			int lines = ronl.LoadCaseIds.Count;
			// Ratios is indexed by load case, so it must hold at least as many entries as
			// LoadCaseIds; the same holds for SubCaseTypes.
			var list = ronl.Ratios.ToList();
			int lineResiNo = n;
			for (int i = 0; i < lines; i++)
			{
				double ratioValue = list[i];
				var subCase = GetSubCaseLabel(ronl.SubCaseTypes[i]);
				// Load case i starts at row i + 2, and n then steps by the load case count, so its
				// rows interleave with the others: with 3 load cases, case 1 fills rows 3, 6, 9
				// and so on. n carries on across cut lines and segments.
				n = lineResiNo + i + 1;

				foreach (var cutLine2D in cutLines)
				{
					var ratios = cutLine2D.GetRatioValues(TypeLocationResult2D.MaxNodes, ronl.Model, ronl, i);
					var nEd = cutLine2D.GetNEdValues(TypeLocationResult2D.MaxNodes, ronl.Model, ronl, i);
					var nxdEds = cutLine2D.GetNxdEdValues(TypeLocationResult2D.MaxNodes, ronl.Model, ronl, i);

					// A cut line whose ratio and nEd segment counts differ is skipped entirely;
					// points are written only where all three point lists have equal length.
					if (nEd.Count == ratios.Count)
					{
						for (var seg = 0; seg < ratios.Count; seg++)
						{
							var ratio = ratios[seg];
							var nxd = nEd[seg];
							var nxdEd = nxdEds[seg];
							if (ratio.Values.Count == nxd.Values.Count)
							{
								if (ratio.Values.Count == nxdEd.Values.Count)
								{
									for (var line = 0; line < ratio.Values.Count; line++)
									{
										var ratioPointValue = ratio.Values[line];
										var nxdPointValue = nxd.Values[line];
										var nxdEdPointValue = nxdEd.Values[line];
										sheet.Cells[n, 1].CellText = string.IsNullOrEmpty(cutLine2D.Name) ? string.Empty : cutLine2D.Name;
										sheet.Cells[n, 2].CellText = string.Format("{0} {1}", ratio.GetBeginPoint().X, ratio.GetBeginPoint().Y, ratio.Segment.EndPoint.X, ratio.Segment.EndPoint.Y);
										sheet.Cells[n, 3].CellNumber = ratioPointValue.Position;
										sheet.Cells[n, 4].CellText = string.Format("{0} {1}", ratioPointValue.Pt.X, ratioPointValue.Pt.Y);
										sheet.Cells[n, 5].CellText = subCase;
										sheet.Cells[n, 6].CellNumber = ratioValue;
										sheet.Cells[n, 7].CellNumber = ratioPointValue.Value;
										sheet.Cells[n, 8].CellNumber = ratioPointValue.Value2;
										sheet.Cells[n, 9].CellNumber = nxdPointValue.Value;
										sheet.Cells[n, 10].CellNumber = nxdPointValue.Value2;
										sheet.Cells[n, 11].CellNumber = nxdEdPointValue.Value;

										// Jump past the rows reserved for the other load cases.
										n += lines;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
