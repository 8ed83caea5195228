/*
 * Builds staged single-check sections at design-member positions for the LTL check and rewrites
 * their anchorage-zone tendon loads. SetStagedSectionDataForLTL resolves the reinforced section
 * and maps its tendon bars. It then creates a plain or tapered-zone staged section and collects
 * internal forces through FillResultsForLTL and FillAllResultForLTL. Last, it applies tendon,
 * permanent and prestress loads, a time axis and extreme sections. The caller's resultsIF
 * dictionary caches forces by load case and member and grows as members are queried.
 * UpdateRcsProjectForTransmissionLength replaces each section's anchorage-zone loads with ones
 * built from each tendon's TendonLptMap begin or end result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Common.CheckMember;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.ReinforcedSection.Section;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete.MaterialsServices;
using GALVENO.Services.Concrete.MaterialsServices.Concrete;
using GALVENO.Services.Concrete.MaterialsServices.Tendon;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.WsBasicTypes;
using LibrariesPresentation;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        /// <summary>
        /// For every section, existing anchorage-zone loads are cleared first. Then each tendon bar
        /// that maps to a TendonPosition gets at most one new anchorage-zone load. The beginning
        /// result of the tendon's TendonLptMap wins, and the end result is tried only when the
        /// beginning is null or not on Lbpd. Tendons missing from mapTendonLpt, or a null
        /// mapTendonLpt, get no load.
        /// </summary>
        internal void UpdateRcsProjectForTransmissionLength(SingleCheckProject project, IDictionary<ITendon, TendonLptMap> mapTendonLpt, IDictionary<ISingleCheckSection, IDictionary<ITendonBar, TendonPosition>> sectionTendonMap, ResultHelper1D resultHelper)
        {
            // Each entry pairs a section with the positions of its tendon bars; the key is cast to
            // StagedSection to reach its ActionStages.
            foreach (KeyValuePair<ISingleCheckSection, IDictionary<ITendonBar, TendonPosition>> sectionTendonPosition in sectionTendonMap)
            {
                // Remove Existing IAnchorageZoneCalculationLoad in Prestress Stress;
                StagedSection stagedSection = sectionTendonPosition.Key as StagedSection;

                // Clearing old anchorage-zone loads first keeps repeated calls from stacking
                // duplicates. ToList snapshots the matches so removing from TendonStress does not
                // change the sequence being enumerated. Null entries are passed over by the
                // filter.
                foreach (InputLoadInComponent loadAZcomponent in stagedSection.ActionStages.TendonStress.Where(it => (it != null && it.LoadImpulse is InputLoadAnchorageZone)).ToList())
                {
                    stagedSection.ActionStages.TendonStress.Remove(loadAZcomponent);
                }

                IReinforcedSection reinforcedSection = sectionTendonPosition.Key.ReinfSection;
                IList<IReinfBarsGroupBase> allReinfTendonLayer = reinforcedSection.TendonLayers;
                // A tapered proxy's own TendonLayers are replaced by those of a temporary section
                // built for the project's concrete setup with a null argument;
                // SetStagedSectionDataForLTL makes the same substitution.
                if (reinforcedSection is TaperedReinfSectProxy)
                    allReinfTendonLayer = (reinforcedSection as TaperedReinfSectProxy).GetTemporaryReinforcedSectionOnPosition(project.ConcreteSetup, null).TendonLayers;
                IDictionary<ITendonBar, TendonPosition> mapTendons = sectionTendonPosition.Value;
                foreach (IReinfBarsGroupBase grGb in allReinfTendonLayer)
                {
                    foreach (IReinfBarBase tendonBar in grGb.Bars)
                    {
                        InternalForce tendonStres = new InternalForce();
                        // Only tendon bars found in this section's map get a load; other bars and
                        // unmapped tendon bars are skipped.
                        if (tendonBar is ITendonBar)
                        {
                            TendonPosition relatedTendon = null;
                            if (mapTendons.TryGetValue(tendonBar as ITendonBar, out relatedTendon))
                            {
                                // Inside the switch, continue moves straight to the next bar, so
                                // no case adds more than one load per bar.
                                switch (resultHelper.CalculationType)
                                {
                                    case CalculationType.DesignMember:
                                        TendonLptMap tendonLpt;
                                        // Without a TendonLptMap entry for the tendon nothing can
                                        // be evaluated, so the bar is left without an
                                        // anchorage-zone load.
                                        if (mapTendonLpt == null || !mapTendonLpt.TryGetValue(relatedTendon.Tendon, out tendonLpt))
                                        {
                                            continue;
                                        }
                                        // Evaluated at the tendon's loss point position with
                                        // positive infinity as the last argument; only a non-null
                                        // result flagged IsOnLbpd produces a load.
                                        TendonLptResult result = tendonLpt.BeginingResult(project.ConcreteSetup, relatedTendon.Losses.Point.Position, double.PositiveInfinity);
                                        if (result != null && result.IsOnLbpd)
                                        {

                                            // The load carries data built from the beginning's
                                            // SigmaTransfer and the result's X position. It
                                            // targets the single bar through Components and is
                                            // timed at the tendon's prestressing age as a fixed
                                            // prestress S load.
                                            InputLoadInComponent loadAZ = new InputLoadInComponent
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = new InputLoadAnchorageZone
                                                {
                                                    Data = result.CreateData(tendonLpt.Begining.TendonPosition.Losses.SigmaTransfer),
                                                    Position = result.X
                                                },
                                                CombiType = Analysis.CombinationType.S,
                                                LoadType = Analysis.LoadType.FixedPrestress,
                                                LoadDistribution = Analysis.LoadDistribution.SLoad,
                                                Time = relatedTendon.AgeOfPrestressing

                                            };

                                            // The bar is cast to ElementBase to fill the
                                            // one-element Components array as the load's only
                                            // target.
                                            loadAZ.Components[0] = tendonBar as CI.DataModel.ElementBase;
                                            stagedSection.ActionStages.TendonStress.Add(loadAZ);
                                            continue;
                                        }

                                        // Reached only when the beginning result is null or not on
                                        // Lbpd; a load built here takes the end's SigmaTransfer
                                        // instead.
                                        result = tendonLpt.EndResult(project.ConcreteSetup, relatedTendon.Losses.Point.Position, double.PositiveInfinity);
                                        if (result == null || !result.IsOnLbpd)
                                            continue;

                                        InputLoadInComponent loadAZLbpd = new InputLoadInComponent
                                        {
                                            Components = new CI.DataModel.ElementBase[1],
                                            LoadImpulse = new InputLoadAnchorageZone
                                            {
                                                Data = result.CreateData(tendonLpt.End.TendonPosition.Losses.SigmaTransfer),
                                                Position = result.X
                                            },
                                            CombiType = Analysis.CombinationType.S,
                                            LoadType = Analysis.LoadType.FixedPrestress,
                                            LoadDistribution = Analysis.LoadDistribution.SLoad,
                                            Time = relatedTendon.AgeOfPrestressing
                                        };

                                        loadAZLbpd.Components[0] = tendonBar as CI.DataModel.ElementBase;
                                        stagedSection.ActionStages.TendonStress.Add(loadAZLbpd);
                                        continue;
                                    // This case adds no anchorage-zone load for the bar, so after
                                    // the removal above such sections hold none.
                                    case CalculationType.SectionTendonOnly:
                                        if (relatedTendon.ForceOnAges != null)
                                        {
                                            foreach (Tuple<double, double> tenStressByAgeForOne in relatedTendon.ForceOnAges)
                                            {
                                            }
                                        }
                                        continue;
                                    // Same begin-then-end choice as the DesignMember case, written
                                    // as if/else and ending with break. Since nothing follows the
                                    // switch, the loop then moves on to the next bar.
                                    case CalculationType.DesignMemberAndSectionTendon:
                                        TendonLptMap tendonLptBegining;
                                        // The negated conjunction skips the bar when mapTendonLpt
                                        // is null or lacks this tendon.
                                        if (!(mapTendonLpt != null && mapTendonLpt.TryGetValue(relatedTendon.Tendon, out tendonLptBegining)))
                                        {
                                            continue;
                                        }
                                        TendonLptResult beginingResult = tendonLptBegining.BeginingResult(project.ConcreteSetup, relatedTendon.Losses.Point.Position, double.PositiveInfinity);
                                        if (beginingResult != null && beginingResult.IsOnLbpd)
                                        {
                                            InputLoadInComponent loadAZ = new InputLoadInComponent
                                            {
                                                Components = new CI.DataModel.ElementBase[1],
                                                LoadImpulse = new InputLoadAnchorageZone
                                                {
                                                    Data = beginingResult.CreateData(tendonLptBegining.Begining.TendonPosition.Losses.SigmaTransfer),
                                                    Position = beginingResult.X
                                                },
                                                CombiType = Analysis.CombinationType.S,
                                                LoadType = Analysis.LoadType.FixedPrestress,
                                                LoadDistribution = Analysis.LoadDistribution.SLoad,
                                                Time = relatedTendon.AgeOfPrestressing

                                            };

                                            loadAZ.Components[0] = tendonBar as CI.DataModel.ElementBase;
                                            stagedSection.ActionStages.TendonStress.Add(loadAZ);
                                        }
                                        else
                                        {
                                            // The variable is reused for the end result; the load
                                            // built from it takes the end's SigmaTransfer.
                                            beginingResult = tendonLptBegining.EndResult(project.ConcreteSetup, relatedTendon.Losses.Point.Position, double.PositiveInfinity);
                                            if (beginingResult != null && beginingResult.IsOnLbpd)
                                            {
                                                InputLoadInComponent loadAZ = new InputLoadInComponent
                                                {
                                                    Components = new CI.DataModel.ElementBase[1],
                                                    LoadImpulse = new InputLoadAnchorageZone
                                                    {
                                                        Data = beginingResult.CreateData(tendonLptBegining.End.TendonPosition.Losses.SigmaTransfer),
                                                        Position = beginingResult.X
                                                    },
                                                    CombiType = Analysis.CombinationType.S,
                                                    LoadType = Analysis.LoadType.FixedPrestress,
                                                    LoadDistribution = Analysis.LoadDistribution.SLoad,
                                                    Time = relatedTendon.AgeOfPrestressing

                                                };

                                                loadAZ.Components[0] = tendonBar as CI.DataModel.ElementBase;
                                                stagedSection.ActionStages.TendonStress.Add(loadAZ);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the staged section for one design-member position, or returns null with all three
        /// out maps null when no reinforced section exists there. The steps run in a fixed order.
        /// TendonLoad and InitTimeAxis need the tendon map first. Permanent/prestress loads and
        /// extreme sections need the internal forces from FillResultsForLTL. resultsIF is the
        /// caller's cache and is extended in place.
        /// </summary>
        private static ISingleCheckSection SetStagedSectionDataForLTL(TendonDesignerProjectProxy tendonDesignerProject, IDictionary<TypeResultsClass, IResultClass> resultClasses, ResultHelper1D resultHelper, SingleCheckProject rcsProject, IDesignMember designMember, ICheckMember checkMember, DesignMemberPosition position, CheckPosition checkPosition, GenerationExtremeStrategy generationExtremeStrategy, IConcreteMemberData memberData, IDictionary<ITendon, ITendonResult> tmpTendonResult, out IDictionary<ITendonBar, TendonPosition> mapTendons, out IDictionary<ITendon, Tuple<ITendonResult, TendonPosition>> tendonResultsMap, out IDictionary<ITendon, Tuple<IConstructionStage, double>> mapTendonLocalAxis, IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> resultsIF, bool setFatigue)
        {
            // Section lookup works on a copy built from the same design member, member and
            // relative position; the caller's position is still used for tendon mapping and force
            // collection.
            DesignMemberPosition temporaryPosition = new DesignMemberPosition(position.DesignMember, position.Member, position.MemberPositionRelative);
            // Converts the copy's absolute position to a position on the check member's leader
            // through a mapper between the design member and the compound check member; the two
            // flags are passed as true and false.
            double positionForSection = DesignMemberCheckMemberMapper.CreateDesignMemberCheckMemberMapper(tendonDesignerProject.StructuralModel, designMember, checkMember as ICompoundCheckMember1D).LeaderPosition(temporaryPosition.PositionAbsolute, true, false);
            double positionInZone;
            double distZone;
            ICrossSection tempCrSect;
            // Besides the section, this returns the position within a tapered zone, a zone
            // distance and a cross-section that InitTimeAxis later receives.
            IReinforcedSection reinforcedSection = GetReinforcedSection(tendonDesignerProject, rcsProject, memberData, temporaryPosition, positionForSection, checkMember as ICompoundCheckMember1D, designMember, null, null, out positionInZone, out distZone, out tempCrSect, true);
            if (reinforcedSection == null)
            {
                mapTendonLocalAxis = null;
                tendonResultsMap = null;
                mapTendons = null;
                return null;
            }
            // vytvoreni modelu predpínacích kabelů
            mapTendons = CreateMapTendonsForLTL(rcsProject, position, tendonDesignerProject, designMember, reinforcedSection, tmpTendonResult, out tendonResultsMap);

            double positionSegment;
            int segmentIndex;
            ISingleCheckSection sectionByMEmber = null;
            // If no segment is found at the relative position, the first element of the member is
            // used.
            if (GeomOperation.GetSegmentAtPosition(temporaryPosition.Member.Geometry, temporaryPosition.MemberPositionRelative, out positionSegment, out segmentIndex) == null)
                segmentIndex = 0;

            IElement1D segment = temporaryPosition.Member.Elements1D[segmentIndex];
            if (reinforcedSection is ITaperedReinfSection)
            {
                sectionByMEmber = rcsProject.SingleCheckFactory.CreatedStagedSectionInTaperedZone();
                (sectionByMEmber as StagedSectionInTaperedZone).PositionInZone = positionInZone;
                if (segmentIndex > -1)
                {
                    // The centroidal X axis is expressed in the segment's LCS, and its Y and Z
                    // components become the 2D NormalGradient. Where the two X axes coincide, the
                    // transformed axis is (1, 0, 0) and the gradient is (0, 0).
                    Matrix44 trans = segment.GetLcsOnPosition(positionSegment) as Matrix44;
                    Matrix44 transForNet = segment.GetCentroidalLcsOnPosition(positionSegment) as Matrix44;
                    Vector3D normalex = trans.TransformToLCS(transForNet.AxisX);
                    (sectionByMEmber as StagedSectionInTaperedZone).NormalGradient = new System.Windows.Vector(normalex.DirectionY, normalex.DirectionZ);
                }
            }
            else
            {
                sectionByMEmber = rcsProject.SingleCheckFactory.CreateStagedSection();
            }


            sectionByMEmber.ReportSetting.SectionDocumentSettings = GetDocSettings(tendonDesignerProject, rcsProject);
            sectionByMEmber.ReinfSection = reinforcedSection;
            sectionByMEmber.CheckMember = checkMember;
            reinforcedSection.Modify();
            sectionByMEmber.Modify();
            // Copies the segment's cross-section rotation onto the section's presentation
            // attribute, creating and attaching one when the section has none. When the segment
            // has no attribute, nothing is set.
            IPresentationAttribute segPresentation = (segment as CI.DataModel.IMemberAttributes).GetAttribute<IPresentationAttribute>();
            if (segPresentation != null)
            {
                IPresentationAttribute memberPresentation = (sectionByMEmber as CI.DataModel.IMemberAttributes).GetAttribute<IPresentationAttribute>();
                if (memberPresentation != null)
                {
                    memberPresentation.CssRotation = segPresentation.CssRotation;
                }
                else
                {
                    memberPresentation = new PresentationAttribute();
                    memberPresentation.CssRotation = segPresentation.CssRotation;
                    (sectionByMEmber as CI.DataModel.IMemberAttributes).AddAttribute(memberPresentation);
                }
            }

            // Collects internal forces for all ultimate and service load cases at this position;
            // any member results newly fetched on the way are added to resultsIF.
            IList<ResultCombiItem> results = FillResultsForLTL(tendonDesignerProject, resultClasses, position, resultsIF);
            var allLayerForTendon = reinforcedSection.TendonLayers;
            if (reinforcedSection is TaperedReinfSectProxy)
                allLayerForTendon = (reinforcedSection as TaperedReinfSectProxy).GetTemporaryReinforcedSectionOnPosition(rcsProject.ConcreteSetup, null).TendonLayers;
            // Tendon loads use the tapered temporary layers when applicable, matching the
            // substitution in UpdateRcsProjectForTransmissionLength.
            TendonLoad(rcsProject, allLayerForTendon, mapTendons, sectionByMEmber as IStagedSection, null, resultHelper);

            PermamentAndPrestressLoad(tendonDesignerProject, designMember, results, sectionByMEmber as IStagedSection, position.MemberPositionRelative, resultHelper);

            // The time axis is built from the tendons of the mapped bars and also yields
            // mapTendonLocalAxis, the last out value assigned here.
            sectionByMEmber.DesignMemberTimeAxisIndex = InitTimeAxis(tendonDesignerProject, designMember, memberData, tempCrSect, mapTendons.Select(t => t.Value.Tendon), out mapTendonLocalAxis, setFatigue);

            // The value returned is the section produced by BuildExtremeSections from
            // sectionByMEmber, with its last four arguments passed as null.
            ISectionBase section = BuildExtremeSections(tendonDesignerProject, resultClasses, temporaryPosition, checkPosition, results, sectionByMEmber as ISectionBase, resultHelper, generationExtremeStrategy, null, null, null, null);

            return section;
        }


        /// <summary>
        /// Ultimate is filled before Service into one list, so a load case present in both is taken
        /// from the Ultimate class. A missing class passes null, which FillAllResultForLTL ignores.
        /// </summary>
        private static IList<ResultCombiItem> FillResultsForLTL(TendonDesignerProjectProxy tendonDesignerProject, IDictionary<TypeResultsClass, IResultClass> resultClasses, DesignMemberPosition position, IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> resultsIF)
        {
            IList<ResultCombiItem> listResults = new List<ResultCombiItem>();
            FillAllResultForLTL(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Ultimate) ? resultClasses[TypeResultsClass.Ultimate] : null, position, resultsIF);
            FillAllResultForLTL(tendonDesignerProject, listResults, resultClasses.ContainsKey(TypeResultsClass.Service) ? resultClasses[TypeResultsClass.Service] : null, position, resultsIF);
            return listResults;
        }

        /// <summary>
        /// Adds one ResultCombiItem per distinct load case id to listResults, holding the internal
        /// force at the position's absolute point on position.Member. resultsIF caches results by
        /// load case id, then member id. Only design-member members absent from the cache are
        /// requested from the modeler, and the reply is stored back. Example: if load case 5 is
        /// cached for members 1 and 2 and the design member has members 1, 2 and 3, only member 3
        /// is requested and merged into the entry for 5.
        /// </summary>
        public static void FillAllResultForLTL(TendonDesignerProjectProxy tendonDesignerProject, IList<ResultCombiItem> listResults, IResultClass resultClass, DesignMemberPosition position, IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> resultsIF)
        {
            IMember1D mixMbr = position.Member;
            double positionAbsolute = position.MemberPositionAbsolute;

            if (resultClass == null)
                return;
            // All 1D members of the design member are fetched together, not only position.Member,
            // so later positions on the same design member can reuse the cache.
            IList<IMember1D> mem1Ds = new List<IMember1D>(position.DesignMember.Members.OfType<IMember1D>());

            foreach (ISelectionItemForResults it in resultClass.Items)
            {
                // A plain load case becomes a newly created combination item with coefficient 1.
                if (it.LoadItem is ILoadCase)
                {
                    // The id check across the whole list prevents a second entry for a load case
                    // already added from this or another result class.
                    if (listResults.FirstOrDefault(item => item.Item.LoadCase.Id == (it.LoadItem as ILoadCase).Id) == null)
                    {
                        bool solved = (it.LoadItem as ILoadCase).IsPermanentPrestressing;
                        ResultCombiItem combiItem = new ResultCombiItem();
                        combiItem.Item = tendonDesignerProject.StructuralModel.LoadingFactory.CreateCombiItem();
                        combiItem.Item.LoadCase = it.LoadItem as ILoadCase;
                        combiItem.Item.Coeff = 1;
                        IList<IMember1D> mem1DToFind = null;
                        IDictionary<int, IList<InternalForcePosition>> membersIF = null;
                        if (resultsIF.TryGetValue(combiItem.Item.LoadCase.Id, out membersIF))
                        {
                            // Only members missing from the cached entry for this load case are
                            // requested.
                            mem1DToFind = mem1Ds.Where(it2 => !membersIF.ContainsKey(it2.Id)).ToList();
                        }
                        else
                        {
                            mem1DToFind = mem1Ds;
                        }

                        IDictionary<int, IList<InternalForcePosition>> membersIFTemporary = null;

                        // With nothing missing, the modeler is not called and the cached entry
                        // alone is used.
                        if (mem1DToFind.Any())
                        {
                            tendonDesignerProject.Modeler.GetResult(combiItem.Item.LoadCase, mem1DToFind, out membersIFTemporary);
                        }

                        if (membersIF == null)
                        {
                            // A first result for this load case creates the cache entry. A null
                            // reply leaves the cache unchanged, and the force lookup below then
                            // gets no list.
                            if (membersIFTemporary != null)
                            {
                                resultsIF.Add(combiItem.Item.LoadCase.Id, membersIFTemporary);
                                membersIF = membersIFTemporary;
                            }
                        }
                        else
                        {
                            if (membersIFTemporary != null)
                            {
                                foreach (KeyValuePair<int, IList<InternalForcePosition>> idMem in membersIFTemporary)
                                {
                                    // Add throws on a key already present, which is why only
                                    // members absent from this entry were requested.
                                    membersIF.Add(idMem.Key, idMem.Value);
                                }
                            }
                        }

                        IList<InternalForcePosition> internalForcesList = null;
                        if (membersIF != null)
                        {
                            // TryGetValue leaves the list null when no results exist for this
                            // member.
                            membersIF.TryGetValue(mixMbr.Id, out internalForcesList);
                        }
                        // The force is picked at the absolute position along a member of the given
                        // geometric length, then transformed for that position on the member.
                        InternalForce internalForce = GetInternalForceByPosition(internalForcesList, positionAbsolute, GeomOperation.GetLength(mixMbr.Geometry));
                        combiItem.InternalForce = TransformationForceByPosition(internalForce, positionAbsolute, mixMbr);
                        listResults.Add(combiItem);
                    }
                }
                else if (it.LoadItem is ICombiInput)
                {
                    // Each component of a combination is handled like a plain load case but keeps
                    // the combination's own item, so its coefficient is not reset to 1. Example: a
                    // case first met in a combination with coefficient 1.35 keeps 1.35 even if it
                    // appears later as a plain case, since the first entry wins.
                    foreach (ICombiItem ci in (it.LoadItem as ICombiInput).Items)
                    {
                        // Same id check as for plain load cases, across everything already in the
                        // list.
                        if (listResults.FirstOrDefault(item => item.Item.LoadCase.Id == ci.LoadCase.Id) == null)
                        {
                            bool solved = ci.LoadCase.IsPermanentPrestressing;
                            ResultCombiItem combiItem = new ResultCombiItem();
                            combiItem.Item = ci;
                            IList<IMember1D> mem1DToFind = null;
                            IDictionary<int, IList<InternalForcePosition>> membersIF = null;
                            if (resultsIF.TryGetValue(combiItem.Item.LoadCase.Id, out membersIF))
                            {
                                mem1DToFind = mem1Ds.Where(it2 => !membersIF.ContainsKey(it2.Id)).ToList();
                            }
                            else
                            {
                                mem1DToFind = mem1Ds;
                            }

                            IDictionary<int, IList<InternalForcePosition>> membersIFTemporary = null;
                            if (mem1DToFind.Any())
                            {
                                tendonDesignerProject.Modeler.GetResult(combiItem.Item.LoadCase, mem1DToFind, out membersIFTemporary);
                            }

                            if (membersIF == null)
                            {
                                if (membersIFTemporary != null)
                                {
                                    resultsIF.Add(combiItem.Item.LoadCase.Id, membersIFTemporary);
                                    membersIF = membersIFTemporary;
                                }
                            }
                            else
                            {
                                if (membersIFTemporary != null)
                                {
                                    foreach (KeyValuePair<int, IList<InternalForcePosition>> idMem in membersIFTemporary)
                                    {
                                        membersIF.Add(idMem.Key, idMem.Value);
                                    }
                                }
                            }

                            IList<InternalForcePosition> internalForcesList = null;
                            if (membersIF != null)
                            {
                                membersIF.TryGetValue(mixMbr.Id, out internalForcesList);
                            }
                            InternalForce internalForce = GetInternalForceByPosition(internalForcesList, positionAbsolute, GeomOperation.GetLength(mixMbr.Geometry));
                            combiItem.InternalForce = TransformationForceByPosition(internalForce, positionAbsolute, mixMbr);
                            listResults.Add(combiItem);
                        }
                    }
                }
            }
        }
    }
}
