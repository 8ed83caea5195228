/*
 * Builds the reinforced cross-section and tendon layout used to check a prestressed member at one
 * position, then turns long-term loss results into stresses for each tendon and construction
 * stage. CrossSectionReinforcementForLpt finds the check position at the requested design-member
 * position, or the nearest one with the same cross-section. It then reuses, clones or creates the
 * reinforced section held by that position's reinforcement attribute and fits it to the current
 * cross-section. CreateMapTendonsForLTL cuts every valid tendon with the section plane, computing
 * short-term losses on demand into a cache the caller owns, and adds tendons or ducts to the
 * section. CalculateTendonStageResult calls CreateRcsProjectForLTLLosses, runs the long-term
 * losses and collects the stresses for each tendon and stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.Prestress;
using CI.DataModel;
using GALVENO.Services.Prestress;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using Guid = System.Guid;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using CI.Common.CheckMember;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Services.Concrete.ReinforcedSection;
using MemberPositionRelative = SyneLin.ConcreteBuilder.DesignMemberPosition;
using Tuple = System.Tuple;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.Prestress.TendonDesignerProject;
using SyneLin.StructModel.Libraries.ConstructionStage;
using ConstructionStage = GALVENO.Services.Prestress.ConstructionStage;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Services.NonConformity.Concrete;
using GALVENO.Services.NonConformity;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Controller for RCS. Manage interface for RCS and report result to Prestress GUI. 
	/// </summary>
	internal partial class RcsController
	{
		#region Methods

		#region crossSectionReinforcementForLPT
		/// <summary>
		/// Construct or reconstruct the cross section at a given position
		/// </summary>
		/// <param name="tendonDesignerProject">The tendon designer project.</param>
		/// <param name="rcsProject">The RCS project.</param>
		/// <param name="memberData">The member data.</param>
		/// <param name="position">The position.</param>
		/// <param name="checkMember">The check member.</param>
		/// <returns></returns>
		[Obsolete]
		static IReinforcedSection CrossSectionReinforcementForLpt(TendonDesignerProjectProxy tendonDesignerProject,
			SingleCheckProject rcsProject, IConcreteMemberData memberData, TendonLptPositionItem position,
			ICheckMember checkMember)
		{
			// Only a compound check member is handled; its check positions are searched first for
			// one on the same member at the same relative position, compared with IsEqual's
			// tolerance.
			ICompoundCheckMember1D actualCheckMember = checkMember as ICompoundCheckMember1D;
			ICheckPositionOnDesignMember1D checkPositionOnDesignMember1D = null;


			foreach (var dm in actualCheckMember.CheckPositions.OfType<ICheckPositionOnDesignMember1D>()
				         .Where((dm) => dm.Member == position.DMPosition.Member))
			{
				// The first matching position wins, and the loop stops there.
				if (position.DMPosition.MemberPositionRelative.IsEqual(dm.RelativePositionOnMember))
				{
					checkPositionOnDesignMember1D = dm;
					break;
				}
			}

			IMember1D member = position.DMPosition.Member;

			double positionOnSegmentRelative;
			int segmentNumber;
			// cross-section is not located on a valid segment position
			if (GeomOperation.GetSegmentAtPosition(member.Geometry, position.DMPosition.MemberPositionRelative, out positionOnSegmentRelative, out segmentNumber) == null)
			{
				return null;
			}

			// The segment index is used directly as the element index, so segments and elements
			// must line up one to one.
			IElement1D element = member.Elements1D[segmentNumber];
			ICrossSection crossSectionBegin = element.CrossSectionBegin;
			ICrossSection crossSectionEnd = element.CrossSectionEnd;
			ICrossSection crossSection = crossSectionBegin;
			// A tapered element gets a cross-section interpolated at the segment position. A
			// prismatic element takes the nearer end section: 0.3 gives the begin section, and 0.5
			// or more gives the end section.
			if (element is ITaperedElement)
			{
				crossSection = CrossSectionInterpolation.InterpolateCrossSection(crossSectionBegin, crossSectionEnd, false, positionOnSegmentRelative);
			}
			else
			{
				if (positionOnSegmentRelative.IsGreaterOrEqual(0.5))
				{
					crossSection = crossSectionEnd;
				}
				else
				{
					crossSection = crossSectionBegin;
				}
			}

			// When no check position sits exactly here, and the element is prismatic, the search
			// falls back to other check positions that resolve to the same cross-section object.
			// Of those it keeps the one closest in relative position: for a request at 0.40 with
			// candidates at 0.10 and 0.55, it picks 0.55, because 0.15 is less than 0.30.
			if (checkPositionOnDesignMember1D == null && !(element is ITaperedElement))
			{
				// find the nearest position with the same cross-section

				foreach (var dm in actualCheckMember.CheckPositions.OfType<ICheckPositionOnDesignMember1D>()
					         .Where(dm => dm.RelativePositionOnMember.IsEqual(position.DMPosition.MemberPositionRelative) == false))
				{
					IMember1D member2 = dm.Member;
					double posOnSegRel;
					int fromSegmRel;
					if (GeomOperation.GetSegmentAtPosition(member2.Geometry, dm.RelativePositionOnMember, out posOnSegRel, out fromSegmRel) != null)
					{
						IElement1D element2 = member2.Elements1D[fromSegmRel];
						if (!(element2 is ITaperedElement))
						{
							ICrossSection crossSectionBegin2 = element2.CrossSectionBegin;
							ICrossSection crossSectionEnd2 = element2.CrossSectionEnd;
							ICrossSection crossSection1 = crossSectionBegin2;
							if (posOnSegRel.IsGreaterOrEqual(0.5))
							{
								crossSection1 = crossSectionEnd2;
							}
							else
							{
								crossSection1 = crossSectionBegin2;
							}

							// Cross-sections are compared by reference, not by their values.
							if (crossSection1 == crossSection)
							{
								if (checkPositionOnDesignMember1D == null)
								{
									checkPositionOnDesignMember1D = dm;
								}
								else if (Math.Abs(checkPositionOnDesignMember1D.RelativePositionOnMember - position.DMPosition.MemberPositionRelative) > Math.Abs(dm.RelativePositionOnMember - position.DMPosition.MemberPositionRelative))
								{
									checkPositionOnDesignMember1D = dm;
								}
							}
						}
					}
				}
			}

			// The RCS project's reinforced-section container is looked up by section Id below.
			var reinfSectionContainer = rcsProject.ContainerStorage.GetContainer<IReinforcedSection>();
			IReinforcedSection reinfSectionForCss = null;
			IStructuralReinforcementAttribute reinforcementAttribute = null;
			if (checkPositionOnDesignMember1D != null)
			{
				// The reinforced section built on an earlier call is stored in this attribute on
				// the check position.
				reinforcementAttribute = ((IMemberAttributes)checkPositionOnDesignMember1D).GetAttribute<StructuralReinforcementAttribute>();

				if (reinforcementAttribute != null)
				{
					if (reinforcementAttribute.ReinforcedSection != null)
					{
						bool ok = false;
						// is the RC section from LPT still in the RCS project?
						if (reinfSectionContainer.GetElements().TryGetValue(reinforcementAttribute.ReinforcedSection.Id, out reinfSectionForCss) &&
						    reinfSectionForCss == reinforcementAttribute.ReinforcedSection)
						{
							ok = true;
						}

						if (!ok)
						{
							// if not -> clone it when it has a cross-section, otherwise a new one is created

							if (reinforcementAttribute.ReinforcedSection != null && (reinforcementAttribute.ReinforcedSection as IReinforcedSection).CrossSection != null)
							{
								// The clone is registered in the RCS project, the attribute is
								// repointed to it and its events are attached, so later calls find
								// it in the container.
								reinfSectionForCss = (reinforcementAttribute.ReinforcedSection as IReinforcedSection).CreateCloneReinfSection(rcsProject.ConcreteSetup);
								rcsProject.SingleCheckFactory.AddReinforcedSection(reinfSectionForCss);
								reinforcementAttribute.ReinforcedSection = reinfSectionForCss;
								reinfSectionForCss.AddReinfSectionEvents();
							}
							else
							{
								// A stored section without a cross-section is dropped, and a fresh
								// one is created below.
								reinfSectionForCss = null;
							}
						}
						else
						{
							// A section found in the project still gets its events reattached
							// before it is reused.
							reinfSectionForCss.AddReinfSectionEvents();
						}
					}
				}
				else
				{
					// create the reinforcement attribute
					reinforcementAttribute = tendonDesignerProject.StructuralModel.CheckStructMemberFactory.CreateStructuralReinforcementAttribute();
					((IMemberAttributes)checkPositionOnDesignMember1D).AddAttribute(reinforcementAttribute);
					((IModelItem)checkPositionOnDesignMember1D).Modify();
				}
			}

			if (reinfSectionForCss == null)
			{
				// A new section starts with no cross-section and an empty name, so the naming and
				// cross-section steps below always run for it.
				reinfSectionForCss = rcsProject.SingleCheckFactory.CreateReinforcedSection();
				reinfSectionForCss.CrossSection = null;
				reinfSectionForCss.Name = string.Empty;
			}

			if (string.IsNullOrEmpty(reinfSectionForCss.Name))
			{
				// A default name is made from the Id; Id 12 gives "RF12".
				reinfSectionForCss.Name = $"RF{reinfSectionForCss.Id}";
			}

			// When the cross-section has changed it is assigned and flagged for recalculation, and
			// the shape type is recognised again. If CheckShapeTypes accepts the previous shape
			// type, DeleteAllReinforcement is called with only the hide flags set and the section
			// data is refreshed. Otherwise every deletion flag is set.
			if (reinfSectionForCss.CrossSection != crossSection)
			{
				var currentShapeType = reinfSectionForCss.ShapeType;
				reinfSectionForCss.CrossSection = crossSection;
				reinfSectionForCss.CrossSection.RecalcCharacteristic = true;
				reinfSectionForCss.AutoRecognizeShapeType(memberData.MemberType);
				if (reinfSectionForCss.CheckShapeTypes(rcsProject.ConcreteSetup, null, currentShapeType, false))
				{
					reinfSectionForCss.DeleteAllReinforcement(reinfSection: false,
						steelShapeSection: false, steelGeometry: false, materialGeometry: false, hideReinforcement: true, openHideReinforcementDialog: true);
					var msgNonConform = new NonConformityInSection();
					reinfSectionForCss.OnChangeCrossSectionData(rcsProject.ConcreteSetup, msgNonConform, true, true);
				}
				else
				{
					reinfSectionForCss.DeleteAllReinforcement(reinfSection: true,
						steelShapeSection: true, steelGeometry: true, materialGeometry: true, hideReinforcement: true, openHideReinforcementDialog: true);
				}
			}
			else
			{
				// With an unchanged cross-section, the same shape-type check and the same handling
				// of reinforcement run without reassigning the cross-section.
				var currentShapeType = reinfSectionForCss.ShapeType;
				reinfSectionForCss.AutoRecognizeShapeType(memberData.MemberType);
				if (reinfSectionForCss.CheckShapeTypes(rcsProject.ConcreteSetup, null, currentShapeType, false))
				{
					reinfSectionForCss.DeleteAllReinforcement(reinfSection: false,
						steelShapeSection: false, steelGeometry: false, materialGeometry: false, hideReinforcement: true, openHideReinforcementDialog: true);
					var msgNonConform = new NonConformityInSection();
					reinfSectionForCss.OnChangeCrossSectionData(rcsProject.ConcreteSetup, msgNonConform, true, true);
				}
				else
				{
					reinfSectionForCss.DeleteAllReinforcement(reinfSection: true,
						steelShapeSection: true, steelGeometry: true, materialGeometry: true, hideReinforcement: true, openHideReinforcementDialog: true);
				}
			}

			if (reinforcementAttribute != null)
			{
				// Linking the attribute to the final section lets the next call for this position
				// find and reuse it.
				reinforcementAttribute.ReinforcedSection = reinfSectionForCss;
			}

			// Null comes back only when the position lies on no segment.
			return reinfSectionForCss;
		}
		#endregion

		#region CreateMapTendonsForLTL

		/// <summary>
		/// Adds each tendon that crosses the position to reinfSection and returns the created
		/// tendon bars mapped to their TendonPosition. tendonResultsMap gets every intersected
		/// tendon, including blanketed ones that get only a duct and no bar. tmpTendonResult is a
		/// cache that is read first and then filled.
		/// </summary>
		static IDictionary<ITendonBar, TendonPosition> CreateMapTendonsForLTL(
			SingleCheckProject singleCheckProject,
			MemberPositionRelative position,
			TendonDesignerProjectProxy tendonDesignerProject,
			IDesignMember designMember,
			IReinforcedSection reinfSection,
			IDictionary<ITendon, ITendonResult> tmpTendonResult,
			out IDictionary<ITendon, Tuple<ITendonResult, TendonPosition>> tendonResultsMap)
		{
			if (reinfSection is TaperedReinfSectProxy)
			{
				// A tapered proxy is replaced by a temporary section at this position, and all
				// bars are added to that temporary section.
				reinfSection = (reinfSection as TaperedReinfSectProxy)
					.GetTemporaryReinforcedSectionOnPosition(singleCheckProject.ConcreteSetup);
			}
			// The local coordinate system, eccentricities included, maps intersection points and
			// tendon directions into the section's Y/Z plane.
			Matrix44 lcs = position.Member.GetLcsOnPositionWithEccentricities(position.MemberPositionRelative) as Matrix44;
			var candidatePosition = GeomOperation.GetPointOnPolyLine(position.Member.Geometry, position.MemberPositionRelative) as Point3D;

			Vector3D tangent = new Vector3D();
			// The member tangent at the position serves as the normal of the cutting plane through
			// candidatePosition.
			GeomOperation.GetTangent(position.Member.Geometry, position.MemberPositionRelative, ref tangent);



			IDictionary<ITendonBar, TendonPosition> posItems = new Dictionary<ITendonBar, TendonPosition>();

			posItems.Clear();
			tendonResultsMap = new Dictionary<ITendon, Tuple<ITendonResult, TendonPosition>>();
			double positionOnSegment;
			int segmentNumber;
			GeomOperation.GetSegmentAtPosition(position.Member.Geometry, position.MemberPositionRelative, out positionOnSegment, out segmentNumber);


			ILossesCalculationProvider calculationProv = new LossesCalculatorProvider();
			// load case to Tuple (index of stage)
			IDictionary<ILoadCase, Tuple<int, double>> loadCaseStage = new Dictionary<ILoadCase, Tuple<int, double>>();
			// Stage indices start at 1 and advance only after a stage that has permanent
			// prestressing load cases. With stages A (prestress), B (none) and C (prestress), A
			// gets 1 and C gets 2.
			int index = 1;
			var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
			if (prestressedAttribute != null)
			{
				foreach (var stage in prestressedAttribute.ConstructionStages)
				{
					var lcPs =
						stage.Stage.LoadCases.Where(lc => lc.IsPermanentPrestressing);
					foreach (var loadCase in lcPs)
					{
						// The age is the stage time minus the attribute's LocalStageTime.
						// Dictionary.Add throws if one load case shows up in two stages.
						var age = stage.Stage.Time - prestressedAttribute.LocalStageTime;
						loadCaseStage.Add(loadCase, new Tuple<int, double>(index, age));
					}

					if (lcPs.Any())
					{
						index++;
					}
				}
			}

			TendonsCssCreator tendonCreator = new TendonsCssCreator(tendonDesignerProject.StructuralModel.ContainerStorage);


			// Create list of tendons, if tendons are pretensioned, also TendonGroup and its individual tendons
			var tendons = new List<Tuple<ITendon, ITendon>>();
			// Each entry pairs a tendon with its main tendon. Bonded and other tendons pair with
			// themselves, while a pretensioned group is split into its tendons, each paired with
			// the group, whose geometry supplies the blanketed lengths.
			if (prestressedAttribute != null)
			{
				foreach (var tn in prestressedAttribute.Tendons)
				{
					if (tn is IBondedTendon)
					{
						tendons.Add(new Tuple<ITendon, ITendon>(tn, tn));
					}
					else if (tn is IPretensionedTendonGroup)
					{
						foreach (var tnInside in (tn as IPretensionedTendonGroup).Tendons)
						{
							tendons.Add(new Tuple<ITendon, ITendon>(tnInside, tn));
						}
					}
					else
					{
						tendons.Add(new Tuple<ITendon, ITendon>(tn, tn));
					}
				}
			}


			foreach (var item in tendons)
			{
				// Tendons with invalid geometry are skipped and appear in neither map.
				if (item.Item1.Geometry.IsValid)
				{
					ITendonResult tndResult = null;
					// Short-term losses are computed once per tendon and kept in the caller's
					// dictionary, so repeated calls for other positions reuse them.
					if (!tmpTendonResult.TryGetValue(item.Item1, out tndResult))
					{
						ILossesCalculationSetup setup = new LossesCalculationSetup();

						// Code, annex and code type are set only when project data exist, and the
						// annex only for Eurocode data; DeltaAngle always comes from the prestress
						// setup.
						if (tendonDesignerProject.ProjectData != null)
						{
							setup.Code = tendonDesignerProject.ProjectData.Code;
							if (tendonDesignerProject.ProjectData.CodeDependentData is CI.ProjectData.IProjectDataEc)
							{
								setup.Annex = (tendonDesignerProject.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode;
								if (tendonDesignerProject.ProjectConcreteCalcData is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2)
								{
									setup.CodeType = (tendonDesignerProject.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeType;
								}

							}
						}
						IPrestressSetup prestressSetup = tendonDesignerProject.PrestressSetup;
						setup.DeltaAngle = prestressSetup.MaxAngleChange;
						IPretensionedCalculationData pretensionedCalcData = GetPretensionedCalcData(singleCheckProject, designMember, item.Item1, tendonDesignerProject);
						calculationProv.CalculateShorttermLosses(item.Item1 as ITendonCalculationData, pretensionedCalcData, setup, ref tndResult);

						tmpTendonResult.Add(item.Item1, tndResult);
					}

					IPoint3D intersectedPoint = new Point3D();
					Point3D normalPoint = new Point3D(tangent.DirectionX, tangent.DirectionY, tangent.DirectionZ);
					double offsetFromBegin = 0.0;
					IShortTermLosses[] tendonPoints = null;

					// The tendon result is cut with the plane whose normal is the tangent, using a
					// 1e-6 tolerance; a tendon the plane misses adds nothing.
					if (tndResult.GetIntersection(normalPoint, candidatePosition, ref intersectedPoint, ref offsetFromBegin,
						    ref tendonPoints, 1E-6, false) && intersectedPoint != null)
					{
						// Initialization Tendon Position to RCSProject
						TendonPosition pos = new TendonPosition();
						pos.Tendon = item.Item1;
						pos.MainTendon = item.Item2;
						pos.Losses = GetAverageLosses(tendonPoints);

						// The tendon geometry's own point at the absolute position is preferred
						// when it exists. The flag is true at the member start, where the relative
						// position is zero within 1e-9.
						IPoint3D originIntersectedPoint = item.Item1.Geometry.GetPointOnPosition(position.PositionAbsolute, position.MemberPositionRelative.IsZero(1e-9));

						if (originIntersectedPoint != null)
						{
							intersectedPoint = originIntersectedPoint;
						}

						// The Y and Z of the point in local coordinates become the bar's location
						// in the section.
						IPoint3D transformedPoint = lcs.TransformToLCS(intersectedPoint);

						Vector3D pointVector = (pos.Losses.Point as TendonPoint3D).Vector;
						pointVector = lcs.TransformToLCS(pointVector).Normalize;
						// alpha and beta are the arcsines of the normalised direction combined by
						// | with the local y and z unit vectors; if that value is 0.0998, the
						// angle is about 0.1 rad.
						double alpha = Math.Asin(pointVector | new Vector3D(0, 1, 0));
						double beta = Math.Asin(pointVector | new Vector3D(0, 0, 1));


						Tuple<int, double> loggInfo;
						// A tendon whose load case is in no prestressing stage gets age 0 and
						// logging index 1.
						loadCaseStage.TryGetValue(item.Item1.LoadCase, out loggInfo);

						int loggingIndex = 1;
						if (loggInfo != null)
						{
							pos.AgeOfPrestressing = loggInfo.Item2;
							loggingIndex = loggInfo.Item1;
						}
						else
						{
							pos.AgeOfPrestressing = 0;
						}

						if (item.Item1 is IBondedTendon)
						{
							// A zero duct diameter, within 1e-9, is overwritten on the tendon
							// model itself with the strand material diameter.
							if ((item.Item1 as IBondedTendon).Duct.Diameter.IsZero(1E-9))
							{
								(item.Item1 as IBondedTendon).Duct.Diameter = item.Item1.Material.Diameter;
							}

							// Any duct material other than steel is passed on as plastic.
							var material = (item.Item1 as IBondedTendon).Duct.Material == MaterialDuct.Steel
								? MaterialDuct.Steel
								: MaterialDuct.Plastic;

							tendonCreator.AddTendonAndDuct(transformedPoint.Y,
								transformedPoint.Z,
								(item.Item1 as IBondedTendon).Duct.Diameter,
								item.Item1.Material,
								material,
								(int)item.Item1.NumberOfStrand,
								loggingIndex,
								reinfSection,
								3, beta, alpha, -1);

							// GetLastAddedTendon must run right after the add, so that it returns
							// the bar just created.
							posItems.Add(tendonCreator.GetLastAddedTendon(reinfSection), pos);
						}
						else
						{
							double blanketedLengthBegin = 0.0;
							if (item.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
							{
								blanketedLengthBegin = (item.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin;
							}

							// The blanketed zones lie at both ends of the main tendon. For a total
							// length of 20 with blanketed lengths of 2 and 3, the points 1.5 and
							// 18 fall inside them, while 10 does not.
							bool isOutsideBlanketedLength = pos.Losses.Point.Position.IsLesser(blanketedLengthBegin, 1E-6);

							double blanketedLengthEnd = 0.0;
							if (item.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
							{
								blanketedLengthEnd = (item.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd;
							}
							if (!isOutsideBlanketedLength)
							{
								isOutsideBlanketedLength = pos.Losses.Point.Position.IsGreater(tndResult.TotalLength - blanketedLengthEnd, 1E-6);
							}
							if (isOutsideBlanketedLength)
							{
								// Inside a blanketed zone only a duct of the strand diameter is
								// added, with no bar and no entry in posItems.
								bool isOnTop = false;
								tendonCreator.AddTendonDuct(transformedPoint.Y, transformedPoint.Z,
									item.Item1.Material.Diameter,
									isOnTop, reinfSection, -1);
							}
							else
							{
								tendonCreator.AddTendon(transformedPoint.Y,
									transformedPoint.Z,
									item.Item1.Material, (int)item.Item1.NumberOfStrand,
									loggingIndex,
									reinfSection,
									3, beta, alpha, -1);

								posItems.Add(tendonCreator.GetLastAddedTendon(reinfSection), pos);
							}
						}

						// Each intersected tendon is recorded here, whether or not a bar was
						// added.
						tendonResultsMap.Add(item.Item1, new Tuple<ITendonResult, TendonPosition>(tndResult, pos));
					}
				}
			}

			return posItems;
		}
		#endregion

		/// <summary>
		/// Builds an RCS project for the member, runs the long-term loss calculation on it and
		/// returns one result per tendon and stage. It returns null when no project can be built.
		/// </summary>
		internal IList<ITendonStageResult> CalculateTendonStageResult(IDesignMember designMember, TendonResults tendonResults, IList<IConstructionStage> stages)
		{

			IDictionary<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection, SectionsTendonBars> mapSectionsBars;
			var prj = CreateRcsProjectForLTLLosses(designMember, tendonResults, out mapSectionsBars);
			if (prj == null)
			{
				return null;
			}

			// calculation of long-term losses
			CalculationLongTermLosses(prj);

			// report
			List<Guid> excludedNonConformities = new List<Guid>();
			// Non-conformities with this purpose are never copied into the stage results.
			NoCssComponent cssComponentsOk = new NoCssComponent();
			excludedNonConformities.Add(cssComponentsOk.GetNonConformity().Purpose);


			LossDueElasticConcreteStrainNotCalculated elasticNc = new LossDueElasticConcreteStrainNotCalculated();
			LossDueSequentialPrestressingNotCalculated sequentialNc = new LossDueSequentialPrestressingNotCalculated();

			List<ITendonStageResult> stageResults = new List<ITendonStageResult>();
			foreach (var item in mapSectionsBars)
			{
				// Sections with no results, or no long-term loss result, add nothing.
				var resInSection = prj.ProjectResults.GetResultsInSection(item.Key);
				if (resInSection != null)
				{
					var longtermLosses = resInSection.GetResultByCalculatorId(typeof(LongtermLosses).GUID) as ResLongthermLosses;
					if (longtermLosses != null)
					{

						foreach (var tnd in item.Value.MapBarTendon)
						{
							// The long-term loss entry is matched to the tendon through the value
							// its section tendon carries.
							var losses = longtermLosses.LongTermLosses.FirstOrDefault(l => (l.NdPosition.Tendon as GALVENO.Services.Concrete.ServicePoint.ITendon).Value == tnd.Value);
							if (losses != null)
							{
								Tuple<ConstructionStage, ILocalAxis> axis = null;
								// A tendon needs both its local-axis entry, which gives its own
								// construction stage, and its stored position; otherwise it is
								// skipped.
								item.Value.MapTendonLocalAxis.TryGetValue(tnd.Value, out axis);
								if (axis != null)
								{
									TendonPosition pos;
									item.Value.MapTendonPositions.TryGetValue(tnd.Value, out pos);
									if (pos != null)
									{
										// Results are kept one per tendon and stage, and a
										// repeated pair adds stress to the existing result.
										var result = stageResults.FirstOrDefault(r => r.Tendon == tnd.Value && r.Stage == axis.Item1);
										if (result == null)
										{
											result = new TendonStageResult(tnd.Value, axis.Item1);
											stageResults.Add(result);
										}

										double transformLossTotal = 0.0;
										var ageLossOnStage = losses.LossesAges.FirstOrDefault(ls => ls.StageGUID == axis.Item1.Stage.UniqueID);
										// With no loss entry for the tendon's own stage, a
										// sequential non-conformity is added for bonded tendons
										// and an elastic one for the rest. The section's
										// non-conformities, apart from the excluded ones, are
										// copied, and the stress is the transfer stress with zero
										// long-term loss.
										if (ageLossOnStage == null)
										{
											if (tnd.Value is IBondedTendon)
											{
												result.AddNonconformity(sequentialNc.GetNonConformity());
											}
											else
											{
												result.AddNonconformity(elasticNc.GetNonConformity());
											}

											foreach (var nc in longtermLosses.NonConformityInSection.Items)
											{
												if (excludedNonConformities.Contains(nc.Purpose) == false)
												{
													result.AddNonconformity(nc);
												}
											}

											result.AddStress(pos.Losses.Point, pos.Losses.SigmaTransfer, 0.0);
										}
										else
										{
											double stressTransVal = pos.Losses.SigmaTransfer + ageLossOnStage.SigmaTot;
											double stressLongVal = ageLossOnStage.SigmaTot;
											// The running elastic-loss total starts from the own
											// stage's SigmaE and is added into the stresses of
											// later stages.
											transformLossTotal += ageLossOnStage.SigmaE;

											result.AddStress(pos.Losses.Point, stressTransVal, stressLongVal);
										}

										// Every other age entry, taken in list order, adds its
										// SigmaE to the running total after its own stress is
										// recorded. With a transfer stress of 1200, an own-stage
										// SigmaE of -10 and a next entry with SigmaTot -40, that
										// stage gets 1150 and -50.
										foreach (var lossAge in losses.LossesAges)
										{
											var stageAgeResult = stages.FirstOrDefault(s => s.UniqueID == lossAge.StageGUID);

											if (lossAge.StageGUID != axis.Item1.Stage.UniqueID)
											{
												// An age entry whose stage is not in stages records
												// no stress, but its SigmaE still adds to the
												// running total.
												if (stageAgeResult != null)
												{
													var result2 = stageResults.FirstOrDefault(r => r.Tendon == tnd.Value && stageAgeResult == r.Stage.Stage);
													if (result2 == null)
													{
														result2 = new TendonStageResult(tnd.Value, stageAgeResult);
														stageResults.Add(result2);
													}

													double stressTransVal = pos.Losses.SigmaTransfer + lossAge.SigmaTot + transformLossTotal;
													double stressLongVal = lossAge.SigmaTot + transformLossTotal;
													result2.AddStress(pos.Losses.Point, stressTransVal, stressLongVal);
												}

												transformLossTotal += lossAge.SigmaE;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return stageResults;
		}
		#endregion
	}
}
