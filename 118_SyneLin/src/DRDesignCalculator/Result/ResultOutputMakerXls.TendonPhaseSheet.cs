/*
 * Writes one nonlinear result into a worksheet, one row per tendon element position per phase. On
 * the first call it builds bond lookups kept on the instance from the first stored nonlinear
 * result: element id to bond element, and bond element to a running name. Each phase then walks
 * the tendons and pairs the main results with the stress and strain results by element id and
 * position. Limit and bond-rule columns are filled only when their data is found.
 */
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// The bond maps are instance fields, so sheets written by later calls reuse the names made
		/// on the first call.
		/// </summary>
		private void FillWorksheet(string materialName, IDRDResultNonLinear result, ExcelSheet sheet, IEnumerable<ITendon2D> tendons)
		{
			int bondCounter = 0;
			// The maps are filled only while empty, so the first call fixes the numbering and
			// later calls skip this block.
			if (this.bondsById.Count == 0)
			{
				foreach (ITendon2D tendon in tendons)
				{
					foreach (DataElement1D element in this.nonLinearResults[0].GetTendonElements(tendon))
					{
						DataBondElement1D bondElement = element as DataBondElement1D;
						string bondName;
						if (!this.bondNames.TryGetValue(bondElement, out bondName))
						{
							// Names count up from 1 in the order elements are met, so the third
							// new bond element becomes "3". An element that already has a name
							// keeps it.
							bondName = string.Format("{0}", ++bondCounter);
							this.bondNames[bondElement] = bondName;
						}
						// An id seen again overwrites the earlier entry, so the last element with
						// that id wins.
						this.bondsById[Convert.ToInt32(element.Id)] = bondElement;
					}
				}
			}
			sheet.Name = (string.IsNullOrEmpty(materialName) ? "BetonArm" : materialName);
			sheet.Cells[1, 1].Value = "Poz";
			sheet.Cells[1, 2].Value = "Diameter";
			sheet.Cells[1, 3].Value = "BondMaterial";
			sheet.Cells[1, 4].Value = "DesignStrain";
			sheet.Cells[1, 5].Value = "Area_Cm2";
			sheet.Cells[1, 6].Value = "Force_kN";
			sheet.Cells[1, 7].Value = "Strain_permille";
			sheet.Cells[1, 8].Value = "Stress_Mpa";
			sheet.Cells[1, 9].Value = "FirstServiceStress";
			sheet.Cells[1, 10].Value = "LastServiceStress";
			sheet.Cells[1, 11].Value = "FirstServiceStrain";
			sheet.Cells[1, 12].Value = "LastServiceStrain";
			sheet.Cells[1, 13].Value = "сpm_Mpa";
			sheet.Cells[1, 14].Value = "GmaxDes_Mpa";
			sheet.Cells[1, 15].Value = "phaseExit";
			int row = 1;
			int phaseCount = result.Phases.Count();
			// PhasesBeginTime is read by phase index, so it must hold at least as many entries as
			// Phases.
			List<float> phaseTimes = result.PhasesBeginTime.ToList<float>();
			for (int i = 0; i < phaseCount; i++)
			{
				double phaseTime = phaseTimes[i];
				string phaseName = this.GetSubCaseLabel(result.Phases[i]);
				// Rows interleave phases. Phase i starts on row i + 2 and each written row
				// advances by phaseCount, so with 3 phases, phase 0 fills rows 2, 5, 8 and phase 1
				// fills rows 3, 6, 9. The same position of each phase lands on adjacent rows when
				// every phase writes the same positions in the same order.
				row = i + 2;
				foreach (ITendon2D tendon in tendons)
				{
					IDictionary<int, MinMaxStrainStress> maxValues;
					IDictionary<int, MinMaxStrainStress> minValues;
					tendon.GetMaxStrains(result, out maxValues);
					tendon.GetMinStrains(result, out minValues);
					IEnumerable<ResultElement1D> results = result.GetResult1D(tendon, i);
					IEnumerable<ResultElement1D> stressResults = result.GetResult1DStress(tendon, i);
					IEnumerable<ResultElement1D> strainResults = result.GetResult1DStrain(tendon, i);
					IEnumerable<ResultElement1D> ruleResults = result.GetStrainMaximalRule(tendon, i);
					IEnumerable<ResultElement1D> detailResults = result.GetStrainMaximalDetail(tendon, i);
					// A tendon missing any of the three core result sets writes no rows for this
					// phase. The rule and detail results are optional.
					if (results != null && stressResults != null && strainResults != null)
					{
						using (IEnumerator<ResultElement1D> resultEnumerator = results.GetEnumerator())
						{
							while (resultEnumerator.MoveNext())
							{
								ResultElement1D resultElement = resultEnumerator.Current;
								int id = Convert.ToInt32(resultElement.Id);
								// Stress and strain elements are matched to the main element by
								// id, and the element is skipped if either one is missing.
								ResultElement1D stressElement = stressResults.FirstOrDefault((ResultElement1D x2) => x2.Id == id);
								ResultElement1D strainElement = strainResults.FirstOrDefault((ResultElement1D x2) => x2.Id == id);
								ResultElement1D ruleElement = (ruleResults == null) ? null : ruleResults.FirstOrDefault((ResultElement1D x2) => x2.Id == id);
								ResultElement1D detailElement = (detailResults == null) ? null : detailResults.FirstOrDefault((ResultElement1D x2) => x2.Id == id);
								if (stressElement != null && strainElement != null)
								{
									using (IEnumerator<ResultElement1DPosition> positionEnumerator = resultElement.Values1D.GetEnumerator())
									{
										while (positionEnumerator.MoveNext())
										{
											ResultElement1DPosition position = positionEnumerator.Current;
											// Positions are matched by exact equality of Position.
											// A row is written only when both stress and strain
											// have that position.
											ResultElement1DPosition stressPosition = stressElement.Values1D.FirstOrDefault((ResultElement1DPosition x2) => x2.Position == position.Position);
											ResultElement1DPosition strainPosition = strainElement.Values1D.FirstOrDefault((ResultElement1DPosition x2) => x2.Position == position.Position);
											ResultElement1DPosition rulePosition = (ruleElement == null) ? null : ruleElement.Values1D.FirstOrDefault((ResultElement1DPosition x2) => x2.Position == position.Position);
											ResultElement1DPosition detailPosition = (detailElement == null) ? null : detailElement.Values1D.FirstOrDefault((ResultElement1DPosition x2) => x2.Position == position.Position);
											if (stressPosition != null && strainPosition != null)
											{
												sheet.Cells[row, 1].Value = id.ToString();
												sheet.Cells[row, 2].Value = (string.IsNullOrEmpty(tendon.Name) ? "" : tendon.Name);
												DataBondElement1D bondElement;
												string bondName;
												// If the id has no bond entry, bondElement stays
												// null, which leaves column 3 blank and skips the
												// bond-rule columns below.
												if (this.bondsById.TryGetValue(id, out bondElement) && this.bondNames.TryGetValue(bondElement, out bondName))
												{
													sheet.Cells[row, 3].Value = (string.IsNullOrEmpty(bondName) ? "" : bondName);
												}
												sheet.Cells[row, 4].Value = phaseName;
												sheet.Cells[row, 5].NumberValue = phaseTime;
												sheet.Cells[row, 6].NumberValue = stressPosition.Values[0];
												sheet.Cells[row, 7].NumberValue = strainPosition.Values[0];
												sheet.Cells[row, 8].NumberValue = position.Values[0];
												MinMaxStrainStress maxValue;
												MinMaxStrainStress minValue;
												// A missing id leaves its limit columns empty.
												if (maxValues.TryGetValue(id, out maxValue))
												{
													sheet.Cells[row, 9].NumberValue = ResultOutputMaker.GetMinMax(stressPosition.Values[0], maxValue.MaxStress, maxValue.MinStress);
												}
												if (minValues.TryGetValue(id, out minValue))
												{
													sheet.Cells[row, 10].NumberValue = ResultOutputMaker.GetMinMax(stressPosition.Values[0], minValue.MaxStress, minValue.MinStress);
													sheet.Cells[row, 11].NumberValue = ResultOutputMaker.GetMinMax(strainPosition.Values[0], minValue.MaxStrain, minValue.MinStrain);
												}
												if (rulePosition != null && detailPosition != null && bondElement != null)
												{
													sheet.Cells[row, 12].NumberValue = rulePosition.Values[0];
													sheet.Cells[row, 13].NumberValue = detailPosition.Values[0];
													// The bounds come from the bond's second point
													// value, made symmetric around zero: Points[1] =
													// -2.5 gives 2.5 and -2.5. The next column does the
													// same with the fourth point, so Points needs at
													// least four entries.
													sheet.Cells[row, 14].NumberValue = ResultOutputMaker.GetMinMax(rulePosition.Values[0], Math.Abs(bondElement.Points[1]), -Math.Abs(bondElement.Points[1]));
													sheet.Cells[row, 15].NumberValue = ResultOutputMaker.GetMinMax(detailPosition.Values[0], Math.Abs(bondElement.Points[3]), -Math.Abs(bondElement.Points[3]));
												}
												// The row advances only after a write, so skipped
												// positions leave no gaps in this phase's rows.
												row += phaseCount;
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
	}
}
