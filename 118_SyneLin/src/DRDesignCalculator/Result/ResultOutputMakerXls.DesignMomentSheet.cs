/*
 * Writes one worksheet of per-node results for a single analysis increment, one row for each
 * matched element node of each member part. Header texts come from resource strings, and the data
 * come from the first entry of nonLinearResults. For each part, its longitudinal, transverse,
 * force and moment result sets are joined first by FEM element id and then by node id. A row is
 * written only when all five sources have a match at both levels, so an element or node missing
 * from any source adds no row at all.
 */
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Fills worksheetTemp in place with a header row and then data rows for member_parts in
		/// the order the parts are given. The last three parameters are not read by this method.
		/// </summary>
		private void FillResultSheet(ExcelSheet worksheetTemp, IEnumerable<MemberPart2D> member_parts, bool addDesignMomentToDesignMom, double barAreaUserInputX, double barAreaUserInputY)
		{
			// Row 1 holds 19 header cells, one per data column written below, so a column added to
			// the data rows needs a matching header here.
			worksheetTemp.Title = ResourceStrings.GetText(3961);
			worksheetTemp.Cells[1, 1].Value = ResourceStrings.GetText(2257);
			worksheetTemp.Cells[1, 2].Value = ResourceStrings.GetText(2189);
			worksheetTemp.Cells[1, 3].Value = ResourceStrings.GetText(2248);
			worksheetTemp.Cells[1, 4].Value = ResourceStrings.GetText(4012);
			worksheetTemp.Cells[1, 5].Value = ResourceStrings.GetText(4019);
			worksheetTemp.Cells[1, 6].Value = ResourceStrings.GetText(4026);
			worksheetTemp.Cells[1, 7].Value = ResourceStrings.GetText(4035);
			worksheetTemp.Cells[1, 8].Value = ResourceStrings.GetText(4042);
			worksheetTemp.Cells[1, 9].Value = ResourceStrings.GetText(4049);
			worksheetTemp.Cells[1, 10].Value = ResourceStrings.GetText(4058);
			worksheetTemp.Cells[1, 11].Value = ResourceStrings.GetText(4061);
			worksheetTemp.Cells[1, 12].Value = ResourceStrings.GetText(4068);
			worksheetTemp.Cells[1, 13].Value = ResourceStrings.GetText(4075);
			worksheetTemp.Cells[1, 14].Value = ResourceStrings.GetText(4082);
			worksheetTemp.Cells[1, 15].Value = ResourceStrings.GetText(4089);
			worksheetTemp.Cells[1, 16].Value = ResourceStrings.GetText(4098);
			worksheetTemp.Cells[1, 17].Value = ResourceStrings.GetText(4105);
			worksheetTemp.Cells[1, 18].Value = ResourceStrings.GetText(4112);
			worksheetTemp.Cells[1, 19].Value = ResourceStrings.GetText(4135);

			// The counter starts on the header row and is raised before each write, so data begin
			// at row 2. It is shared by all parts, so each part's rows follow the previous part's
			// rows with no gap.
			int row = 1;
			foreach (var part in member_parts)
			{
				IList<IFemElement2D> compoReinfForPart;
				// A part with no element list in the model is skipped entirely and adds no rows.
				if (nonLinearResults[0].Model.MemberPartElements.TryGetValue(part.Id, out compoReinfForPart))
				{
					// Keyed by FEM element id with every value set to 1. Add throws if the
					// longitudinal results list the same element id twice.
					IDictionary<int, int> femElementIdReinforcementElement2DIds = new Dictionary<int, int>();

					IEnumerable<ResultElement2D> resultFemElem2DForEdPartReinforcementElements =
						nonLinearResults[0].GetLongitudinalResults(part, Increment);

					// Select is deferred, so each FirstOrDefault on select1 below runs the
					// projection again over the longitudinal results.
					IEnumerable<ResultElement2D> select1 = resultFemElem2DForEdPartReinforcementElements.Select(
						m => m.PrimaryElement);

					foreach (ResultElement2D resultFemElem2DForEdPart in resultFemElem2DForEdPartReinforcementElements)
					{
						femElementIdReinforcementElement2DIds.Add(resultFemElem2DForEdPart.FemElement2D.Id, 1);
					}

					ResultElement2DNode minLongReinforcementElementNodeNEdge;
					ResultElement2DNode minTransReinforcementElementNodeNEdge;
					ResultOutputCommon.GetLimitReinforcementElementNodesNEdge(
						select1, femElementIdReinforcementElement2DIds,
						out minLongReinforcementElementNodeNEdge, out minTransReinforcementElementNodeNEdge);

					IEnumerable<ResultElement2D> resultFemElem2DForEdPartTransfReinforcementElements =
						nonLinearResults[0].GetTransverseResults(part, Increment);

					IEnumerable<ResultElement2D> select2 = resultFemElem2DForEdPartTransfReinforcementElements.Select(
						m => m.SecondaryElement);

					// This call writes to the same out variables, so after it they hold only the
					// values found for the transverse set.
					ResultOutputCommon.GetLimitReinforcementElementNodesNEdge(
						select2, femElementIdReinforcementElement2DIds,
						out minLongReinforcementElementNodeNEdge, out minTransReinforcementElementNodeNEdge);

					IEnumerable<ResultElement2D> resultFemElem2DForEdPartForceCheckNEdge =
						nonLinearResults[0].GetForceResults(part, Increment);

					IEnumerable<ResultElement2D> resultFemElem2DForEdPartMoment =
						nonLinearResults[0].GetMomentResults(part, Increment);

					// If any of the six collections is null, the part contributes no rows.
					if (select2 != null && resultFemElem2DForEdPartReinforcementElements != null &&
					    select1 != null &&
					    resultFemElem2DForEdPartTransfReinforcementElements != null &&
					    resultFemElem2DForEdPartForceCheckNEdge != null &&
					    resultFemElem2DForEdPartMoment != null)
					{
						// Rows follow the order of the longitudinal results, and within each
						// element the order of its nodes.
						foreach (ResultElement2D resultFemElem2DForEdPartReinforcementElement in
						         resultFemElem2DForEdPartReinforcementElements)
						{
							int femElement2DId = resultFemElem2DForEdPartReinforcementElement.FemElement2D.Id;

							// Despite its name, this value is the secondary element taken from the
							// transverse results. Its node feeds the strain-based values in
							// columns 11 and 12.
							ResultElement2D longReinforcedMaterialForReinforcingElementResult =
								select2.FirstOrDefault(
									m => m.FemElement2D.Id == femElement2DId);

							// This value is the primary element taken from the longitudinal
							// results. Its node feeds the force-based values in columns 10, 13 and
							// 14.
							ResultElement2D transReinforcedMaterialForReinforcingElementResult =
								select1.FirstOrDefault(
									m => m.FemElement2D.Id == femElement2DId);

							ResultElement2D strainResultElement2D =
								resultFemElem2DForEdPartTransfReinforcementElements.FirstOrDefault(
									m => m.FemElement2D.Id == femElement2DId);

							ResultElement2D forceResultCheckNEdge =
								resultFemElem2DForEdPartForceCheckNEdge.FirstOrDefault(
									m => m.FemElement2D.Id == femElement2DId);

							ResultElement2D momentResultElement2D =
								resultFemElem2DForEdPartMoment.FirstOrDefault(
									m => m.FemElement2D.Id == femElement2DId);

							// If any source lacks this element id, the element is skipped.
							if (longReinforcedMaterialForReinforcingElementResult != null &&
							    transReinforcedMaterialForReinforcingElementResult != null &&
							    strainResultElement2D != null &&
							    forceResultCheckNEdge != null && momentResultElement2D != null)
							{
								foreach (ResultElement2DNode node1 in resultFemElem2DForEdPartReinforcementElement
									         .ResultElement2DNodes)
								{
									ResultElement2DNode longResultElement2DNode =
										longReinforcedMaterialForReinforcingElementResult
											.ResultElement2DNodes.FirstOrDefault(n => n.NodeId == node1.NodeId);

									ResultElement2DNode transResultElement2DNode =
										transReinforcedMaterialForReinforcingElementResult
											.ResultElement2DNodes.FirstOrDefault(n => n.NodeId == node1.NodeId);

									ResultElement2DNode strainResultElement2DNode =
										strainResultElement2D.ResultElement2DNodes.FirstOrDefault(
											n => n.NodeId == node1.NodeId);

									ResultElement2DNode forceResultElement2DNodeCheckNEdge =
										forceResultCheckNEdge.ResultElement2DNodes.FirstOrDefault(
											n => n.NodeId == node1.NodeId);

									ResultElement2DNode momentResultElement2DNode =
										momentResultElement2D.ResultElement2DNodes.FirstOrDefault(
											n => n.NodeId == node1.NodeId);

									// Only nodes whose id is found in all five sources produce a
									// row. Example: an element with four nodes, one of them absent
									// from the moment results, writes three rows.
									if (node1 != null && longResultElement2DNode != null &&
									    transResultElement2DNode != null &&
									    strainResultElement2DNode != null &&
									    forceResultElement2DNodeCheckNEdge != null &&
									    momentResultElement2DNode != null)
									{
										row++;
										worksheetTemp.Cells[row, 1].Value = femElement2DId.ToString();
										worksheetTemp.Cells[row, 2].NumericValue = node1.NodeId;
										// A null or empty panel location is written as an empty
										// string.
										worksheetTemp.Cells[row, 3].Value =
											string.IsNullOrEmpty(part.PanelLocalization)
												? ""
												: part.PanelLocalization;

										// Columns 4 to 6 take indices 5 to 7 of the transverse
										// node, so that array must have at least eight entries.
										// Columns 7 to 9 take indices 0 to 2 of the longitudinal
										// node.
										worksheetTemp.Cells[row, 4].NumericValue =
											strainResultElement2DNode.RequiredStrain[5];
										worksheetTemp.Cells[row, 5].NumericValue =
											strainResultElement2DNode.RequiredStrain[6];
										worksheetTemp.Cells[row, 6].NumericValue =
											strainResultElement2DNode.RequiredStrain[7];

										worksheetTemp.Cells[row, 7].NumericValue = node1.RequiredStrain[0];
										worksheetTemp.Cells[row, 8].NumericValue = node1.RequiredStrain[1];
										worksheetTemp.Cells[row, 9].NumericValue = node1.RequiredStrain[2];

										// Principal values are built from strains (indices 5 to 7)
										// for one source and from forces (indices 0 to 2) for the
										// other. Only the force-based result supplies the angle.
										MainValues longMainValues = MainValues.FromStrains(
											longResultElement2DNode.RequiredStrain[5],
											longResultElement2DNode.RequiredStrain[6],
											longResultElement2DNode.RequiredStrain[7]);
										MainValues transMainValues = MainValues.FromForces(
											transResultElement2DNode.RequiredStrain[0],
											transResultElement2DNode.RequiredStrain[1],
											transResultElement2DNode.RequiredStrain[2]);

										worksheetTemp.Cells[row, 10].NumericValue = transMainValues.Angle;
										worksheetTemp.Cells[row, 11].NumericValue = longMainValues.Value1;
										worksheetTemp.Cells[row, 12].NumericValue = longMainValues.Value2;
										worksheetTemp.Cells[row, 13].NumericValue = transMainValues.Value1;
										worksheetTemp.Cells[row, 14].NumericValue = transMainValues.Value2;

										// Columns 15, 18 and 19 take force indices 0, 1 and 2.
										// Columns 16 and 17 take moment indices in reverse order,
										// 1 then 0.
										worksheetTemp.Cells[row, 15].NumericValue =
											forceResultElement2DNodeCheckNEdge.RequiredStrain[0];
										worksheetTemp.Cells[row, 16].NumericValue =
											momentResultElement2DNode.RequiredStrain[1];
										worksheetTemp.Cells[row, 17].NumericValue =
											momentResultElement2DNode.RequiredStrain[0];
										worksheetTemp.Cells[row, 18].NumericValue =
											forceResultElement2DNodeCheckNEdge.RequiredStrain[1];
										worksheetTemp.Cells[row, 19].NumericValue =
											forceResultElement2DNodeCheckNEdge.RequiredStrain[2];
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
