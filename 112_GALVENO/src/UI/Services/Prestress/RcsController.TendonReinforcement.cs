/*
 * Prepares the reinforced section of a check position and fills it with tendons before the
 * prestress calculation. CrossSectionReinforcement reuses, clones or creates the reinforced
 * section held by the position's structural reinforcement attribute, gives it the cross-section
 * found at that position on the member, and clears reinforcement depending on the shape-type
 * check. CreateTendonsOnMaster takes such a section when it is a tapered proxy and computes
 * short-term losses for each tendon with valid geometry. It intersects each tendon with the cut at
 * the position and adds tendons or ducts to the section in local coordinates through a
 * TendonsCssCreator. GetPretensionedCalcData supplies the pretensioned data that the loss
 * calculation needs.
 */
using SyneLin.ConcreteBuilder;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Prestress;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Nodes;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Services.Common;
using CI.Common.CheckMember;
using GALVENO.Services.Linear;
using static GALVENO.Extension;
using GALVENO.TendonDesignerProject.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using CI.ProjectData;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.Nodes.Ec2;
using GALVENO.Services.MemberData.Concrete;
using CI.Common.Prestress;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// It ensures to set cross-section geometry before prestress calculation has run (new design member or member modified)
	/// </summary>
	partial class RcsController
	{
		/// <summary>
		/// Returns the reinforced section for the check position, or null when the relative
		/// position falls on no segment of the member; in that case a PositonOfSectionNotValid
		/// issue is recorded. The attribute's section is looked up by Id in the project container.
		/// If it is not found there, a clone is made against the project's concrete setup,
		/// registered and written back to the attribute. When the attribute is missing, a new one
		/// is attached and a fresh section is created later.
		/// </summary>
		[Obsolete]
		static IReinforcedSection CrossSectionReinforcement(TendonDesignerProjectProxy tendonDesignerProject,
			SingleCheckProject rcsProject, IConcreteMemberData memberData, ICheckPositionOnDesignMember1D checkPosition, IDesignMember designMember,
			IList<INonConformityIssue> importIssues, NonConformityImportItems nonConfImportItems)
		{
			// Get reinforced section
			IContainer<IReinforcedSection> reinfSectionCollection = rcsProject.ContainerStorage.GetContainer<IReinforcedSection>();
			// The cast assumes the check position also implements IMemberAttributes; a null result
			// leads to creating a new attribute below.
			IStructuralReinforcementAttribute structuralAttribute = (checkPosition as IMemberAttributes).GetAttribute<StructuralReinforcementAttribute>();
			IReinforcedSection orignReinfSection = null;
			if (structuralAttribute != null)
			{
				if (structuralAttribute.ReinforcedSection != null)
				{
					bool foundReinfSection = false;
					if (reinfSectionCollection.GetElements().TryGetValue(structuralAttribute.ReinforcedSection.Id, out orignReinfSection))
					{
						// This is a reference comparison, so an element with the same Id but a
						// different instance counts as not found and gets cloned.
						if (orignReinfSection == structuralAttribute.ReinforcedSection)
							foundReinfSection = true;
					}

					if (!foundReinfSection)
					{
						IReinforcedSection reinfSectionToClone = structuralAttribute.ReinforcedSection as IReinforcedSection;
						// A section without a cross-section is not cloned; orignReinfSection is
						// set to null so a new section is created further down.
						if (reinfSectionToClone != null && reinfSectionToClone.CrossSection != null)
						{
							orignReinfSection = reinfSectionToClone.CreateCloneReinfSection(rcsProject.ConcreteSetup);

							rcsProject.SingleCheckFactory.AddReinforcedSection(orignReinfSection);
							structuralAttribute.ReinforcedSection = orignReinfSection;

							// to load existing special components
							orignReinfSection.AddReinfSectionEvents();
						}
						else
						{
							orignReinfSection = null;
						}
					}
					else
					{
						// to load existing special components
						orignReinfSection.AddReinfSectionEvents();
					}
				}
			}
			else
			{
				// The new attribute carries no section, so orignReinfSection stays null and a new
				// section is created after the geometry lookup.
				structuralAttribute = tendonDesignerProject.StructuralModel.CheckStructMemberFactory.CreateStructuralReinforcementAttribute();
				(checkPosition as IMemberAttributes).AddAttribute(structuralAttribute);
				checkPosition.Modify();
			}

			IMember1D member = checkPosition.Member;
			double positionOnSegment;
			int elementNumber;

			// elementNumber selects the element in Elements1D, and positionOnSegment is the place
			// on it used to choose the cross-section.
			if (member.Geometry.GetSegmentAtPosition(checkPosition.RelativePositionOnMember, out positionOnSegment, out elementNumber) == null)
			{
				AddImportNonconformity(importIssues, nonConfImportItems, typeof(PositonOfSectionNotValid).GUID, checkPosition.Name);
				return null;
			}

			tendonDesignerProject.DesignMembersResult[designMember][checkPosition].SingleCheckSection = null; // design member recalculation will add section result
			IElement1D element = member.Elements1D[elementNumber];
			ICrossSection csBegin = element.CrossSectionBegin;
			ICrossSection csEnd = element.CrossSectionEnd;
			ICrossSection csCurrent = csBegin;

			// Tapered elements get a section interpolated at positionOnSegment; other elements
			// snap to the nearer end, so 0.49 takes CrossSectionBegin and 0.5 takes
			// CrossSectionEnd.
			if (element is ITaperedElement)
			{
				csCurrent = CrossSectionInterpolation.InterpolateCrossSection(csBegin, csEnd, false, positionOnSegment);
			}
			else if (positionOnSegment.IsGreaterOrEqual(0.5))
			{
				csCurrent = csEnd;
			}
			else
			{
				csCurrent = csBegin;
			}

			// A missing section is replaced by a new one with no cross-section and an empty name,
			// so the naming step below names it RF plus its Id, e.g. RF5 for Id 5; an existing
			// non-empty name is kept.
			if (orignReinfSection == null)
			{
				orignReinfSection = rcsProject.SingleCheckFactory.CreateReinforcedSection();
				orignReinfSection.CrossSection = null;
				orignReinfSection.Name = string.Empty;
			}

			// to set cross-section before prestress calc.
			if (string.IsNullOrEmpty(orignReinfSection.Name))
				orignReinfSection.Name = $"RF{orignReinfSection.Id}";

			// The cross-section is assigned and flagged for recalculation of its characteristics
			// only when it differs. Both branches then re-recognize the shape type for the member
			// type and check it against the previous one.
			if (orignReinfSection.CrossSection != csCurrent)
			{
				ShapeType originalShapeType = orignReinfSection.ShapeType;
				orignReinfSection.CrossSection = csCurrent;
				orignReinfSection.CrossSection.RecalcCharacteristic = true;
				orignReinfSection.AutoRecognizeShapeType(memberData.MemberType);

				// When CheckShapeTypes accepts the shape against the previous type, only part of
				// the reinforcement is removed and the section data are recalculated; otherwise
				// all reinforcement is deleted.
				if (orignReinfSection.CheckShapeTypes(rcsProject.ConcreteSetup, null, originalShapeType, false))
				{
					// delete unsupported reinforcement
					orignReinfSection.DeleteAllReinforcement(false, false, false, false, true, true);

					// recalculate section data
					orignReinfSection.OnChangeCrossSectionData(null, null, true, true);
				}
				else
				{
					orignReinfSection.DeleteAllReinforcement(true, true, true, true, true, true);
				}
			}
			else
			{
				ShapeType originalShapeType = orignReinfSection.ShapeType;
				orignReinfSection.AutoRecognizeShapeType(memberData.MemberType);

				if (orignReinfSection.CheckShapeTypes(rcsProject.ConcreteSetup, null, originalShapeType, false))
				{
					// delete unuspported reinforcement
					orignReinfSection.DeleteAllReinforcement(false, false, false, false, true, true);

					// recalculate section data
					orignReinfSection.OnChangeCrossSectionData(null, null, true, true);
				}
				else
				{
					orignReinfSection.DeleteAllReinforcement(true, true, true, true, true, true);
				}
			}

			// Every path that reaches here stores the section on the attribute and then calls
			// Modify on the check position.
			structuralAttribute.ReinforcedSection = orignReinfSection;
			checkPosition.Modify();

			return orignReinfSection;
		}

		/// <summary>
		/// Returns the tendon's pretensioned calculation data from the design member's prestressed
		/// attribute, using the project's concrete setup and concrete calc data, or null when the
		/// member has no prestressed attribute.
		/// </summary>
		static IPretensionedCalculationData GetPretensionedCalcData(SingleCheckProject singleCheckProject, IDesignMember designMember, ITendon tendon, TendonDesignerProjectProxy tendonDesignerProject)
		{
			IPrestressedAttribute prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);

			if (prestressedAttribute != null)
			{
				return prestressedAttribute.GetPretensionedCalculationData(
					tendon,
					singleCheckProject.ConcreteSetup,
					tendonDesignerProject.ProjectConcreteCalcData);
			}

			return null;
		}

		/// <summary>
		/// Adds the master design member's tendons and ducts to the given reinforced section at the
		/// master cross-section position. It returns without change unless the section is a
		/// TaperedReinfSectProxy and the design member has a prestressed attribute.
		/// </summary>
		static void CreateTendonsOnMaster(SingleCheckProject rcsProject, DesignMemberPosition designMemberPositionOnMasterCss, TendonDesignerProjectProxy tendonDesignerProject,
			IReinforcedSection reinfSection)
		{
			if (!(reinfSection is TaperedReinfSectProxy))
				return;

			IPrestressedAttribute prestressAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMemberPositionOnMasterCss.DesignMember);
			if (prestressAttr == null)
				return;

			// agingDict maps each permanent prestressing load case to a creep phase k and to the
			// stage time measured from LocalStageTime. k advances only after stages containing
			// such load cases: with stage times 28, 40 and 60, LocalStageTime 7, and prestressing
			// only in the first and third stages, the entries are (1, 21) and (2, 53).
			IDictionary<ILoadCase, Tuple<int, double>> agingDict = new Dictionary<ILoadCase, Tuple<int, double>>();
			int k = 1;

			foreach (IDesignMemberConstructionStage constructionStage in prestressAttr.ConstructionStages)
			{
				IEnumerable<ILoadCase> permPrestressingLoadCases = constructionStage.Stage.LoadCases.Where(lc => lc.IsPermanentPrestressing);
				foreach (ILoadCase prestressingLCase in permPrestressingLoadCases)
				{
					double s = constructionStage.Stage.Time - prestressAttr.LocalStageTime;
					agingDict.Add(prestressingLCase, new Tuple<int, double>(k, s));
				}

				if (permPrestressingLoadCases.Any())
					k++;
			}

			// The local system, point and tangent at the relative position describe the cut; the
			// tangent, turned into a point, and the member point are passed to GetIntersection for
			// each tendon.
			Matrix44 lcsOnPosition = designMemberPositionOnMasterCss.Member.GetLcsOnPositionWithEccentricities(designMemberPositionOnMasterCss.MemberPositionRelative) as Matrix44;
			Point3D positionOnMember = GeomOperation.GetPointOnPolyLine(designMemberPositionOnMasterCss.Member.Geometry, designMemberPositionOnMasterCss.MemberPositionRelative) as Point3D;
			Vector3D tangent = new Vector3D();
			GeomOperation.GetTangent(designMemberPositionOnMasterCss.Member.Geometry, designMemberPositionOnMasterCss.MemberPositionRelative, ref tangent);
			double position;
			int elementNumber;
			designMemberPositionOnMasterCss.Member.Geometry.GetSegmentAtPosition(designMemberPositionOnMasterCss.MemberPositionRelative, out position, out elementNumber);
			ILossesCalculationProvider lossesProvider = new LossesCalculatorProvider();
			TendonsCssCreator tendonGroupCreator = new TendonsCssCreator(tendonDesignerProject.StructuralModel.ContainerStorage);
			// Each pair holds the tendon that is placed and the main tendon it belongs to. Bonded
			// and unbonded tendons pair with themselves, while tendons of a pretensioned group
			// pair with the group.
			IList<Tuple<ITendon, ITendon>> allTendons = new List<Tuple<ITendon, ITendon>>();
			foreach (ITendon tendon in prestressAttr.Tendons)
			{
				if (tendon is IBondedTendon)
					allTendons.Add(new Tuple<ITendon, ITendon>(tendon, tendon));
				else
				{
					// tendon is IPretensionedTendonGroup or IUnbondedTendon
					if (tendon is IPretensionedTendonGroup)
					{
						foreach (ITendon groupTendon in (tendon as IPretensionedTendonGroup).Tendons)
						{
							allTendons.Add(new Tuple<ITendon, ITendon>(groupTendon, tendon));
						}
					}
					else
						allTendons.Add(new Tuple<ITendon, ITendon>(tendon, tendon));
				}
			}

			foreach (var item in allTendons)
			{
				if (!item.Item1.Geometry.IsValid)
					continue;

				ITendonResult tendonResult = null;
				// Code, annex and code type are set only when the project data and calc data are
				// of the Ec and Ec2 types; DeltaAngle always comes from the prestress setup's
				// MaxAngleChange.
				ILossesCalculationSetup losesCalculationSetup = new LossesCalculationSetup();
				if (tendonDesignerProject.ProjectData != null)
				{
					losesCalculationSetup.Code = tendonDesignerProject.ProjectData.Code;

					if (tendonDesignerProject.ProjectData.CodeDependentData is IProjectDataEc)
					{
						losesCalculationSetup.Annex = (tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;

						if (tendonDesignerProject.ProjectConcreteCalcData is IProjectDataConcreteEc2)
						{
							losesCalculationSetup.CodeType = (tendonDesignerProject.ProjectConcreteCalcData as IProjectDataConcreteEc2).CodeType;
						}
					}
				}

				IPrestressSetup prestressSetup = tendonDesignerProject.PrestressSetup;
				losesCalculationSetup.DeltaAngle = prestressSetup.MaxAngleChange;

				IPretensionedCalculationData pretensionedCalcData = GetPretensionedCalcData(rcsProject, designMemberPositionOnMasterCss.DesignMember, item.Item1, tendonDesignerProject);
				// Short-term losses are written into tendonResult. Its intersection with the cut
				// then yields the point, the distance and the losses there, within a 1e-6
				// tolerance.
				lossesProvider.CalculateShorttermLosses(item.Item1 as ITendonCalculationData, pretensionedCalcData, losesCalculationSetup, ref tendonResult);

				IPoint3D interPoint = new Point3D();
				IPoint3D tangentPoint = new Point3D(tangent.DirectionX, tangent.DirectionY, tangent.DirectionZ);

				double oppDist = 0;
				IShortTermLosses[] sLosses = null;

				if (tendonResult.GetIntersection(
					tangentPoint as IPoint3D,
					positionOnMember as IPoint3D,
					ref interPoint,
					ref oppDist,
					ref sLosses, 1e-6))
				{
					if (interPoint != null)
					{
						// additional info
						TendonPosition item2 = new TendonPosition();
						item2.Tendon = item.Item1;
						item2.MainTendon = item.Item2;
						// move start of the tendon to the position
						item2.Losses = GetAverageLosses(sLosses);
						// A point taken from the tendon geometry at the absolute position replaces
						// the intersection point when available; the flag tells whether the
						// relative position is zero.
						IPoint3D startingPoint = item.Item1.Geometry.GetPointOnPosition(designMemberPositionOnMasterCss.PositionAbsolute, designMemberPositionOnMasterCss.MemberPositionRelative.IsZero(1e-9));
						if (startingPoint != null)
							interPoint = startingPoint;

						// The point is moved into the local system at the position, so its Y and Z
						// serve as section coordinates for the creator.
						IPoint3D startingPointLcs = lcsOnPosition.TransformToLCS(interPoint);

						Vector3D tendonVector = (item2.Losses.Point as TendonPoint3D).Vector;
						tendonVector = lcsOnPosition.TransformToLCS(tendonVector).Normalize;

						// Both angles are arcsines of the normalized local tendon direction taken
						// against the unit y and z axes; they are passed to the creator as
						// sloveAlpha and sloveBeta.
						double sloveAlpha = Math.Asin(tendonVector | new Vector3D(0, 1, 0)); // z-axis
						double sloveBeta = Math.Asin(tendonVector | new Vector3D(0, 0, 1)); // y-axis

						Tuple<int, double> tuple;
						// A tendon whose load case is not in agingDict keeps creep phase 1 and an
						// age of prestressing of 0.
						agingDict.TryGetValue(item.Item1.LoadCase, out tuple);

						int creepPhase = 1;
						if (tuple != null)
						{
							item2.AgeOfPrestressing = tuple.Item2;
							creepPhase = tuple.Item1;
						}
						else
							item2.AgeOfPrestressing = 0;

						if (item.Item1 is IBondedTendon)
						{
							// A zero duct diameter is replaced by the tendon material diameter
							// before the tendon and its duct are added.
							if ((item.Item1 as IBondedTendon).Duct.Diameter.IsZero(1e-9))
								(item.Item1 as IBondedTendon).Duct.Diameter = item.Item1.Material.Diameter;

							// Any duct material other than corrugated is passed as smooth.
							MaterialDuct materialDuct = (item.Item1 as IBondedTendon).Duct.Material == MaterialDuct.Corrugated ? MaterialDuct.Corrugated : MaterialDuct.Smooth;

							// add tendon group
							tendonGroupCreator.AddTendonAndDuct(
								startingPointLcs.Y,
								startingPointLcs.Z,
								(item.Item1 as IBondedTendon).Duct.Diameter,
								item.Item1.Material,
								materialDuct,
								(int)item.Item1.NumberOfStrand,
								creepPhase,
								reinfSection,
								3,
								sloveBeta,
								sloveAlpha);
						}
						else
						{
							// Blanketed lengths of the main tendon bound the active part. A loss
							// point before the begin length, or beyond the total length minus the
							// end length, gets only a duct: with begin 0.5, end 0.8 and total
							// length 10, points below 0.5 or above 9.2 take the duct branch.
							double ba = 0d;
							if (item.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
							{
								ba = (item.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin;
							}

							//Not within CS
							bool isWrongPosition = item2.Losses.Point.Position.IsLesser(ba, 1e-6); // blanked length
							double bb = 0d;
							if (item.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
								bb = (item.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd;

							if (!isWrongPosition)
								isWrongPosition = item2.Losses.Point.Position.IsGreater(tendonResult.TotalLength - bb, 1e-6);

							if (isWrongPosition)
							{
								// for pretensioned tendons - duct only to preserve concrete conversion
								bool isInjectionCorrugated = false;
								// The duct uses the strand material diameter and is passed as not
								// corrugated.
								tendonGroupCreator.AddTendonDuct(
									startingPointLcs.Y,
									startingPointLcs.Z,
									item.Item1.Material.Diameter,
									isInjectionCorrugated,
									reinfSection);
							}
							else
							{
								// for pretensioned tendons 
								tendonGroupCreator.AddTendon(startingPointLcs.Y, startingPointLcs.Z, item.Item1.Material, (int)item.Item1.NumberOfStrand, creepPhase, reinfSection, 3, sloveBeta, sloveAlpha);
							}
						}
					}
				}
			}
		}
	}
}
