/*
 * Writes results from the first entry of nonLinearResults, at the current Increment, into Excel
 * sheets: per-node support reactions, one summed reaction from the supports plus the load
 * impulses, and per-point values along cut lines. Each method names its sheet, writes headers in
 * row 1, then increments the row counter before each data row, so data starts in row 2. They share
 * the nonLinearResults and Increment members and rely on the helpers CollectNodes, CalculateForce,
 * CalculateLoadForce, Resolve and the three segment computations. nonLinearResults must hold at
 * least one entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.Geometry2D;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		private void FillSupportResults(ExcelSheet sheet, IEnumerable<Support2D> supports)
		{
			//Supports reaction
			sheet.Name = StringTable._619_2D_SIMPLE_RESULTS_SUPPORTS_TITLE;
			sheet.Cells[1, 1].CellText =
				StringTable._620_2D_SIMPLE_RESULTS_SUPPORTS_LIST_HEADER_SUPPORT_NAME;
			sheet.Cells[1, 2].CellText =
				StringTable._621_2D_SIMPLE_RESULTS_SUPPORTS_LIST_HEADER_REACTION_N;
			sheet.Cells[1, 3].CellText =
				StringTable._622_2D_SIMPLE_RESULTS_SUPPORTS_LIST_HEADER_REACTION_Vy;
			sheet.Cells[1, 4].CellText =
				StringTable._623_2D_SIMPLE_RESULTS_SUPPORTS_LIST_HEADER_REACTION_Vz;
			var row = 1;
			foreach (var support in supports)
			{
				if (support is PointSupport2D)
				{
					// A point support only asks CollectNodes for index 0; a null result adds no
					// rows for that support.
					var nod = CollectNodes(nonLinearResults[0], support, 0, Increment);
					if (nod != null)
						foreach (var nd in nod)
						{
							row++;
							sheet.Cells[row, 1].CellNumber = nd.NodeNumber;
							sheet.Cells[row, 2].CellNumber = nd.GetComponent(0);
							sheet.Cells[row, 3].CellNumber = nd.GetComponent(1);
							// Node components 0, 1 and 5 fill columns 2 to 4, under the N, Vy and
							// Vz headers.
							sheet.Cells[row, 4].CellNumber = nd.GetComponent(5);
						}
				}
				else if (support is LineSupport2D)
				{
					int i = 0;
					// A line support asks for indices 0, 1, 2 and so on until CollectNodes returns
					// null, so only that null ends the loop. For example, lists at 0 and 1
					// followed by null at 2 write both lists' nodes.
					while (true)
					{
						var list = CollectNodes(nonLinearResults[0], support, i, Increment);
						if (list == null) break;
						foreach (var nd in list)
						{
							row++;
							sheet.Cells[row, 1].CellNumber = nd.NodeNumber;
							sheet.Cells[row, 2].CellNumber = nd.GetComponent(0);
							sheet.Cells[row, 3].CellNumber = nd.GetComponent(1);
							sheet.Cells[row, 4].CellNumber = nd.GetComponent(5);
						}

						i++;
					}
				}
			}
		}

		private void FillLoadImpulseResults(
			ExcelSheet sheet,
			IEnumerable<Support2D> supports,
			IEnumerable<LoadImpulse2D> loadImpulses)
		{
			//Supports reaction
			sheet.Name = StringTable._642_2D_SIMPLE_RESULTS_REACTIONS_TITLE;
			sheet.Cells[1, 1].CellText =
				StringTable._050_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_SUPPORT_NAME;
			sheet.Cells[1, 2].CellText =
				StringTable._051_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Sx;
			sheet.Cells[1, 3].CellText =
				StringTable._052_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Sy;
			sheet.Cells[1, 4].CellText =
				StringTable._053_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Sxy;
			int row = 1;

			// Both calculations get the same point (0,0), and their results are combined with
			// InternalForce's + operator.
			Point para = new Point(0, 0);
			InternalForce p1 = CalculateForce(nonLinearResults[0], supports, para, Increment);
			InternalForce pi = CalculateLoadForce(nonLinearResults[0], loadImpulses, para, Increment);
			var p = p1 + pi;
			var sx = p.ForceX;
			var sy = p.ForceY;
			var sxy = p.ForceZ;
			row++;
			// Row 2 is the only data row this sheet gets, whatever the number of supports or
			// impulses.
			sheet.Cells[row, 1].CellNumber = sx;
			sheet.Cells[row, 2].CellNumber = sy;
			sheet.Cells[row, 3].CellNumber = sxy;
			// Column 4 holds the magnitude of the three components; for example 3, 4 and 0 give
			// sqrt(9 + 16 + 0) = 5.
			sheet.Cells[row, 4].CellNumber = Math.Sqrt(sxy * sxy + sy * sy + sx * sx);
		}

		private void FillCutLineResults(ExcelSheet sheet, IEnumerable<CutLine2D> cutLines)
		{
			sheet.Name = StringTable._632_2D_SIMPLE_RESULTS_CUT_LINE_TITLE;
			sheet.Cells[1, 1].CellText =
				StringTable._055_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_NAME;
			sheet.Cells[1, 2].CellText =
				StringTable._179_2D_SIMPLE_RESULTS_COORD_LIST_HEADER_COORD_P;
			sheet.Cells[1, 3].CellText =
				StringTable._633_2D_SIMPLE_RESULTS_CUT_LINE_LIST_HEADER_POINT;
			sheet.Cells[1, 4].CellText =
				StringTable._244_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_MT;
			sheet.Cells[1, 5].CellText =
				StringTable._251_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_N;
			sheet.Cells[1, 6].CellText =
				StringTable._253_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Vpz;
			sheet.Cells[1, 7].CellText =
				StringTable._254_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Vsy;
			sheet.Cells[1, 8].CellText =
				StringTable._255_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Vpy;
			sheet.Cells[1, 9].CellText =
				StringTable._254_2D_SIMPLE_RESULTS_REACTIONS_LIST_HEADER_REACTION_Vsz;
			int row = 1;
			foreach (var cutLine in cutLines)
			{
				// Each of the three computations calls Resolve on the same result separately and
				// uses the MaxNodes location type.
				IList<SegmentValues> data = ComputeFirstSegments(cutLine, TypeLocationResult2D.MaxNodes, Resolve(nonLinearResults[0]), nonLinearResults[0], Increment);
				IList<SegmentValues> data2 = ComputeSecondSegments(cutLine, TypeLocationResult2D.MaxNodes, Resolve(nonLinearResults[0]), nonLinearResults[0], Increment);
				IList<SegmentValues> data3 = ComputeThirdSegments(cutLine, TypeLocationResult2D.MaxNodes, Resolve(nonLinearResults[0]), nonLinearResults[0], Increment);
				// A cut line adds no rows when the three computations do not all give the same
				// segment count.
				if (data2.Count == data.Count && data3.Count == data.Count)
				{
					for (var i = 0; i < data.Count; i++)
					{
						var data11 = data[i];
						var data12 = data2[i];
						var data13 = data3[i];

						// A segment whose point counts differ among the three lists is skipped,
						// while the other segments of the same cut line are still written.
						if (data11.Points.Count == data12.Points.Count)
						{
							if (data11.Points.Count == data13.Points.Count)
							{
								for (var k = 0; k < data11.Points.Count; k++)
								{
									SegmentPointValue value = data11.Points[k];
									SegmentPointValue value2 = data12.Points[k];
									SegmentPointValue value3 = data13.Points[k];
									row++;
									// A null or empty name is written as an empty cell.
									sheet.Cells[row, 1].CellText =
										string.IsNullOrEmpty(cutLine.Name) ? "" : cutLine.Name;
									IdaComPoint2D endPoint = data11.SegmentGeometry.ToComPoint();
									// Column 2 describes the segment through the format string,
									// using its origin and the end point taken from
									// SegmentGeometry.
									sheet.Cells[row, 2].CellText = string.Format(
										StringTable._256_2D_SIMPLE_RESULTS_STRING_FORMAT,
										data11.Origin.X,
										data11.Origin.Y,
										endPoint.X,
										data11.SegmentGeometry.ToComPoint().Y
									);
									sheet.Cells[row, 3].CellNumber = value.Value;
									sheet.Cells[row, 4].CellText = string.Format(
										StringTable._257_2D_SIMPLE_RESULTS_POINT_FORMAT,
										value.Point.X,
										value.Point.Y
									);
									// Columns 5 to 9 take the force and moment from the first
									// list, the force and moment from the second, and only the
									// force from the third.
									sheet.Cells[row, 5].CellNumber = value.Force;
									sheet.Cells[row, 6].CellNumber = value.Moment;
									sheet.Cells[row, 7].CellNumber = value2.Force;
									sheet.Cells[row, 8].CellNumber = value2.Moment;
									sheet.Cells[row, 9].CellNumber = value3.Force;
								}
							}
						}
					}
				}
			}
		}
	}
}
