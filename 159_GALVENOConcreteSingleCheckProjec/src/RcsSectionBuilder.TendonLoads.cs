/*
 * Builds the tendon load components of a staged section, replacing whatever its loading held
 * before. It walks every bar of every group and handles only tendon bars that have a position in
 * the tendon dictionary. The calculation type decides the tendon load itself. Standard staged
 * analysis adds one load built from the short-term losses. Component-force analysis adds one
 * internal-stress load per stored component. TDA adds no tendon load. In all three modes an
 * anchorage-zone load is added when a limit state exists for the tendon, taken from the primary
 * results or else from the secondary results.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Prestress;
using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	public partial class RcsSectionBuilder
	{
		#region Methods
		/// <summary>
		/// Adds the loads from the tendons of the given groups of bars to the staged section. It creates the 
		/// input components.
		/// </summary>
		/// <param name="input"> SCP to which the components are added.</param>
		/// <param name="reinfBarsInGroups"> Group of rebars to which the load is added.</param>
		/// <param name="tendonBars"> Dictionary of tendons with their lcoations within the RCS analysis.</param>
		/// <param name="section"> Staged section to which the load is added.</param>
		/// <param name="tendonLimitStates"> Dictionary of tendons and their limit states.</param>
		/// <param name="resultHelper"> Provides the calculation type below which the load is transferred.</param>
		private static void
			AddTendonLoadCases(SingleCheckProject input,
					IList<IReinfBarsGroupBase> reinfBarsInGroups,
					IDictionary<ITendonBar, ITendonPosition> tendonBars,
					IStagedSection section, IDictionary<StructModel.Structure.ITendon, TendonLimitState> tendonLimitStates,
					ResultHelper1D resultHelper)
		{
			(section as StagedSection).Loading.Components.Clear();
			// Components are appended in group order and then bar order, so that order fixes the
			// order of the section's loading list.
			foreach (var item in reinfBarsInGroups)
			{
				// Bars that are not tendon bars fall through without adding anything.
				foreach (var item2 in item.Bars)
				{
					if (item2 is ITendonBar tendon)
					{
						// A tendon bar with no entry in the dictionary is skipped whole: it gets
						// neither a tendon load nor an anchorage load.
						ITendonPosition tendonPos = null;
						if (!tendonBars.TryGetValue(tendon, out tendonPos))
							continue;
						// Each case adds at most one anchorage component per tendon. Only the
						// tendon loads before it differ between the cases.
						switch (resultHelper.CalculationType)
						{
							case CalculationType.StagedStandard:
								{
									// The losses held by the position feed both the tendon load
									// here and, through their position, the limit-state lookup
									// below.
									var shortTermLosses = tendonPos.Losses;
									// Each component points at exactly one element, the current
									// bar, which is set once all its fields are filled.
									InputLoadInComponent compLoad = new InputLoadInComponent();
									compLoad.Elements = new ElementBase[1];
									var loadLosses = new InputLoadLosses();
									// The losses are turned into the load values by
									// GenerateFromShortTermLosses, so this component carries no
									// direct force.
									loadLosses.GenerateFromShortTermLosses(shortTermLosses);
									compLoad.Load = loadLosses;
									compLoad.CombinationType = CombinationType.StrainsCombination;
									compLoad.LoadType = LoadType.TendonLoad;
									compLoad.LoadDistribution = LoadDistribution.Uniform;
									// The position's coefficient scales this load. The anchorage
									// component built below uses the same coefficient.
									compLoad.Coefficient = tendonPos.Coefficient;
									compLoad.Elements[0] = item2 as ElementBase;
									(section as StagedSection).Loading.Components.Add(compLoad);
									// Limit states are keyed by the position's tendon, not by the
									// bar. A null dictionary or a missing key means no anchorage
									// load for this tendon.
									if (tendonLimitStates != null &&
											tendonLimitStates.TryGetValue(tendonPos.Tendon, out var limitState))
									{
										// The primary results are asked for at the loss position,
										// converted from local to global coordinates, with
										// positive infinity as the last argument.
										var result = limitState.GetTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
										// The primary results are used only when they exist and
										// their second stages are valid. Otherwise the secondary
										// results are tried.
										if (result != null && result.SecondStagesAreValid)
										{
											InputLoadInComponent compLoad2 = new InputLoadInComponent();
											compLoad2.Elements = new ElementBase[1];
											InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
											// The total anchorage load is derived from the results
											// along the primary tendon's axis direction. The
											// second depth becomes the Hellinger location.
											loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState.Primary.TendonPosition.Losses.AxisDirection);
											loadAnchLoad.LocationHellinger = result.SecondDepth;
											compLoad2.Load = loadAnchLoad;
											compLoad2.CombinationType = CombinationType.StrainsCombination;
											compLoad2.LoadType = LoadType.AnchorageZoneLoad;
											compLoad2.LoadDistribution = LoadDistribution.Uniform;
											compLoad2.Coefficient = tendonPos.Coefficient;
											compLoad2.Elements[0] = item2 as ElementBase;
											(section as StagedSection).Loading.Components.Add(compLoad2);
										}
										else
										{
											// This is the fallback to the secondary results. It
											// uses the same position and arguments as the primary
											// request.
											result = limitState.GetSecondaryTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
											// If the secondary second stages are also invalid, the
											// tendon ends up with its tendon load only.
											if (result != null && result.SecondStagesAreValid)
											{
												InputLoadInComponent compLoad2 = new InputLoadInComponent();
												compLoad2.Elements = new ElementBase[1];
												InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
												// The axis direction here comes from the secondary
												// tendon position, matching the secondary results it
												// is paired with.
												loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState.Secondary.TendonPosition.Losses.AxisDirection);
												loadAnchLoad.LocationHellinger = result.SecondDepth;
												compLoad2.Load = loadAnchLoad;
												compLoad2.CombinationType = CombinationType.StrainsCombination;
												compLoad2.LoadType = LoadType.AnchorageZoneLoad;
												compLoad2.LoadDistribution = LoadDistribution.Uniform;
												compLoad2.Coefficient = tendonPos.Coefficient;
												compLoad2.Elements[0] = item2 as ElementBase;
												(section as StagedSection).Loading.Components.Add(compLoad2);
											}
										}
									}
								}
								break;
							// This case reads the position as TendonComponentForces and uses its
							// stored component list instead of losses.
							case CalculationType.StagedWithComponentForces:
								// A null component list adds no tendon loads, but the anchorage
								// check below still runs.
								if ((tendonPos as TendonComponentForces).Components != null)
								{
									// Each pair yields one internal-stress component. For example,
									// three pairs add three components to the same bar.
									foreach (var item3 in (tendonPos as TendonComponentForces).Components)
									{
										InputLoadInComponent compLoad = new InputLoadInComponent();
										compLoad.Elements = new ElementBase[1];
										InternalStress residualStresses = new InternalStress();
										// The first item of the pair is the stress value of the
										// load.
										residualStresses.Value = item3.Item1;
										compLoad.Load = residualStresses;
										compLoad.CombinationType = CombinationType.StrainsCombination;
										compLoad.LoadType = LoadType.TendonComponentLoad;
										compLoad.LoadDistribution = LoadDistribution.Uniform;
										// Unlike the other loads, the coefficient comes from the
										// pair's second item and not from the position.
										compLoad.Coefficient = item3.Item2;
										compLoad.Elements[0] = item2 as ElementBase;
										(section as StagedSection).Loading.Components.Add(compLoad);
									}
								}

								// The anchorage logic matches the standard case. It still uses the
								// position's losses position and coefficient.
								if (tendonLimitStates != null &&
										tendonLimitStates.TryGetValue(tendonPos.Tendon, out var limitState2))
								{
									var result = limitState2.GetTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
									if (result != null && result.SecondStagesAreValid)
									{
										InputLoadInComponent compLoad2 = new InputLoadInComponent();
										compLoad2.Elements = new ElementBase[1];
										InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
										// The load is derived along the primary axis direction
										// because these are primary results.
										loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState2.Primary.TendonPosition.Losses.AxisDirection);
										loadAnchLoad.LocationHellinger = result.SecondDepth;
										compLoad2.Load = loadAnchLoad;
										compLoad2.CombinationType = CombinationType.StrainsCombination;
										compLoad2.LoadType = LoadType.AnchorageZoneLoad;
										compLoad2.LoadDistribution = LoadDistribution.Uniform;
										// The anchorage component is scaled by the position's
										// coefficient, not by any component pair's coefficient.
										compLoad2.Coefficient = tendonPos.Coefficient;
										compLoad2.Elements[0] = item2 as ElementBase;
										(section as StagedSection).Loading.Components.Add(compLoad2);
									}
									else
									{
										// This falls back to the secondary results when the
										// primary ones are missing or their second stages are
										// invalid.
										result = limitState2.GetSecondaryTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
										if (result != null && result.SecondStagesAreValid)
										{
											InputLoadInComponent compLoad2 = new InputLoadInComponent();
											compLoad2.Elements = new ElementBase[1];
											InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
											// The secondary axis direction is paired with the
											// secondary results.
											loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState2.Secondary.TendonPosition.Losses.AxisDirection);
											loadAnchLoad.LocationHellinger = result.SecondDepth;
											compLoad2.Load = loadAnchLoad;
											compLoad2.CombinationType = CombinationType.StrainsCombination;
											compLoad2.LoadType = LoadType.AnchorageZoneLoad;
											compLoad2.LoadDistribution = LoadDistribution.Uniform;
											compLoad2.Coefficient = tendonPos.Coefficient;
											compLoad2.Elements[0] = item2 as ElementBase;
											(section as StagedSection).Loading.Components.Add(compLoad2);
										}
									}
								}
								break;
							// In TDA mode the tendon gets no tendon load of its own, only the
							// anchorage-zone load below when it applies.
							case CalculationType.TDA:
								if (tendonLimitStates != null &&
											tendonLimitStates.TryGetValue(tendonPos.Tendon, out var limitState3))
								{
									// The primary results are requested at the loss position in
									// global coordinates, as in the other modes.
									var result = limitState3.GetTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
									if (result != null && result.SecondStagesAreValid)
									{
										InputLoadInComponent compLoad2 = new InputLoadInComponent();
										compLoad2.Elements = new ElementBase[1];
										InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
										// The anchorage load comes from the primary axis
										// direction, and the second depth gives its Hellinger
										// location.
										loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState3.Primary.TendonPosition.Losses.AxisDirection);
										loadAnchLoad.LocationHellinger = result.SecondDepth;
										compLoad2.Load = loadAnchLoad;
										compLoad2.CombinationType = CombinationType.StrainsCombination;
										compLoad2.LoadType = LoadType.AnchorageZoneLoad;
										compLoad2.LoadDistribution = LoadDistribution.Uniform;
										compLoad2.Coefficient = tendonPos.Coefficient;
										compLoad2.Elements[0] = item2 as ElementBase;
										(section as StagedSection).Loading.Components.Add(compLoad2);
									}
									else
									{
										// The secondary results are tried only after the primary
										// ones fail the validity check.
										result = limitState3.GetSecondaryTendonResults(input.ConcreteSections, Helpers.LcsToGcs(tendonPos.Losses.Position), double.PositiveInfinity);
										if (result != null && result.SecondStagesAreValid)
										{
											InputLoadInComponent compLoad2 = new InputLoadInComponent();
											compLoad2.Elements = new ElementBase[1];
											InputLoadAnchorageZone loadAnchLoad = new InputLoadAnchorageZone();
											// The axis direction comes from the secondary tendon
											// position, matching these results.
											loadAnchLoad.TotalAnchorageLoad = result.SecondAnchorageLoad(limitState3.Secondary.TendonPosition.Losses.AxisDirection);
											loadAnchLoad.LocationHellinger = result.SecondDepth;
											compLoad2.Load = loadAnchLoad;
											compLoad2.CombinationType = CombinationType.StrainsCombination;
											compLoad2.LoadType = LoadType.AnchorageZoneLoad;
											compLoad2.LoadDistribution = LoadDistribution.Uniform;
											compLoad2.Coefficient = tendonPos.Coefficient;
											compLoad2.Elements[0] = item2 as ElementBase;
											(section as StagedSection).Loading.Components.Add(compLoad2);
										}
									}
								}
								break;
							// Any other calculation type leaves the tendon without components, so
							// the cleared loading keeps only what other tendons added.
							default:
								break;
						}
					}
				}
			}
		}
		#endregion
	}
}
