/*
 * Writes the serviceability results of the first nonlinear analysis result into an eleven-sheet
 * workbook saved at a given path. CreateOutputSLS clears the bond caches and refuses to run unless
 * nonLinearResults holds a valid first result. It then fills sheets 0 to 10 in a fixed order and
 * saves. Sheet 0 comes from CollectConstrainedNodeIds, which uses that result's ModelMapping to
 * gather the node ids touched by part elements, reinforcement bars and supports, and lists their
 * coordinates.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Setup;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System.Collections;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Returns false without writing anything when nonLinearResults is empty or its first entry
		/// is null or invalid; otherwise it returns true after saving. Each sheet index is fixed,
		/// so reordering the calls changes which tab holds which table.
		/// </summary>
		public bool CreateOutputSLS(string path, IEnumerable<MemberPart2D> parts, IEnumerable<IReinforcement2D> reinforcements, IEnumerable<Support2D> supports, IEnumerable<LoadImpulse2D> impulses, IEnumerable<CutLine2D> cutLines, CrackCheckValue1D crackCheckValue, StressLimitationCheckValue2D stressConcreteCheckValue, StressLimitationCheckValue1D stressReinforcementCheckValue, DRAnalysisSetup analysisSetup, ICalculationSetup concreteSetup)
		{
			// Bond lookups are cleared first so nothing collected by an earlier call is reused in
			// this workbook.
			bondNames.Clear();
			bondsById.Clear();
			if (nonLinearResults.Count == 0 || nonLinearResults[0] == null || !nonLinearResults[0].IsValid)
			{
				return false;
			}
			// Eleven sheets, one for each call below; index 10 receives the header fields.
			OutputSheetSet sheetSet = new OutputSheetSet(11);
			HashSet<int> crossSectionPointsTemp = CollectConstrainedNodeIds(sheetSet.Sheets[0], parts, reinforcements, supports);
			WriteMemberPartsSheet(sheetSet.Sheets[1], parts);
			WriteReinforcementSheet(sheetSet.Sheets[2], reinforcements);
			WriteSupportTable(sheetSet.Sheets[3], supports);
			FillCalculationSheet(sheetSet.Sheets[4], parts, reinforcements);
			WriteResultSheet(null, nonLinearResults[0], sheetSet.Sheets[5], parts, stressConcreteCheckValue);
			WriteReinforcementResults(null, nonLinearResults[0], sheetSet.Sheets[6], reinforcements, stressReinforcementCheckValue);
			WriteResultSheet(null, nonLinearResults[0], sheetSet.Sheets[7], reinforcements, crackCheckValue);
			WriteNonLinearResults(nonLinearResults[0], sheetSet.Sheets[8], cutLines);
			WriteSetupSheet(sheetSet.Sheets[9], analysisSetup, concreteSetup);
			WriteHeaderFields(sheetSet.Sheets[10]);
			sheetSet.Save(path);
			return true;
		}

		/// <summary>
		/// Gathers into a set the FE node ids used by the given parts, reinforcements and supports.
		/// Duplicates collapse, so two triangles sharing an edge give four ids, not six. Parts or
		/// reinforcements with no mapped elements are skipped. When sheet is not null, it also
		/// writes each collected node's id, X and Y.
		/// </summary>
		private HashSet<int> CollectConstrainedNodeIds(ExcelSheet sheet, IEnumerable<MemberPart2D> parts, IEnumerable<IReinforcement2D> reinforcements, IEnumerable<Support2D> supports)
		{
			HashSet<int> constrainedNodeIds = new HashSet<int>();
			IEnumerator<MemberPart2D> partEnumerator = parts.GetEnumerator();
			try
			{
				while (partEnumerator.MoveNext())
				{
					MemberPart2D part = partEnumerator.Current;
					if (!nonLinearResults[0].ModelMapping.MemberPartElements.TryGetValue(part.Id, out IList<IFemElement2D> partElements))
					{
						continue;
					}
					foreach (IFemElement2D element in partElements)
					{
						constrainedNodeIds.Add(element.Node1);
						constrainedNodeIds.Add(element.Node2);
						constrainedNodeIds.Add(element.Node3);
						// Quadrilateral elements add a fourth node; triangles stop at three.
						if (element.HasNode4)
						{
							constrainedNodeIds.Add(element.Node4);
						}
					}
				}
			}
			finally
			{
				partEnumerator?.Dispose();
			}
			IEnumerator<IReinforcement2D> reinforcementEnumerator = reinforcements.GetEnumerator();
			try
			{
				while (reinforcementEnumerator.MoveNext())
				{
					IReinforcement2D reinforcement = reinforcementEnumerator.Current;
					if (!nonLinearResults[0].ModelMapping.ReinforcementElements.TryGetValue(reinforcement.Id, out IList<IFemElement1D> reinforcementElements))
					{
						continue;
					}
					foreach (IFemElement1D bar in reinforcementElements)
					{
						constrainedNodeIds.Add(bar.BeginNode);
						constrainedNodeIds.Add(bar.EndNode);
					}
				}
			}
			finally
			{
				reinforcementEnumerator?.Dispose();
			}
			// Supports may be null; parts and reinforcements are enumerated without such a check.
			if (supports != null)
			{
				IEnumerator<Support2D> supportEnumerator = supports.GetEnumerator();
				try
				{
					while (supportEnumerator.MoveNext())
					{
						Support2D support = supportEnumerator.Current;
						if (support is PointSupport2D)
						{
							PointSupport2D pointSupport2D = support as PointSupport2D;
							if (nonLinearResults[0].ModelMapping.PointSupportConstraints.Count <= 0)
							{
								continue;
							}
							// Only the first entry of the point-support constraint map is
							// consulted; its inner dictionary is looked up by support id.
							KeyValuePair<int, IDictionary<int, ISinglePointConstraint>> pointSupportConstraints = System.Linq.Enumerable.First(nonLinearResults[0].ModelMapping.PointSupportConstraints);
							if (pointSupportConstraints.Value.TryGetValue(pointSupport2D.Id, out ISinglePointConstraint pointConstraint))
							{
								constrainedNodeIds.Add(pointConstraint.NodeId);
							}
						}
						else
						{
							// Supports that are neither point nor line supports add no nodes.
							if (!(support is LineSupport2D))
							{
								continue;
							}
							LineSupport2D lineSupport2D = support as LineSupport2D;
							if (nonLinearResults[0].ModelMapping.LineSupportConstraints.Count <= 0)
							{
								continue;
							}
							KeyValuePair<int, IDictionary<int, IList<ISinglePointConstraint>>> lineSupportConstraints = System.Linq.Enumerable.First(nonLinearResults[0].ModelMapping.LineSupportConstraints);
							if (lineSupportConstraints.Value.TryGetValue(lineSupport2D.Id, out IList<ISinglePointConstraint> lineConstraints))
							{
								using (IEnumerator<ISinglePointConstraint> lineConstraintEnumerator = lineConstraints.GetEnumerator())
								{
									while (lineConstraintEnumerator.MoveNext())
									{
										ISinglePointConstraint lineConstraint = lineConstraintEnumerator.Current;
										constrainedNodeIds.Add(lineConstraint.NodeId);
									}
								}
							}
						}
					}
				}
				finally
				{
					supportEnumerator?.Dispose();
				}
			}
			if (sheet != null)
			{
				sheet.Name = ResourceStrings.GetText(2168);
				sheet.Cells[1, 1].Text = ResourceStrings.GetText(2189);
				sheet.Cells[1, 2].Text = ResourceStrings.GetText(2198);
				sheet.Cells[1, 3].Text = ResourceStrings.GetText(2201);
				// Row 1 holds the headers, so the counter is incremented before each write and
				// data starts at row 2.
				int row = 1;
				// Rows follow the order of ModelMapping.Points, not the order in which nodes were
				// collected. Points that are not model items have no id and are skipped.
				using (IEnumerator<IPoint3D> pointEnumerator = nonLinearResults[0].ModelMapping.Points.GetEnumerator())
				{
					while (pointEnumerator.MoveNext())
					{
						IPoint3D point = pointEnumerator.Current;
						if (!(point is IModelItem))
						{
							continue;
						}
						if (constrainedNodeIds.Contains((point as IModelItem).Id))
						{
							row++;
							sheet.Cells[row, 1].Value = (point as IModelItem).Id;
							sheet.Cells[row, 2].NumberFormat = ResourceStrings.GetText(2204);
							sheet.Cells[row, 2].Value = point.X;
							sheet.Cells[row, 3].NumberFormat = ResourceStrings.GetText(2204);
							sheet.Cells[row, 3].Value = point.Y;
						}
					}
				}
			}
			// The set is returned even when sheet is null, so callers can use it without a table
			// being written.
			return constrainedNodeIds;
		}
	}
}
