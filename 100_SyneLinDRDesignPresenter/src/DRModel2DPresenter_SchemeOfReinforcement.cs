/*
 * Builds the label text shown for reinforcement in the 2D scheme, with one method for a single set
 * of bars and one for a bar group. Both format spacing and other values through the shared
 * pvConverter and take localized format strings from Res. The shared codeType picks the format
 * when no grade is shown. Each method then appends the bars' row text unless rows are hidden.
 */
using System;
using System.Linq;
using System.Text;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter.ObjectsVM;
using SyneLin.DRDesignCalculator;
using CI.Geometry2D;
using CI.Presentation2D;
using CI.SceneDrw2D;
using SyneLin.WsLibCssService;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRModel2DPresenter
	{
        /// <summary>
        /// Represets a Scheme of Reinforcement
        /// </summary>
		public sealed partial class DRModel2DPresenter_SchemeOfReinforcement
		{
			/// <summary>
			/// Uses the first bar's name and diameter for the whole set. Spacing is formatted only
			/// when there are two or more bars, so span stays null for a single bar.
			/// </summary>
			string BuildSingleReinforcementText(bool hideRows, ReinforcementSingleVM item, bool withGrade)
			{
				CI.Common.UnitConverters.PLConverter pvConv = pvConverter;
				// The first element's members are read directly, so item.bars is expected to hold
				// at least one bar.
				string barName = item.bars.FirstOrDefault().Name;
				double diameter = item.bars.FirstOrDefault().Diameter;
				object span = null;
				string text = string.Empty;
				if ((item.bars.Count > 1))
				{
					double distances = item.distances;
					// A stored spacing below 1e-9 counts as unset. It is then derived from the
					// geometry: the second bar's start point is measured against the first bar's
					// start point and the end of its first segment, using DistanceToLine.
					if ((Math.Abs(distances) < 1E-09))
					{
						// Without a segment there is no end point to measure against, so the
						// spacing stays at its stored near-zero value.
						if (((item.bars[0].line2D.Segments.Count) 
									> 0))
						{
							CI.Geometry2D.IdaComPoint2D startPoint = item.bars[0].line2D.StartPoint;
							CI.Geometry2D.IdaComPoint2D endPoint = item.bars[0].line2D.Segments.FirstOrDefault().EndPoint;
							CI.Geometry2D.IdaComPoint2D nextStartPoint = item.bars[1].line2D.StartPoint;
							distances = DistanceToLine(startPoint.ToPoint(), endPoint.ToPoint(), nextStartPoint.ToPoint());
						}
						
					}
					
					span = pvConv.pvToStringPV(((object)(distances)), ((typeof(double))), 202, null);
				}
				
				// When the grade is shown, the format depends only on the bar count, not on the
				// design code.
				if (withGrade)
				{
					if ((item.bars.Count > 1))
					{
						object tension = pvConv.pvToStringPV(0d, ((typeof(double))), 217, System.Threading.Thread.CurrentThread.CurrentCulture);
                                                text += (Res.GetFormattableString(4897, item.bars.Count, diameter, pvConv.pvToStringPV(barName, ((typeof(double))), 202, null), pvConv.pvToStringPV(span, ((typeof(double))), 202, null), tension));
					}
					else
					{
						object tension = pvConv.pvToStringPV(0d, ((typeof(double))), 217, System.Threading.Thread.CurrentThread.CurrentCulture);
                                                text += (Res.GetFormattableString(4934, item.bars.Count, diameter, barName, tension));
					}
					
				}
				else
				{
					// Code types other than EC and ACI318_05 match no case, so the text stays
					// empty before the suffixes below are added.
					switch (codeType)
					{
						case SyneLin.WsLibCssService.CodeType.EC: if ((item.bars.Count > 1))
							{
                                                                text += (Res.GetFormattableString(4963, item.bars.Count, diameter, barName, span));
							}
							else
							{
                                                                text += (Res.GetString(4994, item.bars.Count, diameter, barName));
							}
							
							break;
						case SyneLin.WsLibCssService.CodeType.ACI318_05: if ((item.bars.Count > 1))
							{
                                                                text += (Res.GetFormattableString(5017, item.bars.Count, diameter, barName, span));
								// For ACI318_05 a value formatted with option 217 is appended
								// directly after the localized text. If the converter returns
								// null, nothing is added.
								string text_1 = text;
                                                                object tension = pvConv.pvToStringPV(0d, ((typeof(double))), 217, null);
								text = (text_1 + (tension == null ? null : tension.ToString()));
							}
							else
							{
                                                                text += (Res.GetString(5046, item.bars.Count, diameter, barName));
							}
							
							break;
					}
					
				}
				
				// The two type checks are independent, so each matching type adds its own suffix.
				if ((item.type == ReinforcementTypeVM.OpeningReinforcement))
				{
					text += Res.GetString(5067);
				}
				
				if ((item.type == ReinforcementTypeVM.ReinforcementAroundDeviceDouble))
				{
					text += Res.GetString(5078);
				}
				
				// Row text comes from the first bar, so all bars are assumed to share its rows.
				if (!hideRows)
				{
					text += Res.GetFormattableString(5089, item.bars.FirstOrDefault().Rows.GetRowText());
				}
				
				return text;
			}
            
			/// <summary>
			/// Builds the label for a bar group. It reports the number of layers and the bars per
			/// layer, uses the shown bar's name in the diameter slot, and formats the group's
			/// stored spacing without any geometric fallback.
			/// </summary>
			string BuildGroupReinforcementText(bool hideRows, ReinforcementGroup2DVM item, bool withGrade)
			{
				CI.Common.UnitConverters.PLConverter pvConv = pvConverter;
				string diameter = item.shownBar.Name;
				object span = pvConv.pvToStringPV(item.distances, ((typeof(double))), 202, null);
				string text = string.Empty;
				if (withGrade)
				{
					switch (codeType)
					{
						case SyneLin.WsLibCssService.CodeType.EC: 
                                                    text += (Res.GetFormattableString(4963, item.numberOfLayers, item.numberInLayer, diameter, span));
							break;
						case SyneLin.WsLibCssService.CodeType.ACI318_05: 
                                                    text += (Res.GetFormattableString(5017, item.numberOfLayers, item.numberInLayer, diameter, span));
							string text_1 = text;
                            object tension = pvConv.pvToStringPV(0d, ((typeof(double))), 217, null);
							text = (text_1 + (tension == null ? null : tension.ToString()));
							break;
					}
					
                                        // This assigns rather than appends, so in the grade branch
                                        // this line alone sets the text that is returned.
                                        text = (Res.GetFormattableString(4897, item.numberOfLayers, item.numberInLayer, pvConv.pvToStringPV(diameter, ((typeof(double))), 202, null), pvConv.pvToStringPV(span, ((typeof(double))), 202, null), pvConv.pvToStringPV(0d, ((typeof(double))), 217, null)));
				}
				else
				{
					switch (codeType)
					{
						case SyneLin.WsLibCssService.CodeType.EC: 
                                                    text += (Res.GetFormattableString(4963, item.numberOfLayers, item.numberInLayer, diameter, span));
							break;
						case SyneLin.WsLibCssService.CodeType.ACI318_05: 
                                                    text += (Res.GetFormattableString(5017, item.numberOfLayers, item.numberInLayer, diameter, span));
							string text_1 = text;
                                                        object tension = pvConv.pvToStringPV(0d, ((typeof(double))), 217, null);
							text = (text_1 + (tension == null ? null : tension.ToString()));
							break;
					}
					
				}
				
				// Rows are read from the shown bar only.
				if (!hideRows)
				{
					text += Res.GetFormattableString(5089, item.shownBar.Rows.GetRowText());
				}
				
				return text;
			}
		}
		
	}
	
}
