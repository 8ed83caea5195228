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
		/// Writes the serviceability results to an eleven-sheet workbook and saves it to path.
		/// Returns false without writing anything when the first nonlinear result is missing or
		/// invalid.
		/// </summary>
		public bool CreateOutputSLS(string path, IEnumerable<MemberPart2D> parts, IEnumerable<IReinforcement2D> reinforcements, IEnumerable<Support2D> supports, IEnumerable<LoadImpulse2D> impulses, IEnumerable<CutLine2D> cutLines, CrackCheckValue1D crackCheckValue, StressLimitationCheckValue2D stressConcreteCheckValue, StressLimitationCheckValue1D stressReinforcementCheckValue, DRAnalysisSetup analysisSetup, ICalculationSetup concreteSetup)
		{
			// Both caches are cleared first so that names and bonds left over from an earlier
			// export do not carry into this one.
			bondNames.Clear();
			bondsById.Clear();
			if (nonLinearResults.Count == 0 || nonLinearResults[0] == null || !nonLinearResults[0].IsValid)
			{
				return false;
			}
			// The sheet indices below are fixed positions, so the count of 11 has to match the
			// highest index used, which is 10.
			OutputSheetSet sheetSet = new OutputSheetSet(11);
			// The node set is built before any sheet is filled, but the value it returns is not
			// used further in this method.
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
		/// Collects the node ids used by the member parts, the reinforcement and the supports. When
		/// a sheet is given, it also lists those nodes with their X and Y coordinates. Parts and
		/// reinforcement must not be null, while supports may be null. Items that have no mapping
		/// are skipped, and because a set is used, shared nodes are counted only once.
		/// </summary>
		private HashSet<int> CollectConstrainedNodeIds(ExcelSheet sheet, IEnumerable<MemberPart2D> parts, IEnumerable<IReinforcement2D> reinforcements, IEnumerable<Support2D> supports)
		{
			HashSet<int> hashSet = new HashSet<int>();
			IEnumerator<MemberPart2D> enumerator = parts.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					MemberPart2D current = enumerator.Current;
					if (!nonLinearResults[0].ModelMapping.MemberPartElements.TryGetValue(current.Id, out IList<IFemElement2D> value))
					{
						continue;
					}
					foreach (IFemElement2D item in value)
					{
						hashSet.Add(item.Node1);
						hashSet.Add(item.Node2);
						hashSet.Add(item.Node3);
						// A triangle has three nodes, and a quadrilateral element adds a fourth.
						if (item.HasNode4)
						{
							hashSet.Add(item.Node4);
						}
					}
				}
			}
			finally
			{
				enumerator?.Dispose();
			}
			IEnumerator<IReinforcement2D> enumerator2 = reinforcements.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					IReinforcement2D current2 = enumerator2.Current;
					if (!nonLinearResults[0].ModelMapping.ReinforcementElements.TryGetValue(current2.Id, out IList<IFemElement1D> value2))
					{
						continue;
					}
					foreach (IFemElement1D item2 in value2)
					{
						hashSet.Add(item2.BeginNode);
						hashSet.Add(item2.EndNode);
					}
				}
			}
			finally
			{
				enumerator2?.Dispose();
			}
			if (supports != null)
			{
				IEnumerator<Support2D> enumerator3 = supports.GetEnumerator();
				try
				{
					while (enumerator3.MoveNext())
					{
						Support2D current3 = enumerator3.Current;
						if (current3 is PointSupport2D)
						{
							PointSupport2D pointSupport2D = current3 as PointSupport2D;
							// Only the first entry of the constraint map is read. When the map is
							// empty, point supports add no nodes.
							if (nonLinearResults[0].ModelMapping.PointSupportConstraints.Count <= 0)
							{
								continue;
							}
							KeyValuePair<int, IDictionary<int, ISinglePointConstraint>> keyValuePair = System.Linq.Enumerable.First(nonLinearResults[0].ModelMapping.PointSupportConstraints);
							if (keyValuePair.Value.TryGetValue(pointSupport2D.Id, out ISinglePointConstraint value3))
							{
								hashSet.Add(value3.NodeId);
							}
						}
						else
						{
							if (!(current3 is LineSupport2D))
							{
								continue;
							}
							LineSupport2D lineSupport2D = current3 as LineSupport2D;
							if (nonLinearResults[0].ModelMapping.LineSupportConstraints.Count <= 0)
							{
								continue;
							}
							KeyValuePair<int, IDictionary<int, IList<ISinglePointConstraint>>> keyValuePair2 = System.Linq.Enumerable.First(nonLinearResults[0].ModelMapping.LineSupportConstraints);
							if (keyValuePair2.Value.TryGetValue(lineSupport2D.Id, out IList<ISinglePointConstraint> value4))
							{
								using (IEnumerator<ISinglePointConstraint> enumerator4 = value4.GetEnumerator())
								{
									while (enumerator4.MoveNext())
									{
										ISinglePointConstraint current4 = enumerator4.Current;
										hashSet.Add(current4.NodeId);
									}
								}
							}
						}
					}
				}
				finally
				{
					enumerator3?.Dispose();
				}
			}
			if (sheet != null)
			{
				sheet.Name = ResourceStrings.GetText(2168);
				sheet.Cells[1, 1].Text = ResourceStrings.GetText(2189);
				sheet.Cells[1, 2].Text = ResourceStrings.GetText(2198);
				sheet.Cells[1, 3].Text = ResourceStrings.GetText(2201);
				// Row 1 holds the headers, so data rows start at row 2. Rows follow the order of
				// the mapping's points rather than the order of the ids.
				int num = 1;
				using (IEnumerator<IPoint3D> enumerator5 = nonLinearResults[0].ModelMapping.Points.GetEnumerator())
				{
					while (enumerator5.MoveNext())
					{
						IPoint3D current5 = enumerator5.Current;
						// Points without a model id cannot be matched against the set, so they are
						// left out.
						if (!(current5 is IModelItem))
						{
							continue;
						}
						if (hashSet.Contains((current5 as IModelItem).Id))
						{
							num++;
							sheet.Cells[num, 1].Value = (current5 as IModelItem).Id;
							sheet.Cells[num, 2].NumberFormat = ResourceStrings.GetText(2204);
							sheet.Cells[num, 2].Value = current5.X;
							sheet.Cells[num, 3].NumberFormat = ResourceStrings.GetText(2204);
							sheet.Cells[num, 3].Value = current5.Y;
						}
					}
				}
			}
			return hashSet;
		}
	}
}
