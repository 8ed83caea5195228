/*
 * Builds the tendon data for a reinforced cross-section check at one position on a design member,
 * and collects the load-case results that check uses. CreateMapTendons expands the member's
 * prestressed tendons (pretensioned groups into their single tendons) and numbers the construction
 * stages that hold tendon load cases. For each tendon it computes short-term losses, finds where
 * it crosses the section, and adds a bar or duct to the section through TendonsCssCreator,
 * returning a map from each added bar to its TendonPosition. GetAverageLosses merges several loss
 * records at one crossing into one. FillResults calls FillAllResult once per Ec2 result class on
 * one shared list, so each load case is added only once; FillAllResult gets its combinations from
 * GetDangerousListCombi.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.Prestress;
using GALVENO.Concrete.Ec2;
using GALVENO.Concrete.Ec2.ChangeTypesForTendonBars;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProject.Run;
using CI.ReinfSectPresenter;
using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.Results.InternalForces;
using GALVENO.Services;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.ChangeTypesForTendonBars;
using GALVENO.Services.Infos;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress;
using GALVENO.Services.Prestress.TendonBars;
using GALVENO.Services.ReinforcedSection;
using GALVENO.Services.Setup.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Infos;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.ConcreteBuilder.Builder.ChangeTypesForTendonBars;
using SyneLin.ConcreteBuilder.Data;
using SyneLin.ConcreteBuilder.ReinforcedSections.Transformed;
using SyneLin.StressStrain;
using SyneLin.StructModel.Libraries.ConstructionStage;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        /// <summary>
        /// Besides the returned map, it fills listStageTimes with every construction stage and its
        /// age, fills errorOrdering with tendons whose load case is in no stage, and adds
        /// nonconformities to importIssues for tendons with invalid geometry or failed short-term
        /// losses. Tendons that do not cross the section are left out silently.
        /// </summary>
        static IDictionary<ITendonBar, TendonPosition> CreateMapTendons(SingleCheckProject singleCheckProject, DesignMemberPosition designMemberPosition, CheckPosition checkPosition,
            TendonDesignerProjectProxy tendonDesignerProject, IDesignMember designMember, IReinforcedSection reinfSection,
            IList<INonConformityIssue> importIssues, NonConformityImportItems nonConfImportItems,
            double relativePositionInZone, ResultHelper1D resultHelper, out List<Tuple<IConstructionStage, double>> listStageTimes,
        out List<ITendon> errorOrdering)
        {
            // A tapered section is replaced by a temporary section built for this position, and
            // all bars and ducts below are added to that section. The caller's variable is not
            // reassigned, because the parameter is passed by value.
            if (reinfSection is TaperedReinfSectProxy)
            {
                reinfSection = ((TaperedReinfSectProxy)reinfSection).GetTemporaryReinforcedSectionOnPosition(singleCheckProject.ConcreteSetup, null);
            }

            // This local system, which includes eccentricities, later turns the crossing point and
            // the tendon direction into section coordinates, whose Y and Z place the bar in the
            // section.
            Matrix44 mat = designMemberPosition.Member.GetLcsOnPositionWithEccentricities(designMemberPosition.MemberPositionRelative) as Matrix44;
            // The section centre and the member tangent at the same relative position are what
            // GetIntersection uses to find each tendon's crossing.
            Point3D posCenterSectionOnMember = GeomOperation.GetPointOnPolyLine(designMemberPosition.Member.Geometry, designMemberPosition.MemberPositionRelative) as Point3D;
            Vector3D tangentCenterSectionOnMember = new Vector3D();
            GeomOperation.GetTangent(designMemberPosition.Member.Geometry, designMemberPosition.MemberPositionRelative, ref tangentCenterSectionOnMember);

            IDictionary<ITendonBar, TendonPosition> dictTendons = new Dictionary<ITendonBar, TendonPosition>();
            dictTendons.Clear();

            double relativeLenght;
            int segment;
            GeomOperation.GetSegmentAtPosition(designMemberPosition.Member.Geometry, designMemberPosition.MemberPositionRelative, out relativeLenght, out segment);
            GALVENO.Services.Prestress.ILossesCalculationProvider losseCalc = new GALVENO.Services.Prestress.LossesCalculatorProvider();

            // When the member has no prestressed attribute, both lists below stay empty, so the
            // method returns an empty map, yet it still writes the tendon list at the end.
            GALVENO.Services.Prestress.IPrestressedAttribute prestressAttr = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);
            // Item1 is the tendon that is checked and Item2 is its owner in the attribute. They
            // are the same object for bonded and plain tendons, while each tendon of a
            // pretensioned group is paired with its group. Item2 supplies the stage load cases and
            // the blanketed lengths.
            IList<Tuple<ITendon, ITendon>> listTendonInLpt = new List<Tuple<ITendon, ITendon>>();
            if (prestressAttr != null)
            {

                foreach (var tendonInLpt in prestressAttr.Tendons)
                {
                    if (tendonInLpt is IBondedTendon)
                    {
                        listTendonInLpt.Add(new Tuple<ITendon, ITendon>(tendonInLpt, tendonInLpt));
                    }
                    else
                    {
                        if (tendonInLpt is IPretensionedTendonGroup)
                        {
                            foreach (var tendon in (tendonInLpt as IPretensionedTendonGroup).Tendons)
                            {
                                listTendonInLpt.Add(new Tuple<ITendon, ITendon>(tendon, tendonInLpt));
                            }
                        }
                        else
                        {
                            listTendonInLpt.Add(new Tuple<ITendon, ITendon>(tendonInLpt, tendonInLpt));
                        }
                    }
                }
            }

            //get Attach Time and stages          

            bool isFirstTime = true;
            // Holds the time of the earliest stage, so that ages are measured from the first
            // stage.
            double onStartTimeDifference = 0;
            listStageTimes = new List<Tuple<IConstructionStage, double>>();

            // Load cases come from the owner tendons, so a pretensioned group contributes its own
            // load case once.
            var tendonLoadCases = listTendonInLpt.Select(t => t.Item2.LoadCase).Distinct();

            // Maps each tendon load case to its stage number and its age at prestressing.
            IDictionary<ILoadCase, Tuple<int, double>> stageTimes = new Dictionary<ILoadCase, Tuple<int, double>>();

            // Stage numbers start at 1 and advance only after a stage that holds a tendon load
            // case. With stages A (none), B (LC1) and C (LC2), LC1 gets 1 and LC2 gets 2.
            int stageNumber = 1;
            if (prestressAttr != null)
            {
                foreach (var attachTime in prestressAttr.ConstructionStages.OrderBy(stage => stage.Stage.Time))
                {
                    if (isFirstTime)
                    {
                        onStartTimeDifference = attachTime.Stage.Time;
                    }

                    var listLCP = attachTime.Stage.LoadCases.Where(lp => tendonLoadCases.Contains(lp));
                    foreach (var loadCase in listLCP)
                    {
                        // With a first stage at 5, LocalStageTime 2 and this stage at 30, the age
                        // is 30 - 2 - 5 = 23.
                        double diff = attachTime.Stage.Time - prestressAttr.LocalStageTime - onStartTimeDifference;
                        // Dictionary.Add throws if the same tendon load case is found in two
                        // stages.
                        stageTimes.Add(loadCase, new Tuple<int, double>(stageNumber, diff));
                    }

                    if (listLCP.Any())
                    {
                        stageNumber++;
                    }

                    // Every stage is recorded here, including stages without tendon load cases.
                    // The first one is always given age 0, and later ones use the same formula as
                    // above.
                    double currentLcpStageTime = isFirstTime ? 0 : attachTime.Stage.Time - prestressAttr.LocalStageTime - onStartTimeDifference;
                    listStageTimes.Add(new Tuple<IConstructionStage, double>(attachTime.Stage, currentLcpStageTime));

                    isFirstTime = false;
                }
            }

            List<ITendon> listNonDefoTendon = new List<ITendon>();

            // Bars and ducts are added to the section through this creator. GetLastAddedTendon
            // returns the bar added most recently, so each add must be read back before the next
            // add.
            GALVENO.Services.Concrete.ReinforcedSection.TendonsCssCreator tdc = new GALVENO.Services.Concrete.ReinforcedSection.TendonsCssCreator(tendonDesignerProject.StructuralModel.ContainerStorage);

            errorOrdering = new List<ITendon>();

            foreach (var tendonTuple in listTendonInLpt)
            {
                // A tendon with invalid geometry is reported as a nonconformity and skipped.
                if (!tendonTuple.Item1.Geometry.IsValid)
                {
                    AddImportNonconformity(importIssues, nonConfImportItems, typeof(TendonGeometryNotValid).GUID, tendonTuple.Item1.Name);
                    continue;
                }
                GALVENO.Services.Prestress.ITendonResult tendonResult = null;

                // A fresh loss setup is made for each tendon. Code, annex and code type are copied
                // only when the project data and the Ec2 data types are present, and otherwise
                // keep the setup's defaults.
                GALVENO.Services.Prestress.ILossesCalculationSetup losseSetup = new GALVENO.Services.Prestress.LossesCalculationSetup();

                if (tendonDesignerProject.ProjectData != null)
                {
                    losseSetup.Code = tendonDesignerProject.ProjectData.Code;
                    if (tendonDesignerProject.ProjectData.CodeDependentData is IProjectDataEc)
                    {
                        losseSetup.Annex = (tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
                        if (tendonDesignerProject.ProjectConcreteCalcData is IProjectDataConcreteEc2)
                        {
                            losseSetup.CodeType = (tendonDesignerProject.ProjectConcreteCalcData as IProjectDataConcreteEc2).CodeType;
                        }
                    }
                }

                var prestressSetup = tendonDesignerProject.PrestressSetup;

                losseSetup.DeltaAngle = prestressSetup.MaxAngleChange;

                var pretCalcData = GetPretensionedCalcData(singleCheckProject, designMember, tendonTuple.Item1, tendonDesignerProject);

                // Losses are computed for Item1, so each tendon of a group is handled on its own.
                // tendonResult is created by this call through the ref argument.
                losseCalc.CalculateShorttermLosses(tendonTuple.Item1 as GALVENO.Services.Prestress.ITendonCalculationData, pretCalcData, losseSetup, ref tendonResult);

                // When the short-term losses do not come out OK, the tendon is reported as a
                // nonconformity and skipped.
                if (tendonResult.ResultSTL != CheckResult.OK)
                {
                    AddImportNonconformity(importIssues, nonConfImportItems, typeof(TendonStlError).GUID, tendonTuple.Item1.Name);
                    continue;
                }
                IPoint3D intersection = new Point3D();
                // The tangent's components are wrapped in a point and passed, together with the
                // section centre, to GetIntersection. It returns the crossing point, a distance
                // and the loss records found there.
                IPoint3D intersectionTest = new Point3D(tangentCenterSectionOnMember.DirectionX, tangentCenterSectionOnMember.DirectionY, tangentCenterSectionOnMember.DirectionZ);
                double distance = 0;
                GALVENO.Services.Prestress.IShortTermLosses[] lossesAvarege = null;

                if (tendonResult.GetIntersection(intersectionTest, posCenterSectionOnMember, ref intersection, ref distance, ref lossesAvarege))
                {
                    // A crossing reported as found but with a null point is skipped without any
                    // nonconformity.
                    if (intersection == null)
                    {
                        continue;
                    }
                    TendonPosition tendPos = new TendonPosition();
                    tendPos.Tendon = tendonTuple.Item1;
                    tendPos.MainTendon = tendonTuple.Item2;

                    Vector3D losVector = new Vector3D();

                    var calcOptions = resultHelper.CalculationType;

                    // Each of the three named calculation types averages the losses and takes the
                    // tendon direction from the loss point's vector. Only TimeBased also builds
                    // the force history, with one entry per stage.
                    switch (calcOptions)
                    {
                        case CalculationType.PositionBased:
                            tendPos.Losses = GetAverageLosses(lossesAvarege);
                            losVector = ((tendPos.Losses.Point as TendonPoint3D).Vector);
                            break;
                        case CalculationType.TimeBased:
                            tendPos.Losses = GetAverageLosses(lossesAvarege);
                            losVector = ((tendPos.Losses.Point as TendonPoint3D).Vector);

                            tendPos.ForceOnAges = new List<Tuple<double, double>>();
                            var tendonForceCurve = resultHelper.TendonForces;

                            foreach (var stage in listStageTimes)
                            {
                                double forceInSection = 0;
                                if (tendonForceCurve != null)
                                {
                                    var listValuepositions = tendonForceCurve.GetTendonForces(tendPos.Tendon, stage.Item1);
                                    if (listValuepositions != null)
                                    {
                                        // Force is the strand count times the curve value at the
                                        // loss position, divided by the tendon area. For example,
                                        // 3 strands, a value of 450 and an area of 150 give 9.
                                        forceInSection = ((double)tendPos.Tendon.NumberOfStrand) * GetValueOnPosition(listValuepositions, tendPos.Losses.Point.Position) / tendPos.Tendon.Area;
                                        // A zero value after an earlier entry repeats the previous
                                        // force. If the first stage gives 9 and the next gives 0,
                                        // both are recorded as 9.
                                        if (forceInSection.IsZero(1e-9) && tendPos.ForceOnAges.Any())
                                        {
                                            forceInSection = tendPos.ForceOnAges.Last().Item2;
                                        }
                                    }
                                }
                                // Ages come from listStageTimes, and the force stays 0 when there
                                // is no force curve or the curve has no values for the stage.
                                tendPos.ForceOnAges.Add(new Tuple<double, double>(stage.Item2, forceInSection));
                            }
                            break;
                        case CalculationType.LTloss:
                            tendPos.Losses = GetAverageLosses(lossesAvarege);
                            losVector = ((tendPos.Losses.Point as TendonPoint3D).Vector);
                            break;
                        default:
                            break;
                    }

                    // When the tendon geometry gives a point at the member's absolute position,
                    // that point replaces the crossing. The flag is true only at the start of the
                    // member.
                    var desmemBeginPos = tendonTuple.Item1.Geometry.GetPointOnPosition(designMemberPosition.PositionAbsolute, designMemberPosition.MemberPositionRelative.IsZero(1e-9));
                    if (desmemBeginPos != null)
                    {
                        intersection = desmemBeginPos;
                    }

                    IPoint3D localCenter = mat.TransformToLCS(intersection);
                    // The direction is normalized after the transform, so the products below lie
                    // in [-1, 1] and Math.Asin is defined. A tendon running along the local X axis
                    // gets 0 for both angles.
                    losVector = mat.TransformToLCS(losVector).Normalize;
                    double yAngle = Math.Asin(losVector | new Vector3D(0, 1, 0));
                    double zAngle = Math.Asin(losVector | new Vector3D(0, 0, 1));

                    Tuple<int, double> listStages = null;
                    // The lookup uses Item1's load case. A tendon whose load case is in no stage
                    // goes to errorOrdering and is then treated as prestressed at age 0 in stage
                    // 1.
                    if (!stageTimes.TryGetValue(tendonTuple.Item1.LoadCase, out listStages))
                    {
                        errorOrdering.Add(tendonTuple.Item1);
                    }
                    int stageNumberCS = 1;
                    if (listStages != null)
                    {
                        tendPos.AgeOfPrestressing = listStages.Item2;
                        stageNumberCS = listStages.Item1;
                    }
                    else
                    {
                        tendPos.AgeOfPrestressing = 0;

                    }

                    if (tendonTuple.Item1 is IBondedTendon)
                    {
                        // A zero duct diameter is overwritten on the tendon's own duct with the
                        // material diameter, so the change stays on the model object.
                        if (((tendonTuple.Item1 as IBondedTendon).Duct.Diameter).IsZero(1e-9))
                        {
                            (tendonTuple.Item1 as IBondedTendon).Duct.Diameter = tendonTuple.Item1.Material.Diameter;
                        }

                        // Any duct material other than steel is passed as plastics.
                        var materialDuc = (tendonTuple.Item1 as IBondedTendon).Duct.Material == MaterialDuct.Steel ? MaterialDuct.Steel : MaterialDuct.Plastics;

                        tdc.AddTendonAndDuct(localCenter.Y, localCenter.Z, (tendonTuple.Item1 as IBondedTendon).Duct.Diameter, tendonTuple.Item1.Material, materialDuc, (int)tendonTuple.Item1.NumberOfStrand, stageNumberCS, reinfSection, 3, zAngle, yAngle);
                        // Only bars added here and at the plain-tendon branch below go into the
                        // returned map.
                        dictTendons.Add(tdc.GetLastAddedTendon(reinfSection), tendPos);
                    }
                    else
                    {
                        double begin = 0;
                        // Blanketed lengths are taken from the owner's source geometry, so a
                        // group's lengths apply to each of its tendons. Without blanketing both
                        // lengths stay 0.
                        if (tendonTuple.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
                        {
                            begin = (tendonTuple.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin;
                        }

                        bool isZeroOnBegin = tendPos.Losses.Point.Position.IsLesser(begin, 1e-6);

                        double end = 0;
                        if (tendonTuple.Item2.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
                        {
                            end = (tendonTuple.Item2.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd;
                        }

                        if (!isZeroOnBegin)
                        {
                            // The flag is also set near the far end. With a total length of 20, a
                            // begin of 1.5 and an end of 2, any position below 1.5 or above 18
                            // sets it.
                            isZeroOnBegin = tendPos.Losses.Point.Position.IsGreater(tendonResult.TotalLength - end, 1e-6);
                        }

                        if (isZeroOnBegin)
                        {
                            bool isDefo = false;
                            // Inside a blanketed length only a duct of the material diameter is
                            // added, and no map entry is made for it.
                            tdc.AddTendonDuct(localCenter.Y, localCenter.Z, tendonTuple.Item1.Material.Diameter, isDefo, reinfSection);
                        }
                        else
                        {
                            tdc.AddTendon(localCenter.Y, localCenter.Z, tendonTuple.Item1.Material, (int)tendonTuple.Item1.NumberOfStrand, stageNumberCS, reinfSection, 3, zAngle, yAngle);
                            dictTendons.Add(tdc.GetLastAddedTendon(reinfSection), tendPos);
                        }
                    }
                }
            }
            // The tendon list is stored on the design member's result for this check position,
            // keyed by the position data cast to ICheckPositionOnDesignMember1D.
            tendonDesignerProject.DesignMembersResult[designMember][(checkPosition.Data as ICheckPositionOnDesignMember1D)].TendonsInLpt = listNonDefoTendon;
            return dictTendons;
        }

        /// <summary>
        /// Returns null for a null or empty array, and the same instance for a single record. With
        /// more records it starts from a clone of the first and clones its point, so editing the
        /// vector leaves the first record's point untouched.
        /// </summary>
        private static IShortTermLosses GetAverageLosses(IShortTermLosses[] losses)
        {
            if (losses == null || losses.Length < 1)
            {
                return null;
            }

            if (losses.Length == 1)
            {
                return losses[0];
            }

            ShortTermLosses ret = ((ICloneable)losses[0]).Clone() as ShortTermLosses;
            ret.Point = ((ICloneable)losses[0].Point).Clone() as ITendonPoint3D;

            (ret.Point as TendonPoint3D).Vector = (ret.Point as TendonPoint3D).Vector.Normalize;

            // Directions are averaged by adding unit vectors and normalizing again: (1,0,0) and
            // (0,1,0) give about (0.707,0.707,0). Scalar fields are summed here and divided below.
            for (int i = 1; i < losses.Length; i++)
            {
                (ret.Point as TendonPoint3D).Vector = ((ret.Point as TendonPoint3D).Vector + (losses[i].Point as TendonPoint3D).Vector.Normalize).Normalize;
                ret.Friction += losses[i].Friction;
                ret.AnchorageSet += losses[i].AnchorageSet;
                ret.Relaxation += losses[i].Relaxation;
                ret.DeforStressingBed += losses[i].DeforStressingBed;
                ret.ChangeTemperature += losses[i].ChangeTemperature;
                ret.SigmaAfterRelaxation += losses[i].SigmaAfterRelaxation;
                ret.SigmaTransfer += losses[i].SigmaTransfer;
                ret.EpsilonTransfer += losses[i].EpsilonTransfer;
                ret.EpsilonRelaxationToBePassed += losses[i].EpsilonRelaxationToBePassed;
                ret.SigmaRelaxationToBePassed += losses[i].SigmaRelaxationToBePassed;
                ret.SigmaRelaxationPassed += losses[i].SigmaRelaxationPassed;
            }

            // Only the fields listed here are averaged: friction 10 and 20 give 15. Every other
            // field keeps the first record's value.
            ret.Friction /= losses.Length;
            ret.AnchorageSet /= losses.Length;
            ret.Relaxation /= losses.Length;
            ret.DeforStressingBed /= losses.Length;
            ret.ChangeTemperature /= losses.Length;
            ret.SigmaAfterRelaxation /= losses.Length;
            ret.SigmaTransfer /= losses.Length;
            ret.EpsilonTransfer /= losses.Length;
            ret.EpsilonRelaxationToBePassed /= losses.Length;
            ret.SigmaRelaxationToBePassed /= losses.Length;
            ret.SigmaRelaxationPassed /= losses.Length;

            return ret;
        }

        /// <summary>
        /// With no result helper, it returns all linear combinations of the result class. Otherwise
        /// it asks for the dangerous combinations of this check position's section and returns that
        /// section's entry, or an empty list when there is none.
        /// </summary>
        internal static IList<CombiDescription> GetDangerousListCombi(IStructuralModel structuralModel, SyneLin.ConcreteBuilder.Builder.CheckPosition checkPosition, TypeResults typeresult, IResultClass resultClass, ResultHelper1D resultHelper)
        {
            if (resultHelper == null)
            {
                return structuralModel.GetDangerousCombiProvider().GetLinearCombinations(structuralModel.ContainerStorage, resultClass);
            }
            IMember1DSection sect = checkPosition.Member1DSection;

            var tuple = structuralModel.GetDangerousCombiProvider().GetDangerousCombinations(structuralModel, resultHelper.ResultStorage, resultHelper.ResultsSettings, new List<IMember1DSection>() { sect }, resultClass, resultHelper.DangerousCombiSetup);
            if (tuple != null)
            {
                var items = tuple.FirstOrDefault(item => item.Item1 == sect).Item2;
                if (items != null)
                {
                    return items.ToList();
                }
            }
            return new List<CombiDescription>();
        }

        /// <summary>
        /// The overload for several members returns the provider's result as it is, without the
        /// empty-list fallback.
        /// </summary>
        internal static IList<CombiDescription> GetDangerousListCombi(IStructuralModel structuralModel, IList<IModelItem> members, TypeResults typeresult,
                                                                     IResultClass resultClass, ResultHelper1D resultHelper)
        {
            if (resultHelper == null)
            {
                return structuralModel.GetDangerousCombiProvider().GetLinearCombinations(structuralModel.ContainerStorage, resultClass);
            }
            return structuralModel.GetDangerousCombiProvider().GetDangerousCombinations(structuralModel, resultHelper.ResultStorage, resultHelper.ResultsSettings, members, resultClass, resultHelper.DangerousCombiSetup);
        }

        /// <summary>
        /// Returns without adding anything when the result class is null or there are no dangerous
        /// combinations. For each load case with a nonzero coefficient that is not yet in
        /// listResults, it adds one item holding that coefficient. That item's internal force comes
        /// from the model results of this member, picked at the absolute position and transformed
        /// for that position on the member.
        /// </summary>
        public static void FillAllResult(TendonDesignerProjectProxy tendonDesignerProject, IList<ResultCombiItem> listResults,
            IResultClass resultClass, ResultHelper1D resultHelper, DesignMemberPosition designMemberPosition, CheckPosition checkPosition, IDesignMember designMember)
        {
            var member = designMemberPosition.Member;
            var positionAbsolute = designMemberPosition.MemberPositionAbsolute;

            if (resultClass == null)
            {
                return;
            }
            var dangCombi = RcsController.GetDangerousListCombi(tendonDesignerProject.StructuralModel, checkPosition, TypeResults.ECtypeResultMVNt, resultClass, resultHelper);
            if (dangCombi == null || !dangCombi.Any())
            {
                return;
            }

            foreach (var dc in dangCombi.Select(dc => dc.CombiRule))
            {
                foreach (var ci in dc)
                {
                    if (ci.LcCoeff.IsZero(1e-9f))
                    {
                        continue;
                    }

                    // Duplicates are skipped by load case, so the first nonzero coefficient found
                    // is kept. If combinations 1.35·G and 1.0·G both occur, only the 1.35 item is
                    // added.
                    if (listResults.FirstOrDefault(item => item.Item.LoadCase == ci.Lc) != null)
                    {
                        continue;
                    }

                    ResultCombiItem resitem = new ResultCombiItem();
                    resitem.Item = tendonDesignerProject.StructuralModel.LoadingFactory.CreateCombiItem();
                    resitem.Item.LoadCase = ci.Lc;
                    resitem.Item.Coeff = ci.LcCoeff;

                    IDictionary<int, IList<InternalForcePosition>> modelResults = null;

                    tendonDesignerProject.Modeler.GetResult(resitem.Item.LoadCase, new List<IMember1D>() { member }, out modelResults);
                    IList<InternalForcePosition> forcesOnPositionList = null;

                    if (modelResults != null)
                    {
                        // When the model has no results for the member's Id, the list stays null
                        // and is passed on that way.
                        modelResults.TryGetValue(member.Id, out forcesOnPositionList);
                    }

                    resitem.InternalForce = TransformationForceByPosition(GetInternalForceByPosition(forcesOnPositionList, positionAbsolute, GeomOperation.GetLength(member.Geometry)), positionAbsolute, member);

                    listResults.Add(resitem);
                }
            }
        }

        /// <summary>
        /// Six result classes are handled in a fixed order, and a class that is missing is passed
        /// as null, so it adds nothing. Because the list is shared, a load case already added from
        /// Ec2Lcc keeps that coefficient even if a later class has it with another one.
        /// </summary>
        private static IList<ResultCombiItem> FillResults(TendonDesignerProjectProxy tendonDesignerProject,
            IDictionary<TypeResultsClass, IResultClass> resultClasses, ResultHelper1D resultHelper,
            DesignMemberPosition designMemberPosition, CheckPosition checkPosition, IDesignMember designMember)
        {
            IList<ResultCombiItem> listResults = new List<ResultCombiItem>();

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2Lcc) ? resultClasses[TypeResultsClass.Ec2Lcc] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2SLSrare) ? resultClasses[TypeResultsClass.Ec2SLSrare] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2SLSfreq) ? resultClasses[TypeResultsClass.Ec2SLSfreq] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2Lc1tol2) ? resultClasses[TypeResultsClass.Ec2Lc1tol2] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2Lcp) ? resultClasses[TypeResultsClass.Ec2Lcp] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            FillAllResult(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ec2Lcq) ? resultClasses[TypeResultsClass.Ec2Lcq] : null,
                        resultHelper, designMemberPosition, checkPosition, designMember);

            return listResults;
        }
    }
}
