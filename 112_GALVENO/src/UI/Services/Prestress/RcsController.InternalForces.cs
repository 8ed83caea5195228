/*
 * Converts analysis results and tendon data into the inputs of a concrete section stress check.
 * Combination results are summed into one internal force per check combination, and member force
 * diagrams are interpolated at a requested position. Tendon bars become prestressing and
 * anchorage-zone loads that refill the staged section's TendonStress list; which loads are added
 * depends on the result helper's calculation type. Construction stages are turned into a time
 * axis, which is reused from or appended to the member data's TimeAxisList, and its index is
 * returned. Import nonconformities are gathered into one list entry per guid, and scalar values
 * are interpolated by position.
 */
using GALVENO.Analysis;
using CI.Common;
using CI.Common.CheckMember;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Lib.Concrete.CrackWidthAndDecompression.ECS;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PrestressCalculations;
using GALVENO.ProjectUI;
using GALVENO.Results;
using GALVENO.Results.Checker;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.AnchorageLengths;
using GALVENO.Services.Concrete.CrackWidthAndDecompression;
using GALVENO.Services.Concrete.Deflection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.StiffnessSection;
using GALVENO.Services.MemberData.BuilderHelper;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Concrete;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Resources.Core;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;
using SyneLin.ConcreteBuilder.Input;
using PrideZa.Diagnostics;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject.StagedCalc;
using ICombiItem = GALVENO.StructModel.Loading.ICombiItem;
using IStagedCalc = GALVENO.Concrete.SingleCheckProject.StagedCalc.IStagedCalc;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        #region Converting for stress-check 

        /// <summary>
        /// Produces one CheckCombiInternalForces1D per check combination, in the order of
        /// listCheckCombi, pairing each combination with its summed force from GetInternalForce; an
        /// empty input gives an empty list.
        /// </summary>
        private static IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombiInternalForces1D> GetListCheckCombiInternalForces(IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi> listCheckCombi, IList<ResultCombiItem> listResults)
        {
            IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombiInternalForces1D> listCheckCombiInternalForces1d = new List<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombiInternalForces1D>();
            foreach (GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi checkCombi in listCheckCombi)
            {
                CI.Common.InternalForce internalForce = RcsController.GetInternalForce(checkCombi, (IList<ResultCombiItem>)listResults);
                listCheckCombiInternalForces1d.Add(new GALVENO.Concrete.SingleCheckProject.Builder.CheckCombiInternalForces1D(checkCombi, internalForce));
            }
            return listCheckCombiInternalForces1d;
        }

        /// <summary>
        /// Starts from a zero force and adds each matching result scaled by its item coefficient.
        /// For example, items with coefficients 1.35 and 1.5 whose results carry N = -100 and N =
        /// -20 give N = -165. A combination whose items match no result returns the zero force.
        /// </summary>
        private static InternalForce GetInternalForce(GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi combination, IList<ResultCombiItem> listResults)
        {
            InternalForce internalForce = new InternalForce();
            using (IEnumerator<ICombiItem> enumerator = combination.Items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var combiItem = enumerator.Current;
                    // Permanent prestressing load cases are skipped, so their results never enter
                    // the summed force.
                    if (!combiItem.LoadCase.IsPermanentPrestressing)
                    {
                        // Only the first result that satisfies MatchesCombiItem is used; further
                        // matches for the same item are ignored, and an item with no match adds
                        // nothing.
                        ResultCombiItem listResult = listResults.FirstOrDefault(res => MatchesCombiItem(res, combiItem));
                        if (listResult != null)
                        {
                            // AddAssign accumulates into the running force, so the order of items
                            // does not change the sum.
                            internalForce.AddAssign(listResult.InternalForce.Multiply(combiItem.Coeff));
                        }
                    }
                }
            }
            return internalForce;
        }

        /// <summary>
        /// Rebuilds the tendon loads of one staged section: the TendonStress list is cleared and
        /// then refilled for every tendon bar of tendonLayers that has a TendonPosition in
        /// mapTendons. stagedCase must be a StagedSection, because each access casts it with as and
        /// uses the result directly. Bars that are not tendons, or that are not in mapTendons, get
        /// no load. A CalculationType other than the three handled cases adds nothing after the
        /// clear.
        /// </summary>
        private static void TendonLoad(SingleCheckProject rcsProject,
            IList<GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase> tendonLayers,
            IDictionary<GALVENO.Services.Concrete.ReinforcedSection.ITendonBar, TendonPosition> mapTendons,
            GALVENO.Services.Concrete.ServicePoint.IStagedSection stagedCase,
            IDictionary<GALVENO.StructModel.Structure.ITendon, TendonLptMap> mapTendonLpt,
            ResultHelper1D resultHelper)
        {
            (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Clear();
            foreach (GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase reinfBarsGroup in (IEnumerable<GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase>)tendonLayers)
            {
                foreach (GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase reinfBar in reinfBarsGroup.Bars)
                {
                    if (reinfBar is GALVENO.Services.Concrete.ReinforcedSection.ITendonBar)
                    {
                        TendonPosition position = null;
                        // The map is keyed by the bar object itself, so a tendon bar that is
                        // absent from mapTendons is skipped silently.
                        if (mapTendons.TryGetValue(reinfBar as GALVENO.Services.Concrete.ReinforcedSection.ITendonBar, out position))
                        {
                            switch (resultHelper.CalculationType)
                            {
                                // StressCalculation always adds one force load carrying the
                                // short-term losses at the prestressing age. It then adds at most
                                // one anchorage-zone load: the beginning is tried first, and the
                                // end only when the beginning gives no result on Lbpd.
                                case CalculationType.StressCalculation:
                                    IShortTermLosses losses = position.Losses;
                                    Concrete.SingleCheckProject.InputLoadInComponent loadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                    {
                                        Components = new CI.DataModel.ElementBase[1],
                                        LoadImpulse = (object)new Concrete.SingleCheckProject.InputLoadLosses()
                                        {
                                            ShortTermLosses = losses
                                        },
                                        CombiType = CombinationType.Prestressing,
                                        LoadType = LoadType.Force,
                                        LoadDistribution = LoadDistribution.Concentrated,
                                        Time = position.AgeOfPrestressing,
                                    };
                                    // The single component is the tendon bar, which ties the load
                                    // to this bar in the section.
                                    loadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                    (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)loadInComponent);
                                    TendonLptMap tendonLptMap;
                                    // A null mapTendonLpt, or a tendon without an entry, leaves
                                    // only the losses load for this bar.
                                    if (mapTendonLpt != null && mapTendonLpt.TryGetValue(position.Tendon, out tendonLptMap))
                                    {
                                        // The beginning is evaluated at the position of the losses
                                        // point, with positive infinity as the last argument; a
                                        // null result counts the same as not being on Lbpd.
                                        TendonLptResult tendonLptResult = tendonLptMap.BeginingResult(rcsProject.ConcreteSetup, position.Losses.Point.Position, double.PositiveInfinity);
                                        if (tendonLptResult != null && tendonLptResult.IsOnLbpd)
                                        {
                                            loadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = (object)new Concrete.SingleCheckProject.InputLoadAnchorageZone()
                                                {
                                                    // The anchorage data takes the transfer stress from
                                                    // the losses stored at the map's beginning position,
                                                    // not from the current bar's position.
                                                    Data = (GALVENO.Services.Concrete.AnchorageLengths.IAnchorageZoneData)tendonLptResult.CreateData(tendonLptMap.Begining.TendonPosition.Losses.SigmaTransfer),
                                                    Position = tendonLptResult.X
                                                },
                                                CombiType = CombinationType.Prestressing,
                                                LoadType = LoadType.AnchorageZone,
                                                LoadDistribution = LoadDistribution.Concentrated,
                                                Time = position.AgeOfPrestressing,
                                            };
                                            loadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                            (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)loadInComponent);
                                        }
                                        else
                                        {
                                            // The end is checked only after the beginning failed,
                                            // so a bar never gets both anchorage-zone loads.
                                            TendonLptResult endResult = tendonLptMap.EndResult(rcsProject.ConcreteSetup, position.Losses.Point.Position, double.PositiveInfinity);
                                            if (endResult != null && endResult.IsOnLbpd)
                                            {
                                                Concrete.SingleCheckProject.InputLoadInComponent inputLoadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                                {
                                                    Components = new CI.DataModel.ElementBase[1],
                                                    LoadImpulse = (object)new Concrete.SingleCheckProject.InputLoadAnchorageZone()
                                                    {
                                                        Data = (GALVENO.Services.Concrete.AnchorageLengths.IAnchorageZoneData)endResult.CreateData(tendonLptMap.End.TendonPosition.Losses.SigmaTransfer),
                                                        Position = endResult.X
                                                    },

                                                    CombiType = CombinationType.Prestressing,
                                                    LoadType = LoadType.AnchorageZone,
                                                    LoadDistribution = LoadDistribution.Concentrated,
                                                    Time = position.AgeOfPrestressing,
                                                };
                                                inputLoadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                                (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)inputLoadInComponent);
                                                break;
                                            }
                                            break;
                                        }
                                        break;
                                    }
                                    break;
                                // HistoryOfStresses adds one Stress load per ForceOnAges pair,
                                // with Item1 as the load time and Item2 as the stress value X. It
                                // adds no losses or anchorage loads, and a null ForceOnAges adds
                                // nothing for this bar.
                                case CalculationType.HistoryOfStresses:
                                    if (position.ForceOnAges != null)
                                    {
                                        foreach (Tuple<double, double> tuple in position.ForceOnAges)
                                        {
                                            Concrete.SingleCheckProject.InputLoadInComponent inputLoadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = (object)new InternalStress() { X = tuple.Item2 },
                                                CombiType = CombinationType.Prestressing,
                                                LoadType = LoadType.Stress,
                                                LoadDistribution = LoadDistribution.Concentrated,
                                                Time = tuple.Item1
                                            };
                                            inputLoadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                            (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)inputLoadInComponent);
                                        }
                                        break;
                                    }
                                    break;
                                // Standard follows the same beginning-then-end anchorage choice as
                                // StressCalculation but adds no short-term losses load. A tendon
                                // without an entry in mapTendonLpt gets no load at all.
                                case CalculationType.Standard:
                                    TendonLptMap lptMap;
                                    if (mapTendonLpt != null && mapTendonLpt.TryGetValue(position.Tendon, out lptMap))
                                    {
                                        TendonLptResult tendonLptResult = lptMap.BeginingResult(rcsProject.ConcreteSetup, position.Losses.Point.Position, double.PositiveInfinity);
                                        if (tendonLptResult != null && tendonLptResult.IsOnLbpd)
                                        {
                                            Concrete.SingleCheckProject.InputLoadInComponent inputLoadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = (object)new Concrete.SingleCheckProject.InputLoadAnchorageZone()
                                                {
                                                    Data = (GALVENO.Services.Concrete.AnchorageLengths.IAnchorageZoneData)tendonLptResult.CreateData(lptMap.Begining.TendonPosition.Losses.SigmaTransfer),
                                                    Position = tendonLptResult.X
                                                },
                                                CombiType = CombinationType.Prestressing,
                                                LoadType = LoadType.AnchorageZone,
                                                LoadDistribution = LoadDistribution.Concentrated,
                                                Time = position.AgeOfPrestressing
                                            };
                                            inputLoadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                            (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)inputLoadInComponent);
                                            // Leaving the switch here keeps the end result from
                                            // also being evaluated when the beginning already
                                            // produced a load.
                                            break;
                                        }
                                        TendonLptResult endResult = lptMap.EndResult(rcsProject.ConcreteSetup, position.Losses.Point.Position, double.PositiveInfinity);
                                        if (endResult != null && endResult.IsOnLbpd)
                                        {
                                            Concrete.SingleCheckProject.InputLoadInComponent inputLoadInComponent = new Concrete.SingleCheckProject.InputLoadInComponent()
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = (object)new Concrete.SingleCheckProject.InputLoadAnchorageZone()
                                                {
                                                    Data = (GALVENO.Services.Concrete.AnchorageLengths.IAnchorageZoneData)endResult.CreateData(lptMap.End.TendonPosition.Losses.SigmaTransfer),
                                                    Position = endResult.X
                                                },

                                                CombiType = CombinationType.Prestressing,
                                                LoadType = LoadType.AnchorageZone,
                                                LoadDistribution = LoadDistribution.Concentrated,
                                                Time = position.AgeOfPrestressing
                                            };
                                            inputLoadInComponent.Components[0] = reinfBar as CI.DataModel.ElementBase;
                                            (stagedCase as Concrete.SingleCheckProject.StagedSection).ActionStages.TendonStress.Add((Concrete.SingleCheckProject.InputLoadBase)inputLoadInComponent);
                                            break;
                                        }
                                        break;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the force in a new InternalForce through the IInternalForce constructor; every
        /// value returned by GetInternalForceByPosition passes through here.
        /// </summary>
        private static InternalForce InternalForceTransformation(InternalForce internalForce)
        {
            return new InternalForce((GALVENO.Analysis.IInternalForce)internalForce);
        }

        /// <summary>
        /// Re-expresses a force given in the centroidal local axes of a tapered element in that
        /// element's eccentric local axes, at the given position along the member. It returns the
        /// input unchanged when no segment is found, when the segment index is negative, or when
        /// the element is not tapered. Both frames are taken at the same local coordinate remain,
        /// and vectors go centroidal LCS to global to eccentric LCS.
        /// </summary>
        private static InternalForce TransformationForceByPosition(InternalForce iF, double position, IMember1D member)
        {
            double remain;
            int segmentIndex;
            // The absolute position is turned into a fraction of the member length; for example, 3
            // on a 12 m member gives 0.25.
            double index = position / member.Geometry.GetLength();
            var segment = member.Geometry.GetSegmentAtPosition(index, out remain, out segmentIndex);
            if (segment != null && segmentIndex > -1)
            {
                // The segment index picks the element, so geometry segments and Elements1D are
                // expected to share the same indexing.
                IElement1D elements1D = member.Elements1D[segmentIndex];
                if (!(elements1D is ITaperedElement))
                    return iF;
                Matrix44 lcsOnPositionWithEccentricities = elements1D.GetLcsOnPositionWithEccentricities(remain) as Matrix44;
                Matrix44 centroidalLcsOnPosition = elements1D.GetCentroidalLcsOnPosition(remain) as Matrix44;
                Point3D zeroPoint = new Point3D(0.0, 0.0, 0.0);
                Matrix44 eccentricLcs = lcsOnPositionWithEccentricities;
                Matrix44 centroidalLcs = centroidalLcsOnPosition;
                Vector3D nOnGcs;
                Point3D origin = zeroPoint;
                // The origins are zeroed on the same matrix objects used by the transforms below,
                // which leaves only the rotation between the two frames.
                centroidalLcs.Origin = (IPoint3D)zeroPoint;
                eccentricLcs.Origin = (IPoint3D)origin;
                // N is negated on the way in and again on the way out. If both frames coincide,
                // the result therefore equals the input, sign of N included.
                Vector3D lcs = new Vector3D(-iF.N, iF.Qy, iF.Qz);
                Vector3D lvsOnGcs = centroidalLcsOnPosition.TransformToGCS(lcs);
                Vector3D forceOnLcs = lcsOnPositionWithEccentricities.TransformToLCS(lvsOnGcs);
                // The moment vector goes through the same two rotations as the force vector,
                // without any sign change.
                Vector3D lvsOnLcs = new Vector3D(iF.Mx, iF.My, iF.Mz);
                nOnGcs = centroidalLcsOnPosition.TransformToGCS(lvsOnLcs);
                Vector3D momentOnLcs = lcsOnPositionWithEccentricities.TransformToLCS(nOnGcs);
                return new InternalForce(-forceOnLcs.DirectionX, forceOnLcs.DirectionY, forceOnLcs.DirectionZ, momentOnLcs.DirectionX, momentOnLcs.DirectionY, momentOnLcs.DirectionZ);
            }
            return iF;
        }

        /// <summary>
        /// Returns the internal force interpolated at the given position of the member
        /// </summary>
        internal static InternalForce GetInternalForceByPosition(IList<InternalForcePosition> memberForces,
            double position, double realLength)
        {
            // A null or empty list gives a zero force instead of failing.
            if (memberForces == null || !memberForces.Any())
                return new InternalForce();

            // Stored positions are scaled by realLength over the stored span. For example, stored
            // positions 0, 0.25 and 0.5 up to 1 with realLength 8 map to 0, 2 and 4. The scaling
            // multiplies positions without subtracting the first stored position.
            double length = memberForces[memberForces.Count - 1].Position - memberForces[0].Position;

            double ratio = realLength / length;

            for (int i = 0; i < memberForces.Count; i++)
            {
                // An exact hit, within IsEqual tolerance, returns that point's force without
                // interpolation.
                if (position.IsEqual(memberForces[i].Position * ratio))
                {
                    // Two points at the same first position mark a jump at the start; the second
                    // one is used there. At later duplicate positions the first of the pair is
                    // returned.
                    if (i == 0 && memberForces.Count > 1 && position.IsEqual(memberForces[i + 1].Position * ratio))
                    {
                        return InternalForceTransformation(memberForces[i + 1].InternalForce);
                    }
                    return InternalForceTransformation(memberForces[i].InternalForce);
                }
                else if (position.IsLesser(memberForces[i].Position * ratio))
                {
                    // A position before the first scaled point is clamped to the first force.
                    if (i == 0)
                    {
                        return InternalForceTransformation(memberForces[0].InternalForce);
                    }
                    else
                    {
                        // k defaults to 0.5, giving the average of the two forces when the
                        // neighbouring stored positions coincide. Otherwise k is the fraction of
                        // the way between them: position 3 between scaled 2 and 4 gives k = 0.5.
                        double k = 0.5;
                        if (!(memberForces[i].Position - memberForces[i - 1].Position).IsZero(1e-9))
                        {
                            k = (position - memberForces[i - 1].Position * ratio) / ((memberForces[i].Position - memberForces[i - 1].Position) * ratio);
                        }
                        return InternalForceTransformation(new InternalForce
                        {
                            N = ((memberForces[i].InternalForce.N - memberForces[i - 1].InternalForce.N) * k) + memberForces[i - 1].InternalForce.N,
                            Qy = ((memberForces[i].InternalForce.Qy - memberForces[i - 1].InternalForce.Qy) * k) + memberForces[i - 1].InternalForce.Qy,
                            Qz = ((memberForces[i].InternalForce.Qz - memberForces[i - 1].InternalForce.Qz) * k) + memberForces[i - 1].InternalForce.Qz,
                            Mx = ((memberForces[i].InternalForce.Mx - memberForces[i - 1].InternalForce.Mx) * k) + memberForces[i - 1].InternalForce.Mx,
                            My = ((memberForces[i].InternalForce.My - memberForces[i - 1].InternalForce.My) * k) + memberForces[i - 1].InternalForce.My,
                            Mz = ((memberForces[i].InternalForce.Mz - memberForces[i - 1].InternalForce.Mz) * k) + memberForces[i - 1].InternalForce.Mz
                        });
                    }
                }
            }
            // A position beyond the last scaled point is clamped to the last force.
            return InternalForceTransformation(memberForces[memberForces.Count - 1].InternalForce);
        }

        /// <summary>
        /// Builds a time axis with one point per construction stage, in ConstructionStageComparer
        /// order, and maps each tendon added in a stage to that stage and the point's time. It then
        /// reuses the first equal axis in memberData.TimeAxisList or appends the new one, and
        /// returns its index. Without a prestressed attribute it returns 0 before touching
        /// TimeAxisList, and mapTendonLocalAxis stays empty.
        /// </summary>
        private static int InitTimeAxis(TendonDesignerProjectProxy tendonDesignerProject, IDesignMember designMember, IConcreteMemberData memberData, ICrossSection css, IEnumerable<ITendon> tendons, out IDictionary<ITendon, Tuple<IConstructionStage, double>> mapTendonLocalAxis, bool setFatigue)
        {
            mapTendonLocalAxis = new Dictionary<ITendon, Tuple<IConstructionStage, double>>();
            TimeAxis timeAxis = new TimeAxis();
            IEnumerable<ICrossSectionPartInfo> cssParts = null;
            IContainer<IConstructionStageCrossSection> cssParrConstContainer;
            // Cross-section parts come from the construction-stage cross section that references
            // css. Without a container or a match, cssParts stays null and only casting stages are
            // marked as cross-section parts.
            tendonDesignerProject.StructuralModel.ContainerStorage.TryGetContainer<IConstructionStageCrossSection>(out cssParrConstContainer);
            if (cssParrConstContainer != null)
            {
                IConstructionStageCrossSection consCss = cssParrConstContainer.GetElements().Values.FirstOrDefault(c => c.CrossSection == css);
                if (consCss != null)
                {
                    cssParts = consCss.CrossSectionParts.Values;
                }
            }

            var stages = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>()
                .GetElements().Values.OrderBy(cs => cs, new ConstructionStageComparer()).ToList();

            timeAxis.Times.Clear();

            var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);
            if (prestressedAttribute == null)
                return 0;

            // With setFatigue false, uselimStressCheck starts true and isShrinkage stays false for
            // every stage. With setFatigue true, the first stage holding a fatigue
            // damage-equivalent combination gets isShrinkage true and sets uselimStressCheck, so
            // every later stage stays false.
            bool uselimStressCheck = !setFatigue;

            foreach (var stage in stages)
            {
                // Only permanent prestressing load cases count here, and those of the CreepT
                // subtype are excluded.
                var prestressLc = stage.LoadCases.Where(lc => lc.IsPermanentPrestressing && lc.Type != LoadCaseSubType.CreepT);
                // The relaxation flag is true when the member's check parameters say one of those
                // load cases prestresses in this stage; it is false when the parameters are null.
                bool stageForRelaxationDx3B = prestressLc.Any(p => designMember.CheckMemberParameters != null && designMember.CheckMemberParameters.PrestressingInThisStage(p));
                // Tendons are matched to the stage by IdItem of the stage they were added in;
                // tendons added in anything other than a construction stage never match.
                IEnumerable<ITendon> tendonInStage = tendons.Where(t => t.StageAdded is IConstructionStage && ((IConstructionStage)t.StageAdded).IdItem == stage.IdItem);

                bool isCasting = (stage.Type == SyneLin.StructModel.Libraries.ConstructionStage.StageType.Casting);
                // Casting stages always count as cross-section parts; other stages count only when
                // a cross-section part was added in them, which also supplies its age (otherwise
                // 0).
                bool isCssPart = isCasting;
                double age = 0;

                ICrossSectionPartInfo cssPart = cssParts?.FirstOrDefault(p => p.StageAdded?.IdItem == stage.IdItem);
                if (cssPart != null)
                {
                    isCssPart = true;
                    age = cssPart.Age;
                }

                bool isShrinkage = false;
                if (!uselimStressCheck)
                {
                    isShrinkage = setFatigue && stage.Combinations.Any(cc => cc is GALVENO.StructModel.Loading.ICombiInputEC && ((GALVENO.StructModel.Loading.ICombiInputEC)cc).TypeCombiEC == TypeOfCombi_EC.FatigueDamageEquivalent);
                    uselimStressCheck = isShrinkage;
                }

                // Casting stages use the Casting resource name and keep the absolute stage time.
                // Other stages are shifted by the attribute's local stage time: a stage time of 60
                // with LocalStageTime 28 gives 32.
                ITimePoint time = timeAxis.AddTime(isCasting ? Resources.Casting : stage.Name, isCasting
                    ? stage.Time : stage.Time - prestressedAttribute.LocalStageTime, stage.Description, isCssPart, age, stageForRelaxationDx3B, isShrinkage);
                if (tendonInStage.Any())
                {
                    foreach (ITendon tendon in tendonInStage)
                    {
                        // Dictionary.Add throws if a tendon is already mapped, so each tendon may
                        // match only one stage.
                        mapTendonLocalAxis.Add(tendon, new Tuple<IConstructionStage, double>(stage, time.Time));
                    }
                }

            }

            int activeTimeAxisIndex = -1;

            // CompareTimeAxis decides equality, so members with the same stage setup end up
            // sharing one axis index.
            for (int i = 0; i < memberData.TimeAxisList.Count; i++)
            {
                if (TimeAxisHelper.CompareTimeAxis(memberData.TimeAxisList[i], timeAxis))
                {
                    activeTimeAxisIndex = i;
                    break;
                }
            }
            if (activeTimeAxisIndex < 0)
            {
                memberData.TimeAxisList.Add(timeAxis);
                activeTimeAxisIndex = memberData.TimeAxisList.Count - 1;
            }

            return activeTimeAxisIndex;
        }

        /// <summary>
        /// Records that item is affected by the nonconformity with the given guid. A null list or
        /// an unknown guid does nothing. An issue already in the list only gets the extra item
        /// name, so each guid appears once and its item names accumulate. nonConfImportItems must
        /// be a NonConformitySetup because it is cast directly.
        /// </summary>
        private static void AddImportNonconformity(IList<INonConformityIssue> importIssues, NonConformityImportItems nonConfImportItems, Guid nonconfGuid, string item)
        {
            if (importIssues == null)
                return;

            if (importIssues != null)
            {
                INonConformityIssue nonConformityIssue = ((NonConformitySetup)nonConfImportItems).GetNonConformityIssue(nonconfGuid);
                if (nonConformityIssue != null)
                {

                    var imported = importIssues.FirstOrDefault(i => i.Guid == nonconfGuid);
                    if (imported == null)
                    {
                        (nonConformityIssue as INonConformityImportIssue).AddItemName(item);
                        importIssues.Add(nonConformityIssue);
                    }
                    else
                    {
                        (imported as INonConformityImportIssue).AddItemName(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value at position by linear interpolation over the points sorted by
        /// position, or the first exact match when one exists. A position with no point below it or
        /// no point above it returns 0 rather than an end value. For example, points (1, 10) and
        /// (3, 30) give 20 at 2 and 0 at 5.
        /// </summary>
        private static double GetValueOnPosition(IList<ValuePossition> values, double position)
        {
            List<ValuePossition> sortedResultValues = values.OrderBy(v => v.Possition).ToList();
            if (sortedResultValues.Any(v => v.Possition.IsEqual(position)))
                return sortedResultValues.First(v => v.Possition.IsEqual(position)).Value;

            if (!sortedResultValues.Any(v => v.Possition.IsLesser(position)))
                return 0;

            // end is the nearest point below position and begin is the nearest point above it.
            ValuePossition end = sortedResultValues.Last(v => v.Possition.IsLesser(position));
            if (!sortedResultValues.Any(v => v.Possition.IsGreater(position)))
                return 0;

            ValuePossition begin = sortedResultValues.First(v => v.Possition.IsGreater(position));
            double interval = (begin.Possition - end.Possition);
            // Neighbours closer than 1e-9 give the average of their two values instead of dividing
            // by a near-zero interval.
            if (interval.IsZero(1e-9))
                return (end.Value + begin.Value) / 2.0;
            interval = (position - end.Possition) / interval;
            return end.Value + ((begin.Value - end.Value) * interval);
        }

        #endregion Converting for stress-check
    }
}
