/*
 * Turns a design member's reinforcement into reinforced cross-section regions appended to the
 * caller's list. Longitudinal rebar geometries are gathered first, each filtered through the
 * patterns that include that rebar. These geometries, the member's stirrups and its transverse
 * section parts are then handed to ViewModelUtils, which groups them into region groups, each
 * carrying a reinforced section. For every group that has a section, the section's bar groups and
 * stirrups are cleared and rebuilt from that group's own reinforcements, and the section is then
 * wrapped into a region.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Common.CheckMember;
using GALVENO.StructModel.Structure;
using CI.Loading.Concrete;
using SyneLin.OpenModel.CheckMember;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Load;
using GALVENO.StructModel.Geometry;
using CI.ServicesCommon.SectionPart;
using CI.ReinforcedSection;
using CI.Loading;
using CI.ProjectData;
using GALVENO.Services.Common;
using SyneLin.OpenModel.Geometry3D;
using StructuralModelTools;
using GALVENO.Services.NonConformity;
using CI.Language;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{
		/// <summary>
		/// Returns without touching RSRegions when designMember is null. reinforcementType is
		/// tested bitwise, so Longitudal and Stirrup can be requested together. A null RSRegions is
		/// replaced by a new list, and the list goes through ClearTransverseSectionRegioValues
		/// before any region is added.
		/// </summary>
		public static void DesignMemberToRegions(IDesignMember designMember, IReinforcedDesignMember rdm, ReinforcementSourceType reinforcementSourceMode, ReinforcementType reinforcementType, double stepAngleDeg, ref List<ReinforcedSectionRegion> RSRegions)
		{
			if (designMember == null)
				return;

			// Both flags are fixed to true here: clonedRebar is passed to
			// StirrupsToTransverseSectionRegions and processZeroAngleLengthStirrup to
			// GetStirrupPolyLine2D.
			bool clonedRebar = true;
			bool processZeroAngleLengthStirrup = true;

			if (RSRegions == null)
				RSRegions = new List<ReinforcedSectionRegion>();

			ViewModelUtils.ClearTransverseSectionRegioValues(RSRegions);

			//Get Rebars

			List<Tuple<IRebarSingle, List<List<IRebarSingleGeometry>>, List<List<PolyLine3DRelativePositions>>>> rebars = new List<Tuple<IRebarSingle, List<List<IRebarSingleGeometry>>, List<List<PolyLine3DRelativePositions>>>>();

			// Longitudinal bars are collected only when that flag is set and rdm exists; otherwise
			// rebars stays empty but is still passed on below.
			if ((reinforcementType & ReinforcementType.Longitudal) == ReinforcementType.Longitudal && rdm != null)
			{
				foreach (var part in rdm.GetRebarSingles())
				{
					foreach (IRebarSingle rebarSingle in part.Value.RebarSingles)
					{
						IRebarSingle rebarSingleItem = rebarSingle;
						IList<IRebarPatternBase> rebarPatternsItem = null;
						if (part.Value.RebarPatternBases != null)
						{
							rebarPatternsItem = new List<IRebarPatternBase>();
							// A pattern is kept unless it has selections and the first selection
							// matching this rebar is marked not included. Patterns with no
							// selections, or with none matching the rebar, apply to every rebar in
							// the part. When the part has no pattern list, null is passed instead.
							foreach (IRebarSingleGroupPattern rebarSingleGroupPattern in part.Value.RebarPatternBases)
							{
								bool owns = true;
								if (rebarSingleGroupPattern.RebarSingleSelections.Count > 0)
								{
									IRebarSingleSelection rebarSingleSelection = rebarSingleGroupPattern.RebarSingleSelections.FirstOrDefault(p => p.SelectedByRebarSingle(rebarSingleItem));
									if (rebarSingleSelection != null)
										owns = rebarSingleSelection.Included;
								}
								if (owns)
									rebarPatternsItem.Add(rebarSingleGroupPattern);
							}
						}
						IRebarSingle rebarSingle1 = rebarSingleItem;
						List<List<IRebarSingleGeometry>> geometries = null;
						List<List<PolyLine3DRelativePositions>> polyLines = null;
						GetRebarSingleGeometry(rebarSingle1, reinforcementSourceMode, stepAngleDeg, rebarPatternsItem, out geometries, out polyLines);

						// Rebars for which no geometry was produced are dropped and never reach
						// the regions.
						if (geometries != null)
							rebars.Add(new Tuple<IRebarSingle, List<List<IRebarSingleGeometry>>, List<List<PolyLine3DRelativePositions>>>(rebarSingle1, geometries, polyLines));
					}
				}
			}


			//Get Stirrups
			List<List<Tuple<IRebarStirrups, IRebarStirrupGeometry>>> stirrupsGroups = new List<List<Tuple<IRebarStirrups, IRebarStirrupGeometry>>>();

			// Stirrup geometries are gathered here only for externally imported reinforcement, one
			// list per stirrup group.
			if ((reinforcementType & ReinforcementType.Stirrup) == ReinforcementType.Stirrup && reinforcementSourceMode == ReinforcementSourceType.ExternalImported && rdm != null)
			{
				foreach (var part in rdm.GetStirrupSingles())
				{
					KeyValuePair<int, IRebarStirrupGroup> partItem = part;
					IList<IRebarPatternBase> rebarPatternsItem = partItem.Value.RebarPatternBases as IList<IRebarPatternBase>;

					List<Tuple<IRebarStirrups, IRebarStirrupGeometry>> Geometries = new List<Tuple<IRebarStirrups, IRebarStirrupGeometry>>();

					IRebarStirrups rebarStirrups;
					rebarStirrups = partItem.Value.RebarStirrups;

					var rebarStirrupsDistribution = rebarStirrups.RebarStirrupCollection;

					List<IRebarStirrupGeometry> rebarStirrupGeoms = null;
					double stirrupsDer = 0;
					rebarStirrups.GetRebarStirrupGeometries(false, ref stirrupsDer, stepAngleDeg, rebarPatternsItem, out rebarStirrupGeoms);
					if (rebarStirrupGeoms != null)
					{
						for (int i = 0; i < rebarStirrupGeoms.Count; i++)
						{
							Geometries.Add(new Tuple<IRebarStirrups, IRebarStirrupGeometry>(rebarStirrups, rebarStirrupGeoms[i]));
						}
					}

					stirrupsGroups.Add(Geometries);
				}
			}

			//get rs
			DesignMemberWrapper rdmwrapper = ViewModelUtils.DesignMemberToWrapper(designMember);

			List<ReinforcedSectionRegion> CrossSectionParts2D = null;
			ViewModelUtils.GetTransverseSectionParts2dFromDesignMemberWrapper(rdmwrapper, out CrossSectionParts2D);

			List<List<List<ReinforcedSectionRegionRebarSingle>>> listReinforcedSectionRegionBase = null;
			ViewModelUtils.RebarsToTransverseSectionRegions(rdmwrapper, rebars, out listReinforcedSectionRegionBase);

			List<List<ReinforcedSectionRegionRebarStirrups>> stirrupGeoms = null;
			// Requesting stirrups with a null rdm, or with a source mode other than
			// ExternalImported or InternalGenerated, throws a bare Exception. Both accepted modes
			// make the same call.
			if ((reinforcementType & ReinforcementType.Stirrup) == ReinforcementType.Stirrup)
			{
				if (reinforcementSourceMode == ReinforcementSourceType.ExternalImported && rdm != null)
				{
					ViewModelUtils.StirrupsToTransverseSectionRegions(rdmwrapper, rdm.GetStirrupSingles().Values.ToList(), clonedRebar, out stirrupGeoms);
				}
				else if (reinforcementSourceMode == ReinforcementSourceType.InternalGenerated && rdm != null)
				{
					ViewModelUtils.StirrupsToTransverseSectionRegions(rdmwrapper, rdm.GetStirrupSingles().Values.ToList(), clonedRebar, out stirrupGeoms);
				}
				else
					throw new Exception();
			}
			else
			{
				stirrupGeoms = new List<List<ReinforcedSectionRegionRebarStirrups>>();
			}

			List<ReinforcedSectionRegionGroup> RSRegionsGroups = null;
			// Longitudinal entries, stirrup entries and section parts are merged into region
			// groups, each with its own reinforced section and position range.
			ViewModelUtils.CreateTransversSectionRegionCollectionFromRebars(listReinforcedSectionRegionBase, stirrupGeoms, CrossSectionParts2D, out RSRegionsGroups);
			for (int i = 0; i < RSRegionsGroups.Count; i++)
			{
				ReinforcedSectionRegionGroup rSRegionsGroup = RSRegionsGroups[i];
				IReinforcedSection rs = rSRegionsGroup.ReinforcedSection;

				// Groups without a reinforced section produce no region.
				if (rs == null)
					continue;

				List<ReinforcedSectionRegionRebarSingle> rRLongitudinal = new List<ReinforcedSectionRegionRebarSingle>();
				List<ReinforcedSectionRegionRebarStirrups> rRShearReinfRebars = new List<ReinforcedSectionRegionRebarStirrups>();

				// Reinforcements are split by runtime type; entries of any other type are ignored.
				for (int j = 0; j < rSRegionsGroup.Reinforcements.Count; j++)
				{
					var item = rSRegionsGroup.Reinforcements[j];
                    if(item is ReinforcedSectionRegionRebarSingle)
                    {
						rRLongitudinal.Add(item as ReinforcedSectionRegionRebarSingle);
					}
					else if(item is ReinforcedSectionRegionRebarStirrups)
                    {
						rRShearReinfRebars.Add(item as ReinforcedSectionRegionRebarStirrups);
					}
				}
				
				{
					HashSet<int> rebarPartInRegions = new HashSet<int>();

					// Clearing first makes the section hold only the bars of this group, since the
					// same section object is filled from scratch.
					rs.Reinforcement.BarGroups.Clear();

					for (int j = 0; j < rRLongitudinal.Count; j++)
					{
						ReinforcedSectionRegionRebarSingle r = rRLongitudinal[j];
						IRebarSingle rebarSingle = r.RebarSingle;
						IRebarSingleGeometry geometry = r.Geometry;


						// Position is the midpoint of the start and end factors. When RankShift is
						// false it is divided by the rebar length to give a relative value, e.g.
						// start 1.0 and end 3.0 on a 4.0 long bar give 2.0 / 4.0 = 0.5.
						double ratioI = 0.5 * (r.PlasticityFactorIStart + r.PlasticityFactorIEnd);
						if (!r.RankShift)
						{
							double length = rebarSingle.Rebar.Length;
							ratioI /= length;
						}

						// Local coordinate system on the rebar at that position; the bar point is
						// expressed in it so its Y and Z become section coordinates.
						LCSysAtPath lCSysAtPath = CreatorUtils.GetInertSysFromFreeRebar(rebarSingle.Rebar, ratioI);
						List<IRebarSingleGeometry> rebarSingleGeometries = new List<IRebarSingleGeometry>();
						rebarSingleGeometries.Add(geometry);
						IRebarSingleInSection rebarSingleInSection = CreateRebarGroupFromRebarSingleGeometry(rebarSingleGeometries, lCSysAtPath);
						if (rebarSingleInSection != null)
						{
							rebarSingleInSection.PlasticityFactorI = ratioI;
							rebarSingleInSection.RebarSingle = rebarSingle;

							IPoint3D point = lCSysAtPath.TransformToLocal(rebarSingleInSection.Point);
							// A one-bar layer whose start and end coincide, so exactly one bar at
							// (Y, Z) is placed in rs.
							ReinfCreatorBarsLayer rebarsLayer = new ReinfCreatorBarsLayer(1, rebarSingle.Diameter, point.Y, point.Z, point.Y, point.Z, rebarSingle.Material);
							rebarsLayer.FillInReinforcedSection(rs, 0, 0.0, null, null, null, null, null, true);
							INonConformityInSection nc = rebarsLayer.CreateNonConformity(null, false);

							// Gives the rebar's Id to the first bar, scanning groups in order,
							// whose Id is not yet in rebarPartInRegions, and records it. This
							// keeps earlier bars from being renamed, so each new bar takes the Id
							// of the rebar that produced it. A rebar Id that is already recorded
							// is not added again.
							bool inserted = false;
							foreach (var part in rs.Reinforcement.BarGroups)
							{
								foreach (var m in part.Bars)
								{
									if (!rebarPartInRegions.Contains(m.Id))
									{
										m.Id = rebarSingle.Id;

										bool added = rebarPartInRegions.Add(m.Id);
										inserted = true;
										break;
									}
								}

								if (inserted)
									break;
							}
						}
					}

					//stirrups

					rs.StirrupsReinforcement.Stirrups.Clear();

					// Stirrups are rebuilt the same way: each one gets its position on its own
					// rebar, then a 2D outline, bend ratio and spacing.
					for (int j = 0; j < rRShearReinfRebars.Count; j++)
					{
						ReinforcedSectionRegionRebarStirrups r = rRShearReinfRebars[j];
						IRebarStirrups stirrupSingle = r.RebarStirrups;
						var geometry = r.Geometry;

						double ratioI = 0.5 * (r.PlasticityFactorIStart + r.PlasticityFactorIEnd);
						if (!r.RankShift)
						{
							double length = stirrupSingle.Rebar.Length;
							ratioI /= length;
						}

						LCSysAtPath lCSys = CreatorUtils.GetInertSysFromFreeRebar(stirrupSingle.Rebar, ratioI);
						IPolyLine2D polyListOriginalConversionAppliedRef = null;

						double averageBendRadius = 0;
						// Without a geometry, the outline comes from the stirrup path converted to
						// 2D. The bend radius is averaged over segments with a radius above 1e-10.
						// With a geometry, the outline is built in the local system and the
						// average stays 0, so bendRatio is 0.
						if (geometry == null)
						{
							polyListOriginalConversionAppliedRef = BasicGeomUtils.ConvertTo2D(stirrupSingle.StirrupPath.PolyLine);
							var bentSegments = stirrupSingle.StirrupPath.PolyLine.Segments.Where(it => MathUtils.IsGreater(it.SegmentData.BendRadius, 0.0, 1e-10));
							if (bentSegments.Any())
							{
								// E.g. segment radii 0, 10 and 20 give an average of 15; with a 10
								// diameter, bendRatio becomes 1.5.
								averageBendRadius = bentSegments.Average(it => it.SegmentData.BendRadius);
							}
						}
						else
						{
							polyListOriginalConversionAppliedRef = ReinforcedSectionHelpers.GetStirrupPolyLine2D(geometry != null ? geometry.PolyLine : null, lCSys, processZeroAngleLengthStirrup);
						}

						// Stirrups with no outline are left out of the section.
						if (polyListOriginalConversionAppliedRef != null)
						{
							bool rankShift = stirrupSingle.RankShift;
							bool isInShearReinf = stirrupSingle.IsInShearReinf;
							double distance = 0;
							if (stirrupSingle.RebarStirrupCollection != null)
							{
								// Spacing is taken from the pattern closest to the midpoint of the
								// group's range, not the stirrup's own range, and stays 0 without
								// a collection or a matching pattern.
								IRebarStirrupPattern stirrupPattern = stirrupSingle.RebarStirrupCollection.GetClosestStirrupPattern((rSRegionsGroup.PlasticityFactorIStart + rSRegionsGroup.PlasticityFactorIEnd) / 2.0, rSRegionsGroup.RankShift, stirrupSingle.Rebar.Length);
								if (stirrupPattern != null)
									distance = stirrupPattern.Distance;
							}

							double bendRatio = averageBendRadius / stirrupSingle.Diameter;
							// observer is null when rs does not implement
							// IReinforcedSectionObserver; it is still passed to the stirrup and to
							// each vertex polyline.
							IReinforcedSectionObserver observer = rs as IReinforcedSectionObserver;

							bool isClosed = polyListOriginalConversionAppliedRef.IsClosed;
							OneStirrup stirrup = new OneStirrup(stirrupSingle.Diameter, stirrupSingle.Material, bendRatio, isClosed, rankShift, isInShearReinf, distance, observer);

							InputVertexPolyLine inputVertexPolyLine1 = ReinforcedSectionHelpers.GetInputVertexFromPolyLine(polyListOriginalConversionAppliedRef);
							stirrup.InputVertexes.Add(inputVertexPolyLine1);

							foreach (var item in stirrup.InputVertexes)
							{
								item.AddObserver(observer);
							}

							rs.StirrupsReinforcement.Stirrups.Add(stirrup);
						}
					}

					// The region carries the group's RankShift and start and end factors together
					// with the rebuilt section.
					var region = ViewModelUtils.ReinforcedSectionToRegion(rSRegionsGroup.RankShift, rSRegionsGroup.PlasticityFactorIStart, rSRegionsGroup.PlasticityFactorIEnd, rs);

					RSRegions.Add(region);
				}
			}

		}
	}
}
