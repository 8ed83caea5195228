/*
 * Builds staged single-check sections for check positions on prestressed design members, and can
 * re-update every section already stored in a single check project. SetStagedSectionData runs the
 * main path. It gets a reinforced-section proxy from GetReinforcedSection, maps tendons and
 * creates a plain or tapered staged section. It then fills that section's settings, description,
 * action-stage initialisation and presentation rotation, applies tendon, component and
 * permanent/prestress loads, stores the extreme sections in the tendon project's
 * DesignMembersResult, and initialises the time axis. GetReinforcedSection finds the check zone
 * that holds the position, then finds or creates the zone's reinforced section, computes the
 * master cross-section and the position inside it, and registers a proxy in the check project.
 * GetFakeReinforcedSection builds a substitute section straight from element cross-sections when
 * creation is requested but no usable zone exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.UI.Services.Prestress
{
	internal partial class RcsController
	{
		/// <summary>
		/// Calculation classes for LTL.
		/// </summary>
		/// <param name="singleCheckProject">The single check project where sections are created.</param>
		private void CalculationLongTermLosses(SingleCheckProject singleCheckProject)
		{
			// Collects every single check section held in the project's container, so the
			// following update call covers all of them at once; null is passed for the remaining
			// arguments of both calls.
			IEnumerable<ISingleCheckSection> csu = singleCheckProject.ContainerStorage
				.GetContainer<ISingleCheckSection>().GetElements().Values;

			var sectionSelection = new SectionSelection(csu, null);
			SectionUpdater.UpdateSections(singleCheckProject, sectionSelection, null);
		}

		/// <summary>
		/// Set staged section data.
		/// </summary>
		/// <param name="tendonDesignerProject">The proxy with Tendon project.</param>
		/// <param name="resultClasses">The dictionary of results.</param>
		/// <param name="resultHelper">The combination of results.</param>
		/// <param name="rcsProject">The single check project where sections are created.</param>
		/// <param name="designMember">The design member.</param>
		/// <param name="checkMember">The check member.</param>
		/// <param name="designMemberPosition">The design member position.</param>
		/// <param name="checkPosition">The check position.</param>
		/// <param name="generationExtremeStrategy">The generation extreme strategy.</param>
		/// <param name="memberData">The member data for calculation.</param>
		/// <param name="importIssues">List of import issues.</param>
		/// <param name="nonConfImportItems">List of import nonconformities.</param>
		/// <param name="listNotExportedCombi">List of not exported combination.</param>
		/// <param name="mapTendonLpt">Map of tendon to LPT.</param>
		/// <param name="sectionPosition">The position of a section.</param>
		/// <param name="setFatigue">Deteminate if set also fatigue results.</param>
		/// <returns>The Single Check Section.</returns>
		private static ISingleCheckSection SetStagedSectionData(
			TendonDesignerProjectProxy tendonDesignerProject,
			IDictionary<TypeResultsClass, IResultClass> resultClasses,
			ResultHelper1D resultHelper,
			SingleCheckProject rcsProject,
			IDesignMember designMember,
			ICheckMember checkMember,
			DesignMemberPosition designMemberPosition,
			CheckPosition checkPosition,
			GenerationExtremeStrategy generationExtremeStrategy,
			IConcreteMemberData memberData,
			IList<INonConformityIssue> importIssues,
			NonConformityImportItems nonConfImportItems,
			IList<CheckCombi> listNotExportedCombi,
			IDictionary<ITendon, TendonLptMap> mapTendonLpt,
			bool setFatigue,
			out SingleCheckSectionPosition sectionPosition)
		{
			// Assigned first so that each early return leaves the out parameter null.
			sectionPosition = null;

			// section on design member
			double relativePositionInZone;
			double absolutePositionMasterCssOnDesignMember;
			ICrossSection masterCss;
			// The final false stops GetReinforcedSection from building a substitute section, so a
			// position outside any usable zone gives null here and is reported below instead of
			// producing a section.
			IReinforcedSection reinforcedSection = GetReinforcedSection(
				tendonDesignerProject,
				rcsProject,
				memberData,
				designMemberPosition,
				checkPosition.LeaderTotalPosition,
				checkMember as ICompoundCheckMember1D,
				designMember,
				importIssues,
				nonConfImportItems,
				out relativePositionInZone,
				out absolutePositionMasterCssOnDesignMember,
				out masterCss,
				false);

			// A missing reinforced section is reported as NoReinforcemnetTypeOnPosition under the
			// check position's name, and no section is built.
			if (reinforcedSection == null)
			{
				AddImportNonconformity(importIssues, nonConfImportItems, typeof(NoReinforcemnetTypeOnPosition).GUID, checkPosition.Name);
				return null;
			}

			// initialSegmentsListWithLevel = construction stage and time for tendon
			List<Tuple<IConstructionStage, double>> initialSegmentsListWithLevel;
			List<ITendon> notExportedTendons;
			// The returned map, keyed by tendon bar, is used again by TendonLoad, CssComponentLoad
			// and InitTimeAxis below; notExportedTendons feeds the nonconformity text, and
			// initialSegmentsListWithLevel goes to CssComponentLoad.
			IDictionary<ITendonBar, TendonPosition> mapTendons = CreateMapTendons(
				rcsProject,
				designMemberPosition,
				checkPosition,
				tendonDesignerProject,
				designMember,
				reinforcedSection,
				importIssues,
				nonConfImportItems,
				relativePositionInZone,
				resultHelper,
				out initialSegmentsListWithLevel,
				out notExportedTendons);
			
			// For a tapered proxy, the 1D member is looked up at the master cross-section's
			// absolute position on the design member (tolerance 1e-10), and tendons are created at
			// that leader position rather than at the check position.
			if (reinforcedSection is TaperedReinfSectProxy)
			{
				DesignMemberWrapper wrapper = new DesignMemberWrapper(designMember);
				double position;
				double result;
				IMember1D leader = wrapper.GetMember1D(absolutePositionMasterCssOnDesignMember, false, true, out position, out result, 1e-10);
				DesignMemberPosition leaderPosition = new DesignMemberPosition(designMember, leader, position);
				CreateTendonsOnMaster(rcsProject, leaderPosition, tendonDesignerProject, reinforcedSection);
			}

			// We need select element for attributes.
			double positionOnElem;
			int index;
			// Finds the geometry segment that holds the relative member position; positionOnElem
			// is the relative position inside that segment. If no segment is found, a
			// nonconformity is logged and element 0 is used, so attribute lookup still has an
			// element.
			if (GeomOperation.GetSegmentAtPosition(designMemberPosition.Member.Geometry, designMemberPosition.MemberPositionRelative, out positionOnElem, out index) == null)
			{
				AddImportNonconformity(importIssues, nonConfImportItems, typeof(PositonOfSectionNotValid).GUID, checkPosition.Name);
				index = 0;
			}

			IElement1D element1D = designMemberPosition.Member.Elements1D[index];

			ISingleCheckSection sectionBuild = null;

			// Tapered sections get the zone-specific staged section, which carries the relative
			// position inside the zone.
			if (reinforcedSection is ITaperedReinfSection)
			{
				sectionBuild = rcsProject.SingleCheckFactory.CreatedStagedSectionInTaperedZone();

				(sectionBuild as StagedSectionInTaperedZone).PositionInZone = relativePositionInZone;
				if (index > -1)
				{
					// The centroidal local X axis is expressed in the element's own LCS; its Y and
					// Z components form the normal gradient, that is, how far the section normal
					// tilts in the section plane.
					Matrix44 lcs = element1D.GetLcsOnPosition(positionOnElem) as Matrix44;
					Matrix44 lcsMaster = element1D.GetCentroidalLcsOnPosition(positionOnElem) as Matrix44;
					var localSectionNormal = lcs.TransformToLCS(lcsMaster.AxisX);
					(sectionBuild as StagedSectionInTaperedZone).NormalGradient = new System.Windows.Vector(localSectionNormal.DirectionY, localSectionNormal.DirectionZ);
				}
			}
			else
			{
				sectionBuild = rcsProject.SingleCheckFactory.CreateStagedSection();
			}

			// Page Settings for protocol generation
			// Find first (should be only one) protocol setting in the file
			sectionBuild.ReportSetting.SectionDocumentSettings = GetDocSettings(tendonDesignerProject, rcsProject);

			// Reinforanced section
			sectionBuild.ReinfSection = reinforcedSection;

			// Description
			var convInt = new GLConverter();
			// The description is the design member name followed by the absolute position,
			// converted twice with the current UI culture: once plainly and once with the
			// "signOnly" parameter.
			sectionBuild.Description = $"{designMemberPosition.DesignMember.Name} - {convInt.Convert(designMemberPosition.PositionAbsolute, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture)}{convInt.Convert(designMemberPosition.PositionAbsolute, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture)}";

			// Check member
			sectionBuild.CheckMember = checkMember;

			// if any tendon was not exported use some nonconformity
			if (notExportedTendons.Any())
			{
				// Lists the skipped tendons after the description, e.g. tendons A and B give
				// "<description> (A, B)"; the first flag keeps a comma from being placed before
				// the first name.
				string desc = $"{sectionBuild.Description} (";
				bool first = true;
				foreach (ITendon tendon in notExportedTendons)
				{
					if (!first)
					{
						desc += ", ";
					}

					desc += tendon.Name;
					first = false;
				}

				desc += ")";
				AddImportNonconformity(importIssues, nonConfImportItems, typeof(OrderOfPrestressingOfTendon).GUID, desc);
			}

			// Initilization
			switch (resultHelper.CalculationType)
			{
				case CalculationType.Transfer:
					(sectionBuild as StagedSection).ActionStages.InitialDetermination = InitialDetermination.None;
					(sectionBuild as StagedSection).ActionStages.PrestressInputType = PrestressInputType.PereloadedAndEsmForceTransfer;
					(sectionBuild as StagedSection).ActionStages.CssEffectType = CssEffectType.None;
					(sectionBuild as StagedSection).ActionStages.ReinfInitialType = ReinfInitialType.None;
					break;
				case CalculationType.Combination:
					(sectionBuild as StagedSection).ActionStages.InitialDetermination = InitialDetermination.StructElemOnConstrStage;
					(sectionBuild as StagedSection).ActionStages.PrestressInputType = PrestressInputType.EffectiveForce;
					(sectionBuild as StagedSection).ActionStages.CssEffectType = CssEffectType.None;
					(sectionBuild as StagedSection).ActionStages.ReinfInitialType = ReinfInitialType.None;
					break;
				case CalculationType.Global:
					(sectionBuild as StagedSection).ActionStages.InitialDetermination = InitialDetermination.StructElemOnConstrStage;
					(sectionBuild as StagedSection).ActionStages.PrestressInputType = PrestressInputType.EffectiveForce;
					(sectionBuild as StagedSection).ActionStages.CssEffectType = CssEffectType.AprioriCracking;
					(sectionBuild as StagedSection).ActionStages.ReinfInitialType = ReinfInitialType.None;
					break;
				default:
					break;
			}

			// Attributes:
			reinforcedSection.Modify();
			sectionBuild.Modify();
			// Only the element's cross-section rotation is copied. A PresentationAttribute is
			// created when the section has none, and nothing changes when the element itself has
			// no presentation attribute.
			IPresentationAttribute presentation = (element1D as IMemberAttributes).GetAttribute<IPresentationAttribute>();

			if (presentation != null)
			{
				IPresentationAttribute presentation2 = (sectionBuild as IMemberAttributes).GetAttribute<IPresentationAttribute>();
				if (presentation2 != null)
				{
					presentation2.CssRotation = presentation.CssRotation;
				}
				else
				{
					presentation2 = new PresentationAttribute();
					presentation2.CssRotation = presentation.CssRotation;
					(sectionBuild as IMemberAttributes).AddAttribute(presentation2);
				}
			}

			// Results:
			IList<ResultCombiItem> resultsList = FillResults(
				tendonDesignerProject,
				resultClasses,
				resultHelper,
				designMemberPosition,
				checkPosition,
				designMember);

			// For a tapered proxy, tendon layers come from a temporary reinforced section
			// evaluated at this position, so loads go to the layers present at this point of the
			// taper rather than to the proxy's own list.
			IList<IReinfBarsGroupBase> tendonLayers = reinforcedSection.TendonLayers;
			if (reinforcedSection is TaperedReinfSectProxy)
			{
				tendonLayers = (reinforcedSection as TaperedReinfSectProxy).GetTemporaryReinforcedSectionOnPosition(rcsProject.ConcreteSetup, null).TendonLayers;
			}

			// Loads are applied in order: tendon loads first, then cross-section component loads,
			// then permanent and prestress loads taken from resultsList at the relative member
			// position.
			TendonLoad(
				rcsProject,
				tendonLayers,
				mapTendons,
				sectionBuild as IStagedSection,
				mapTendonLpt,
				resultHelper);

			CssComponentLoad(
				tendonDesignerProject,
				resultHelper,
				initialSegmentsListWithLevel,
				tendonLayers,
				mapTendons,
				sectionBuild as IStagedSection,
				designMemberPosition,
				masterCss,
				out bool notExportedCssComponent);

			PermamentAndPrestressLoad(
				tendonDesignerProject,
				designMember,
				resultsList,
				sectionBuild as IStagedSection,
				designMemberPosition.MemberPositionRelative,
				resultHelper);

			// sectionPosition records the section with its relative and absolute positions and its
			// location. The extreme sections built from resultsList are stored as the check
			// position's SingleCheckSection in DesignMembersResult, while the method returns the
			// base staged section.
			sectionPosition = new SingleCheckSectionPointPosition(sectionBuild, designMemberPosition.PositionRelative, designMemberPosition.PositionAbsolute, checkPosition.Location);
			tendonDesignerProject.DesignMembersResult[designMember][checkPosition.Data as ICheckPositionOnDesignMember1D].SingleCheckSection =
				(ISingleCheckSection)BuildExtremeSections(
					tendonDesignerProject,
					resultClasses,
					designMemberPosition,
					checkPosition,
					resultsList,
					sectionBuild as ISectionBase,
					resultHelper,
					generationExtremeStrategy,
					importIssues,
					nonConfImportItems,
					listNotExportedCombi,
					sectionPosition);

			// init data for time journal
			sectionBuild.DesignMemberTimeAxisIndex = InitTimeAxis(tendonDesignerProject, designMember, memberData, masterCss, mapTendons.Select((KeyValuePair<ITendonBar, TendonPosition> t) => t.Value.Tendon), out _, setFatigue);
			return sectionBuild;
		}

		/// <summary>
		/// Uses the first section document setting in the tendon project's structural model; when
		/// there is none, a new one is created through the single check factory and described as "P
		/// 1".
		/// </summary>
		private static ISectionDocumentSetting GetDocSettings(TendonDesignerProjectProxy tendonDesignerProject, SingleCheckProject singleCheckProject)
		{
			ISectionDocumentSetting doc = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ISectionDocumentSetting>().FirstOrDefault();

			if (doc == null)
			{
				doc = singleCheckProject.SingleCheckFactory.CreateSectionDocumentSettings();
				doc.SectDocSettingDescription = "P 1";
			}

			return doc;
		}

		/// <summary>
		/// Returns the check member's concrete member data attribute. When the attribute is
		/// missing, it creates position-frame 1D member data whose length comes from the design
		/// member of the first group member, attaches it and marks the check member modified, so
		/// later calls find the attribute. It relies on the check member being a design group with
		/// a design member first.
		/// </summary>
		private static IConcreteMemberData GetConcreteMemberData(ICheckMember checkMember, SingleCheckProject newProject)
		{
			if (!((IMemberAttributes)checkMember).GetAttribute(out IConcreteMemberData memberData))
			{
				double averageLength = 0.0;
				averageLength = new DesignMemberWrapper(((IDesignGroup)(checkMember as ICompoundCheckMember1D)).GroupMembers.FirstOrDefault() as IDesignMember).Length;

				memberData = newProject.ProjectOperations.CreateMemberData1D(Member1DType.PositionFrame, null, averageLength, null);
				checkMember.AddAttribute(memberData);
				checkMember.Modify();
			}

			return memberData;
		}

		/// <summary>
		/// checkPosition is an absolute position on the leading member. The out values give the
		/// master cross-section, the relative position inside the zone (or inside the master
		/// cross-section when the zone is tapered) and the master cross-section's absolute position
		/// on the design member. With createIfNotExists, a missing zone or reinforcement type falls
		/// back to GetFakeReinforcedSection instead of returning null.
		/// </summary>
		private static IReinforcedSection GetReinforcedSection(TendonDesignerProjectProxy tendonDesignerProject, SingleCheckProject rcsProject, IConcreteMemberData memberData, DesignMemberPosition designMemberPosition, double checkPosition, ICompoundCheckMember1D checkMember, IDesignMember designMember, IList<INonConformityIssue> importIssues, NonConformityImportItems nonConfImportItems, out double relativePositionInZone, out double absolutePositionMasterCssOnDesignMember, out ICrossSection masterCss, bool createIfNotExists)
		{
			masterCss = null;
			relativePositionInZone = 0.0;
			absolutePositionMasterCssOnDesignMember = 0.0;
			if (!checkMember.Zones.Any())
			{
				if (createIfNotExists)
				{
					return GetFakeReinforcedSection(tendonDesignerProject, rcsProject, memberData, designMemberPosition, out relativePositionInZone, out absolutePositionMasterCssOnDesignMember, out masterCss);
				}

				return null;
			}

			var leadingMember = new DesignMemberWrapper(checkMember.Validator.LeadingMember as IDesignMember);
			double actRelPosGr = 0;
			// Example: check position 3.0 on a leader 12.0 long gives actRelPosGr 0.25.
			actRelPosGr = checkPosition / leadingMember.Length;           // Relative position on leader.

			// Section with detail from reinforcement.
			CheckZoneOnDesignMember1D checkZone = null;
			double relativePositionZoneBegin = 0.0;
			double relativePositionZoneEnd = 1.0;
			// Each zone runs from its RelativePosition to the next zone's RelativePosition, and
			// the last zone runs to 1.0. If the following zone is not a CheckZoneOnDesignMember1D,
			// the method returns null at once.
			for (int i = 0; i < checkMember.Zones.Count; i++)
			{
				if (!(checkMember.Zones[i] is CheckZoneOnDesignMember1D zone))
				{
					continue;
				}

				relativePositionZoneBegin = zone.RelativePosition;
				relativePositionZoneEnd = 1;
				if (i + 1 < checkMember.Zones.Count)
				{
					if (!(checkMember.Zones[i + 1] is CheckZoneOnDesignMember1D endZone))
					{
						return null;
					}
					else
					{
						relativePositionZoneEnd = endZone.RelativePosition;
					}
				}

				// if in middle of zone ACD - join sections
				// if on boundary of zone ACD - join sections
				// because all needs sections in check point
				if (Extension.IsZero(actRelPosGr, 1e-6) && Extension.IsGreaterOrEqual(actRelPosGr, relativePositionZoneBegin, 1e-6) && Extension.IsLesserOrEqual(actRelPosGr, relativePositionZoneEnd, 1e-6))
				{
					//// First will be get result for edge.
					relativePositionInZone = (actRelPosGr - relativePositionZoneBegin) / (relativePositionZoneEnd - relativePositionZoneBegin);
					checkZone = zone;
					break;
				}
				else if (Extension.IsGreater(actRelPosGr, relativePositionZoneBegin, 1e-6) && Extension.IsLesserOrEqual(actRelPosGr, relativePositionZoneEnd, 1e-6))
				{
					relativePositionInZone = (actRelPosGr - relativePositionZoneBegin) / (relativePositionZoneEnd - relativePositionZoneBegin);
					checkZone = zone;
					break;
				}
			}

			if (checkZone == null)
			{
				if (createIfNotExists)
				{
					return GetFakeReinforcedSection(tendonDesignerProject, rcsProject, memberData, designMemberPosition, out relativePositionInZone, out absolutePositionMasterCssOnDesignMember, out masterCss);
				}

				return null;
			}

			IStructuralReinforcementAttribute attrReinfType = checkZone.GetAttribute<StructuralReinforcementAttribute>();

			// Find reinforcement.
			var containerRs = tendonDesignerProject.RealStructuralModel.ContainerStorage.GetContainer<IReinforcedSection>();
			IReinforcedSection reinforcedSection = null;
			int id = -1;
			string name = string.Empty;
			int reinforcementTypeId = -1;
			// It looks first by ReinforcementCrossSectionId when that id is positive. Otherwise it
			// uses the attribute's own ReinforcedSection Id, accepted only if the container holds
			// that same instance, and then writes the id back to the reinforcement type. The
			// attribute's ReinforcedSection reference is cleared in both cases.
			if (attrReinfType != null && attrReinfType.ReinforcementType != null)
			{
				name = attrReinfType.ReinforcementType.Name;
				reinforcementTypeId = attrReinfType.ReinforcementType.Id;

				id = attrReinfType.ReinforcementType.ReinforcementCrossSectionId;
				if (id > 0)
				{
					// First try ID.
					containerRs.GetElements().TryGetValue(id, out reinforcedSection);
				}
				else if (attrReinfType.ReinforcedSection != null)
				{
					// If not set in Reinforcement type then ...
					// ReinforcedSection define in Project not in Component proxy!
					bool isFound = false;
					if (containerRs.GetElements().TryGetValue(attrReinfType.ReinforcedSection.Id, out reinforcedSection) &&
						reinforcedSection == attrReinfType.ReinforcedSection)
					{
						isFound = true;
					}

					if (isFound)
					{
						attrReinfType.ReinforcementType.ReinforcementCrossSectionId = reinforcedSection.Id;
					}
					else
					{
						reinforcedSection = null;
					}
				}

				attrReinfType.ReinforcedSection = null;
			}

			// A reinforcement type id below 1, including when no reinforcement type is set, makes
			// the zone unusable.
			if (reinforcementTypeId < 1)
			{
				if (createIfNotExists)
				{
					return GetFakeReinforcedSection(tendonDesignerProject, rcsProject, memberData, designMemberPosition, out relativePositionInZone, out absolutePositionMasterCssOnDesignMember, out masterCss);
				}

				return null;
			}

			// The wrapper supplies the first and last elements of the zone and their start and end
			// coordinates; masterCss is the first element's begin cross-section and endCss the
			// last element's end cross-section.
			var zoneWrapper = new CheckZoneWrapper(checkZone, relativePositionZoneBegin, relativePositionZoneEnd, leadingMember);

			// Get Master Cross-Section.
			double startRelativeCoord = 0.0;
			double startAbsoluteCoord = 0.0;
			IElement1D leadingMemberElement = zoneWrapper.GetBeginElement1D(ref startRelativeCoord, ref startAbsoluteCoord);

			double endRelativeCoord = 0.0;
			double endAbsoluteCoord = 0.0;
			IElement1D endNonLeadingMemberElement = zoneWrapper.GetEndElement1D(ref endRelativeCoord, ref endAbsoluteCoord);
			masterCss = leadingMemberElement.CrossSectionBegin;
			ICrossSection endCss = endNonLeadingMemberElement.CrossSectionEnd;

			// if the sef created with a leader, must be used the swiped crossection, the reinforcement must be shifted.
			// Reinforcement will be set correctly in ReinforcedSection.
			if (masterCss != endCss)
			{
				bool isSwapedCss = false;
				if (attrReinfType != null && attrReinfType.ReinforcementType != null)
				{
					IReinforcementType1D reinforcementType1D = attrReinfType.ReinforcementType as IReinforcementType1D;
					if (reinforcementType1D.CrossSectionId != masterCss.Id || reinforcementType1D.CrossSectionId2 != endCss.Id)
					{
						if (reinforcementType1D.CrossSectionId == endCss.Id && reinforcementType1D.CrossSectionId2 == masterCss.Id)
						{
							ICrossSection swapOper = masterCss;
							masterCss = endCss;
							endCss = swapOper;
							isSwapedCss = true;
						}
					}
				}

				// Calc position in index 0 based on leading Cross-Section.
				
				// compute master length 
				double masterLength = GeomOperation.GetLength(leadingMemberElement.LineSegment);
				
				// absolute position on leader
				double absActPosOnLeaderMaster = leadingMember.Length * relativePositionZoneBegin;
				
				// absolute position original on leader (always counted from zero) 
				double positionBeforeConsiderSwap = leadingMember.Length * actRelPosGr;

				// before + the lenght between master and original begin = > master position (always counted from zero) 
				double posMasterCssOnDesignMember = absActPosOnLeaderMaster - startAbsoluteCoord;
				
				// relative position on master css 
				relativePositionInZone = (positionBeforeConsiderSwap - posMasterCssOnDesignMember) / masterLength;
				// Example: leader length 10, zone begin 0.2, startAbsoluteCoord 0.5, actRelPosGr
				// 0.3 and master length 4 give a master position of 2.0 − 0.5 = 1.5 and
				// relativePositionInZone (3.0 − 1.5) / 4 = 0.375.
				absolutePositionMasterCssOnDesignMember = posMasterCssOnDesignMember;
				
				// the section is computed from the end css then it has to be swapped => /shifted
				if (isSwapedCss)
				{
					// When the cross-sections were swapped, the position is measured from the
					// other end. In the example, 0.375 becomes 0.625 and the absolute position
					// becomes 1.5 + 4 = 5.5.
					relativePositionInZone = 1.0 - relativePositionInZone;
					absolutePositionMasterCssOnDesignMember = absolutePositionMasterCssOnDesignMember + masterLength;
				}
			}

			// With no existing section, a new one is created through a single check project built
			// on the real structural model's container storage. It is tapered, with the
			// interpolation cross-section at 1.0, when the ends differ. Its id is written to the
			// reinforcement type, so a later call can take the id branch.
			if (reinforcedSection == null)
			{
				RcsTDModeler modeler = new RcsTDModeler(tendonDesignerProject.Modeler, null);
				var singleCheckProject = new SingleCheckProject(tendonDesignerProject.RealStructuralModel.ContainerStorage, modeler, tendonDesignerProject.RealStructuralModel.DesignCode, true, null);

				if (masterCss != endCss)
				{
					reinforcedSection = singleCheckProject.SingleCheckFactory.CreateTaperedReinfSection();
					(reinforcedSection as ITaperedReinfSection).InterpolationCss = endCss;
					(reinforcedSection as ITaperedReinfSection).InterpolationCssPos = 1.0;
				}
				else
				{
					reinforcedSection = singleCheckProject.SingleCheckFactory.CreateReinforcedSection();
				}

				// If interpolation set, auto recognize interpolate to parallal parts of reinforcement.
				// reinforcedSection.CrossSection setter is designed for asking before remove the reinforcement if the section are changed (recognize by IdentityIfOnlyCrossSectionChange).
				// If only end Css and master Css are changed then the reinforcement not needs to clean, only interpolation and theirs recognition.
				reinforcedSection.CrossSection = masterCss;
				reinforcedSection.CrossSection.RecalcCharacteristic = true;
				reinforcedSection.AutoRecognizeShapeType(memberData.MemberType);

				// Set Reinforcement Cross-Section Id in Reinforcement Type
				if (attrReinfType != null && attrReinfType.ReinforcementType != null)
				{
					attrReinfType.ReinforcementType.ReinforcementCrossSectionId = reinforcedSection.Id;
					attrReinfType.ReinforcementType.Modify();
				}
			}
			else
			{
				// An existing section has its cross-section and interpolation cross-section reset
				// only when they differ. The shape type is then recognised again and checked
				// against the previous one.
				if (reinforcedSection.CrossSection != masterCss)
				{
					reinforcedSection.CrossSection = masterCss;
				}

				if (reinforcedSection is ITaperedReinfSection && (reinforcedSection as ITaperedReinfSection).InterpolationCss != endCss)
				{
					(reinforcedSection as ITaperedReinfSection).InterpolationCss = endCss;
				}

				ShapeType existingShapeType = reinforcedSection.ShapeType;
				reinforcedSection.AutoRecognizeShapeType(memberData.MemberType);
				reinforcedSection.CheckShapeTypes(rcsProject.ConcreteSetup, null, existingShapeType, true);
			}

			if (reinforcedSection == null)
			{
				return null;
			}

			// The name comes from the reinforcement type; when it is empty, it becomes "<master
			// cross-section name> - <type id>", e.g. "CSS1 - 3".
			reinforcedSection.Name = name;
			if (string.IsNullOrEmpty(reinforcedSection.Name))
			{
				reinforcedSection.Name = masterCss.Name + " - " + reinforcementTypeId.ToString();
			}

#region Proxy
			// The proxy wraps the reinforced section at relativePositionInZone and is registered
			// in rcsProject with its events attached; a null proxy makes the method return null.
			IReinforcedSection proxyReinfSection = ReinfSectionProxyFactory.CreateReinforcedSectionProxy(reinforcedSection, relativePositionInZone);
			if (proxyReinfSection == null)
			{
				return null;
			}

			rcsProject.SingleCheckFactory.AddReinforcedSection(proxyReinfSection);
			proxyReinfSection.AddReinfSectionEvents();
			#endregion
			return proxyReinfSection;
		}

		private static IReinforcedSection GetFakeReinforcedSection(TendonDesignerProjectProxy tendonDesignerProject, SingleCheckProject rcsProject, IConcreteMemberData memberData, DesignMemberPosition designMemberPosition, out double relativePositionInZone, out double absolutePositionMasterCssOnDesignMember, out ICrossSection masterCss)
		{
			// Done by distance.
			double positionOnElem;
			int index;
			// This uses the member position, as the caller does for its own segment lookup.
			if (GeomOperation.GetSegmentAtPosition(designMemberPosition.Member.Geometry, designMemberPosition.MemberPositionRelative, out positionOnElem, out index) == null)
			{
				index = 0;
			}

			IElement1D element1D = designMemberPosition.Member.Elements1D[index];
			var crossSection = element1D.CrossSectionBegin;

			// THE ACTUAL WORKING POSITION
			masterCss = crossSection;
			relativePositionInZone = positionOnElem;
			// The absolute position starts from PositionAbsolute minus MemberPositionAbsolute. The
			// full lengths of the preceding elements and a fraction of the current one are then
			// added. Example: offset 2.0, elements 3.0 and 4.0 long, index 1 and positionOnElem
			// 0.25 give 2.0 + 3.0 + 1.0 = 6.0.
			absolutePositionMasterCssOnDesignMember = designMemberPosition.PositionAbsolute - designMemberPosition.MemberPositionAbsolute;
			for (int i = 0; i <= index; i++)
			{
				// index - index of actual segment.
				double lenght = GeomOperation.GetLength(designMemberPosition.Member.Elements1D[i].LineSegment);
				if (i == index)
				{
					absolutePositionMasterCssOnDesignMember = absolutePositionMasterCssOnDesignMember + (lenght * positionOnElem);
				}
				else
				{
					absolutePositionMasterCssOnDesignMember = absolutePositionMasterCssOnDesignMember + lenght;
				}
			}

			IReinforcedSection reinforcedSection = null;
			// A tapered element gives a section spanning its begin and end cross-sections.
			// Otherwise the nearer end's cross-section is used, e.g. positionOnElem 0.6 picks the
			// end cross-section and 0.5 still picks the begin.
			if (element1D is ITaperedElement)
			{
				reinforcedSection = RcsSectionBuilder.CreateReinforcedSection(element1D.CrossSectionBegin, element1D.CrossSectionEnd);
			}
			else
			{
				ICrossSection cssCreateRS = element1D.CrossSectionBegin;

				// 0.5 is reverse.
				if (Extension.IsGreater(positionOnElem, 0.5, 1e-10))
				{
					cssCreateRS = element1D.CrossSectionEnd;
				}

				reinforcedSection = RcsSectionBuilder.CreateReinforcedSection(cssCreateRS);
			}

			reinforcedSection.CrossSection.RecalcCharacteristic = true;
			reinforcedSection.AutoRecognizeShapeType(memberData.MemberType);
			// Registered the same way as in GetReinforcedSection, except that the proxy position
			// is the position on the element.
			IReinforcedSection proxyReinfSection = ReinfSectionProxyFactory.CreateReinforcedSectionProxy(reinforcedSection, positionOnElem);
			if (proxyReinfSection == null)
			{
				return null;
			}

			// Add and init.
			rcsProject.SingleCheckFactory.AddReinforcedSection(proxyReinfSection);
			proxyReinfSection.AddReinfSectionEvents();
			return proxyReinfSection;
		}
	}
}
