/*
 * Copies the results of a finished RCS calculation back into the tendon designer's check
 * positions. For each design member in the calculation, it finds the view model whose model starts
 * with that member. For every check position of that view model that has a section, it walks the
 * section's extremes and keeps one governing per-combination result for each checked reinforcement
 * design. It then stores these as a new overall check on the position, raises change
 * notifications, and refreshes the member once all its positions are done.
 */
using GALVENO.Coordinates;
using GALVENO.Coordinates.Interfaces;
using GALVENO.Prestress.Presentation.Tendon;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProject.Enums;
using GALVENO.Prestress.TendonDesignerProject.Tendon;
using GALVENO.Prestress.TendonDesignerProject.Tendon.Data;
using GALVENO.Prestress.TendonDesignerProject.Tendon.Profile;
using GALVENO.UI.Common;
using PrideZa.ReportHandling.ConcreteReport;
using PrideZa.ReportHandling.ReportExtension;
using PrideZa.ReportHandling.StructuralElementExtension;
using System.Collections.Generic;
using System.Linq;
using CheckMember = CI.Common.CheckMember;
using ConcreteProject = GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
using TDCProjectUI = GALVENO.Prestress.TendonDesignerProject;
using GALVENO.MVVM;
using GALVENO.UI.SG.Prestress;
using GALVENO.SG.Prestress;
using System;
using GALVENO.UI.Services.Concrete.ConcreteProject;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.LineSections;
using GALVENO.Services.Concrete.ServicePoint.PositionSections;
using GALVENO.Services.Concrete.ServicePoint.SurfaceSections;
using GALVENO.SGUI.Concrete;
using GALVENO.UI.SG.Reinforcement;
using static GALVENO.Extension;
using CI.DataModel;
using GALVENO.Services.MemberData.Concrete.Rebar;
using GALVENO.Enum.StructuralAnalysis;
using GALVENO.Services.BsGeneratorConcrete;
using GALVENO.Enum.CheckValue;
using GALVENO.SG.Reinforcement;
using CI.Geometry2D;
using Prisma;
using GALVENO.Services.Concrete.ServicePoint.SectionDesigners;
using AdaptiveLengthValues = GALVENO.Services.Concrete.ServicePoint.AdaptiveLengthValues;
using PrideZa.ReportHandling.ReportFilters;
using PrideZa.ReportHandling.ReportFilters.ReportExtension;
using GALVENO.ReportHandling.ReportExtensions;
using PrideZa.ReportHandling.GraphReport;
using GALVENO.Shell.Odyssey.Concrete;
using GALVENO.Shell.Odyssey;
using Fluent;
using RibbonButton = Fluent.Button;
using GALVENO.ApplicationCore.UnityCore;
using Prism.Ioc;
using CI.Common;
using GALVENO.Controller;
using PrideZa.ReportHandling.GraphReport.Items;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		private void SaveResults(RcsCalculationCreate create)
		{
			// Without project results there is nothing to copy, so existing position results stay
			// as they are.
			if (create.RcsProject.ProjectResults == null)
				return;

			foreach (var designMember in create.DesignMembers)
			{
				// Only the first design member of each view model's model is compared, and
				// calculation members with no matching view model are skipped.
				var viewModel = DesignMembers.FirstOrDefault(x => x.Model?.DesignMembers?.FirstOrDefault() == designMember);
				if (viewModel == null)
					continue;

				foreach (var item in viewModel.CheckPositions)
				{
					var positionSection = item.PositionResult.SingleCheckSection;
					if (positionSection == null) continue;

					var concreteData = positionSection.CheckMember.GetAttribute<IConcreteMemberData>();
					// The settings are built once per position from that section's member data,
					// staging and tendon presence, and are reused for each of its extremes.
					var resultSettings = new ResultProviderSettings(concreteData.GetCalculationSetup(), Project.ProjectData, Project.ProjectConcreteCalcData, concreteData.MemberType, positionSection is IStagedSection, positionSection.ReinfSection.ExistTendon());

					List<IResultCheckBase> sectionResList = new List<IResultCheckBase>();
					foreach (ISectionExtremeBase extreme in (item.PositionResult.SingleCheckSection as ISectionBase).SectionExtremes)
					{
						var resInSec = create.RcsProject.ProjectResults.GetResultsInSection(extreme, false);
						// An extreme with no results or no overall result is skipped and does not
						// affect what the other extremes contribute.
						if (resInSec == null || resInSec.GetOverallResult(resultSettings, true) == null)
						{
							continue;
						}
						if ((resInSec.GetOverallResult(resultSettings, true) as ResOverallCheck).OverallList.Any())
						{
							foreach (IResOneCombiBase res in (resInSec.GetOverallResult(resultSettings, true) as ResOverallCheck).OverallList)
							{
								// The list holds at most one entry per checked reinforcement
								// design. For example, if two extremes both report design A, the
								// first entry stays unless IsLesser says it is below the later
								// one.
								var stavSectionRes = sectionResList.FirstOrDefault(x => x.CheckValue.CheckedReinforcementDesign == res.CheckValue.CheckedReinforcementDesign);
								if (stavSectionRes != null)
								{
									if (stavSectionRes.CheckValue.IsLesser(res.CheckValue))
									{
										// The new result is inserted at the old index, so the list
										// keeps the order in which each design first appeared.
										int i = sectionResList.IndexOf(stavSectionRes);
										sectionResList.RemoveAt(i);
										sectionResList.Insert(i, res);
									}
								}
								else
								{
									sectionResList.Add(res);
								}
							}
						}
						else
						{
							// An extreme whose overall list is empty discards everything gathered
							// so far and ends the scan, so the position receives an empty overall
							// check.
							sectionResList.Clear();
							break;
						}
					}

					// A fresh overall check always replaces the previous position result, even
					// when the list is empty.
					var res2 = new ResOverallCheck();
					res2.AddResults(sectionResList);
					item.PositionResult.Result = res2;
					item.NotifyPropertyChanged("CheckValue");
					item.NotifyPropertyChanged(nameof(item.Result));
				}

				// Runs once per member, after all of its positions have new results.
				viewModel.RefreshResults(false);
			}
		}

	}
}
