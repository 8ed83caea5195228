/*
 * Builds a single-check concrete project on the tendon designer's shared container storage, with
 * check sections placed where the transmission zones of pretensioned tendon groups begin and end
 * on concrete design members. It returns maps that link each tendon to those sections. For each
 * qualifying design member it reads 1D results and collects combinations and fatigue flags. It
 * then works out short-term losses and transmission lengths per tendon group, adjusted by
 * UpdateTransmissionLengthByCode. It turns these into member positions and has
 * SetStagedSectionDataForLTL create one section per grouped position. Protection is set before the
 * project is initialized and restored right after, and the result helper is closed once all
 * members are done.
 */
namespace GALVENO.UI.Services.Prestress {
    using CI.Abstract.DataModel;
    using CI.Abstract.Diagnostics;
    using CI.Common;
    using CI.Common.CheckMember;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Concrete.SingleCheckProject.Builder;
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.Plugins;
    using GALVENO.Prestress.TendonDesignerProject;
    using CI.ProjectData;
    using CI.ProjectOperations;
    using GALVENO.Results;
    using GALVENO.Services;
    using GALVENO.Services.Common;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Concrete.Ec2;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.Services.Prestress;
    using GALVENO.Services.Setup;
    using GALVENO.Services.Setup.Prestress;
    using GALVENO.Services.SharedData;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using SyneLin.ConcreteBuilder.Builder;
    using SyneLin.StructModel.Libraries.ConstructionStage;
    using PrideZa.WebBrowser.WPF;
    using StructuralModelTools;
    using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
    using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class RcsController {
        /// <summary>
        /// previousMapTendonLpt has the same shape as the mapTendonLpt this method returns and is
        /// only passed through to UpdateTransmissionLengthByCode. It may be null, in which case no
        /// cracked-zone reduction is applied. mapTendonLpt gets one entry per individual tendon,
        /// holding its beginning and/or end section. sectionTendonMap gets one entry per created
        /// section, keyed by that section.
        /// </summary>
        internal SingleCheckProject CreateRcsProjectForTransmissionLength(IDictionary<ITendon,TendonLptMap> previousMapTendonLpt, out IDictionary<ITendon,TendonLptMap> mapTendonLpt, out IDictionary<ISingleCheckSection,IDictionary<ITendonBar, TendonPosition>> sectionTendonMap) 
        {
            // Both out maps are created first, so the caller gets empty maps rather than null when
            // no design member qualifies.
            mapTendonLpt = new Dictionary<ITendon, TendonLptMap>();
            sectionTendonMap = new Dictionary<ISingleCheckSection, IDictionary<ITendonBar, TendonPosition>>();

            var modeler = new RcsTDModeler(tendonDesignerProject.Modeler, this.viewModel);
            // The keys depend on the design code: Eurocode and CSA each add their own pair, each
            // with value 0. Any other code leaves the dictionary empty, so SetProtection and
            // SetBackProtection get nothing to act on.
            var protectedDefaults = new Dictionary<int, int>();
            if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.EUROCODE)
            {
                protectedDefaults.Add(1001, 0);
                protectedDefaults.Add(1002, 0);
            }
            else
                if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.CSA)
            {
                protectedDefaults.Add(1009, 0);
                protectedDefaults.Add(1010, 0);
            }
            // This call and SetBackProtection bracket the project's construction and Initialize
            // call, so whatever SetProtection changes applies only while the project is being set
            // up.
            SetProtection(protectedDefaults);
            var rcsProject = new SingleCheckProject(tendonDesignerProject.StructuralModel.ContainerStorage, modeler, tendonDesignerProject.StructuralModel.DesignCode, true);
            rcsProject.Initialize(false, null, false, false);
            SetBackProtection(protectedDefaults);
            // Sections already in the shared storage are cleared before any new ones are made. The
            // new project uses this same ContainerStorage, so old sections would otherwise sit
            // beside the ones created below.
            tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ISingleCheckSection>().Clear();
            tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ICheckMember>();

            // The stages are sorted with ConstructionStageComparer. The loops below walk them in
            // this order and stop at the first stage whose combinations match.
            IList<IConstructionStage> css = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values.OrderBy(cs => cs, new ConstructionStageComparer()).ToList();
            
            // A single helper is shared by every design member. Its member selection is reset for
            // each member, and it is closed only after the loop ends.
            var helper = new ResultHelper1D(tendonDesignerProject.ServiceInputParam, InternalForceDirection.DesignAxis, InternalForcesSolverDimensional.D1);

            // A design member is skipped unless it is not null, has a prestressed attribute and a
            // check member, passes IsValidDesignMember, and its 1D members are concrete beams.
            foreach (IDesignMember designMember in designMembers) {
                if (designMember != null) 
                {
                    IPrestressedAttribute prestressAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
                    if (prestressAttribute != null) 
                    {
                        ICheckMember checkMember = MemberDesignGroupTools.GetCheckMember(tendonDesignerProject.StructuralModel, designMember);
                        if (checkMember != null) 
                        {
                            if (PrestressedDesignMemberTools.IsValidDesignMember(tendonDesignerProject.StructuralModel, designMember)) 
                            {
                                if (BeamDecomposition.IsBeamFromMaterial(designMember.Members.OfType<IMember1D>(), typeof(IMatConcrete))) 
                                {
                                    // The check member takes the design member's name before its
                                    // concrete member data is fetched.
                                    checkMember.Name = designMember.Name;
                                    var concreteMemberData = GetConcreteMemberData(checkMember, rcsProject);
                                    // The selection is cleared so that results read for this
                                    // design member don't include members of the previous one.
                                    helper.ClearAllFromSelection();
                                    foreach (var member in designMember.Members.OfType<IMember1D>())
                                    {
                                        helper.AddMemberIntoSeletion(member);
                                    }

                                    // Results are read for the load cases and combinations of
                                    // every result class, after the selection is filled with all
                                    // 1D members of this design member.
                                    helper.SelectLCs(resultClasses.Values);
                                    helper.ReadResults(0);
                                    var cdmMap = new Dictionary<IMember1D, bool>();
                                    var comb = new List<ICombiInput>();
                                    var lcs = new List<ILoadCase>();
                                    foreach (var rc in resultClasses.Values) {
                                        if (rc != null) 
                                        {
                                            foreach (var item in rc.Items) {
                                                if (item is ILoadCase) {
                                                    if (!lcs.Contains(item.LoadItem)) {
                                                        lcs.Add(item as ILoadCase);
                                                    }
                                                } else {
                                                    if (item is ICombiInput) {
                                                        // A combination from a result class goes into comb
                                                        // only if none of the attribute's construction
                                                        // stages lists it, so stage combinations are not
                                                        // taken from here.
                                                        bool consttructioncombi = false;
                                                        foreach (IConstructionStage stage in css) {
                                                            var css1 = prestressAttribute.ConstructionStages.FirstOrDefault(cn => cn.ModelConstructionStage == stage);
                                                            if (css1 != null) {
                                                                if (css1.Combinations.Contains(item.LoadItem)) {
                                                                    consttructioncombi = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        if (!consttructioncombi) {
                                                            if (!comb.Contains(item.LoadItem)) {
                                                                comb.Add(item as ICombiInput);
                                                            }
                                                        }
                                                    }                                                    
                                                }
                                            }

                                            bool fatigue = false;
                                            // Only the two fatigue-distribution result class types
                                            // turn on FatigueCheck, and only when the new
                                            // project's code-dependent data is Eurocode data. For
                                            // any other code, fatigue stays false and cdmMap is
                                            // left untouched.
                                            if (rc.TypeResultClass == TypeResultsClass.FatigueDistribution_RareLine || rc.TypeResultClass == TypeResultsClass.FatigueDistribution_RcSectionAnalysis)
                                            {
                                                var projectDataEc = rcsProject.ProjectOperations.GetProjectData().CodeDependentData as IProjectDataEc;
                                                if (projectDataEc != null)
                                                {
                                                    fatigue = true;
                                                    projectDataEc.FatigueCheck = true;
                                                }
                                            }

                                            if (fatigue)
                                            {
                                                // Each 1D member of the design member is marked true
                                                // in cdmMap. Entries only ever get the value true,
                                                // and a member with no entry is later read as false.
                                                // The value is later passed as the cracked flag for
                                                // sections on that member.
                                                foreach (var member in designMember.Members.OfType<IMember1D>())
                                                {
                                                    if (cdmMap.ContainsKey(member))
                                                    {
                                                        if (cdmMap[member] != fatigue && fatigue)
                                                        {
                                                            cdmMap[member] = fatigue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        cdmMap.Add(member, fatigue);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    foreach (IConstructionStage stage in css) {
                                        var css1 = prestressAttribute.ConstructionStages.FirstOrDefault(cn => cn.ModelConstructionStage == stage);
                                        if (css1 != null) 
                                        {
                                            // When the attribute has no selected check stage,
                                            // every stage with Check set is used. Otherwise only
                                            // the selected stage is used, whatever its Check flag.
                                            if ((prestressAttribute.SelectedCheckConstructionStage == null && css1.Check) || prestressAttribute.SelectedCheckConstructionStage == css1) 
                                            {
                                                foreach (var combi in css1.Combinations) {
                                                    bool inResult = false;
                                                    foreach (var rc in resultClasses.Values) {
                                                        if (rc != null) {
                                                            // A stage combination is added to comb only when no
                                                            // result class already holds it. This is the reverse
                                                            // of the filter above, so each combination is taken
                                                            // from only one of the two sources.
                                                            if (rc.Items.Any(lcrc => lcrc.LoadItem == combi))
                                                            {
                                                                inResult = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    if (!inResult) {
                                                        if (!comb.Contains(combi)) {
                                                            comb.Add(combi);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // annex stays UNDEFINED for non-Eurocode projects.
                                    // UpdateTransmissionLengthByCode only reads it inside its
                                    // Eurocode branch, and only the CZ value changes anything
                                    // there.
                                    NationalAnnexCode annex = NationalAnnexCode.UNDEFINED;
                                    if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.EUROCODE) {
                                        IProjectDataEc projectDataEc = tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc;
                                        if (projectDataEc != null) {
                                            annex = projectDataEc.AnnexCode;
                                        }
                                    }

                                    ILossesCalculationProvider lossesCalculatorProvider = new LossesCalculatorProvider();
                                    ITendonResult tendonResult = null;
                                    ILossesCalculationSetup losesCalculationSetup = new LossesCalculationSetup();
                                    // Code, Annex and CodeType are set step by step, and each is
                                    // set only when the matching project data exists and has the
                                    // right type. DeltaAngle is always set.
                                    if (tendonDesignerProject.ProjectData != null) {
                                        losesCalculationSetup.Code = tendonDesignerProject.ProjectData.Code;
                                        if (tendonDesignerProject.ProjectData.CodeDependentData is IProjectDataEc) {
                                            losesCalculationSetup.Annex = (tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
                                            if (tendonDesignerProject.ProjectConcreteCalcData is IProjectDataConcreteEc2) {
                                                losesCalculationSetup.CodeType = (tendonDesignerProject.ProjectConcreteCalcData as IProjectDataConcreteEc2).CodeType;
                                            }
                                        }
                                    }

                                    IPrestressSetup prestressSetup = tendonDesignerProject.PrestressSetup;
                                    losesCalculationSetup.DeltaAngle = prestressSetup.MaxAngleChange;
                                    var tendonLptPositions = new List<TendonLptPositionItem>();
                                    var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
                                    if (prestressedAttribute != null) {
                                        // Only pretensioned tendons are taken. A tendon that is
                                        // not an IPretensionedTendonGroup, or a group with no
                                        // tendons, leaves tendonResult null and is skipped.
                                        foreach (var tendon in prestressedAttribute.Tendons.Where(td => td is IPretensionedTendon)) {
                                            var ptg = tendon as IPretensionedTendonGroup;
                                            // The reset keeps the previous group's result from
                                            // being reused when the current group gets no
                                            // calculation.
                                            tendonResult = null;
                                            if (ptg != null && ptg.Tendons.Any()) 
                                            {
                                                // Short-term losses are calculated for the first
                                                // tendon of the group only, and its result stands
                                                // for the whole group. A tendon without a result
                                                // is skipped.
                                                var pretensionedCalcData3 = GetPretensionedCalcData(rcsProject, designMember, ptg.Tendons.First(), tendonDesignerProject);
                                                lossesCalculatorProvider.CalculateShorttermLosses(ptg.Tendons.First() as ITendonCalculationData, pretensionedCalcData3, losesCalculationSetup, ref tendonResult);
                                            }
                                            if (tendonResult == null)
                                                continue;
                                            double trlBegin;
                                            // The MAX_TRANSMISSION_LENGTH point value goes to
                                            // trlBegin and the MIN one to trlEnd. Both are
                                            // positions along the tendon, since the end length is
                                            // later measured back from the last loss point's
                                            // position.
                                            tendonResult.GetCharacteristicPointValue(CharacteristicPoint.MAX_TRANSMISSION_LENGTH, out trlBegin);
                                            double trlEnd;
                                            tendonResult.GetCharacteristicPointValue(CharacteristicPoint.MIN_TRANSMISSION_LENGTH, out trlEnd);
                                            UpdateTransmissionLengthByCode(tendonDesignerProject.StructuralModel.DesignCode, annex, tendonResult, ref trlBegin, ref trlEnd, previousMapTendonLpt);
                                            // The loss entry at the adjusted begin position, found
                                            // with a tolerance of 0.000001, gives a point and a
                                            // direction. A plane through that point is cut with
                                            // each 1D member. Every member that is hit adds a
                                            // beginning item at its relative position, so one
                                            // tendon end can give several items.
                                            var lossesByTendonPosition = tendonResult.GetLossesByTendonPosition(trlBegin, 0.000001);
                                            if (lossesByTendonPosition.Length != 0) {
                                                var point = lossesByTendonPosition[0].Point.Point;
                                                var vector = lossesByTendonPosition[0].Point.Vector;
                                                foreach (var member in designMember.Members.OfType<IMember1D>()) {
                                                    PlaneIntersectionOperation.PlaneIntersection planeIntersection = null;
                                                    if (PlaneIntersectionOperation.GetNearestPlaneIntersection(member.Geometry, vector, point, ref planeIntersection, 0.000001)) {
                                                        tendonLptPositions.Add(new TendonLptPositionItem(ptg, true, designMember, member, planeIntersection.RelativePosition));
                                                    }
                                                }
                                            }

                                            // The same plane search is done at the end position,
                                            // adding items flagged as not beginning. A group can
                                            // therefore hold both beginning and end items.
                                            lossesByTendonPosition = tendonResult.GetLossesByTendonPosition(trlEnd, 0.000001);
                                            if (lossesByTendonPosition.Length != 0) {
                                                var point = lossesByTendonPosition[0].Point.Point;
                                                var vector = lossesByTendonPosition[0].Point.Vector;
                                                foreach (var member in designMember.Members.OfType<IMember1D>()) {
                                                    PlaneIntersectionOperation.PlaneIntersection planeIntersection = null;
                                                    if (PlaneIntersectionOperation.GetNearestPlaneIntersection(member.Geometry, vector, point, ref planeIntersection, 0.000001)) {
                                                        tendonLptPositions.Add(new TendonLptPositionItem(ptg, false, designMember, member, planeIntersection.RelativePosition));
                                                    }
                                                }
                                            }                                            
                                        }
                                    }

                                    // Both maps are created once per design member and passed to
                                    // every SetStagedSectionDataForLTL call for that member, so
                                    // the calls share what earlier ones put in them.
                                    var positionTlMap = new Dictionary<int, IDictionary<int, IList<InternalForcePosition>>>();
                                    var tendonResultMap = new Dictionary<ITendon, ITendonResult>();
                                    // Items that TendonLptPositionItemComparer treats as equal
                                    // share one section. The first item of each group supplies the
                                    // position used to build it.
                                    foreach (var tndPosGrp in tendonLptPositions.GroupBy(i => i, new TendonLptPositionItemComparer())) 
                                    {
                                        TendonLptPositionItem tndxFirst = tndPosGrp.FirstOrDefault();
                                        var st = new CheckPosition(null, tndxFirst.DMPosition, tndxFirst.DMPosition.PositionAbsolute);
                                        bool cracked = false;
                                        // cracked is true only when a fatigue result class marked
                                        // this section's member in cdmMap; otherwise it is false.
                                        if (cdmMap.ContainsKey(st.Position.Member))
                                        {
                                            cracked = cdmMap[st.Position.Member];
                                        }
                                        IDictionary<ITendonBar, TendonPosition> id;
                                        IDictionary<ITendon, Tuple<ITendonResult, TendonPosition>> tendonPosition;
                                        IDictionary<ITendon, Tuple<IConstructionStage, double>> tendonConstStage;
                                        // The call returns the section or null. Its out maps give
                                        // the tendon bars placed in the section (id) and, per
                                        // tendon, its result and position (tendonPosition).
                                        ISingleCheckSection ssc = SetStagedSectionDataForLTL(tendonDesignerProject, resultClasses, helper, rcsProject, designMember, checkMember, tndxFirst.DMPosition,  st, this.generationExtremeStrategy, concreteMemberData, tendonResultMap, out id, out tendonPosition, out tendonConstStage, positionTlMap, cracked);
                                        if (ssc != null) 
                                        {
                                            // Dictionary.Add throws if the same section object is
                                            // returned for two groups.
                                            sectionTendonMap.Add(ssc, id);
                                            foreach (var tndx in tndPosGrp)
                                            {
                                                var newTndx = new List<TendonLptPositionItem>();
                                                // A group item is split into one clone per tendon of
                                                // the group, so each individual tendon gets its own
                                                // entry in mapTendonLpt.
                                                if (tndx.Tendon is IPretensionedTendonGroup)
                                                {
                                                    foreach(var ten in (tndx.Tendon as IPretensionedTendonGroup).Tendons)
                                                    {
                                                        newTndx.Add(tndx.CloneForTendon(ten));
                                                    }
                                                }
                                                else
                                                    newTndx.Add(tndx);
                                                
                                                // The member length turns the relative position into
                                                // a distance from the member start. For example, a
                                                // relative position of 0.25 on an 8 m member gives 2
                                                // m.
                                                var length = tndx.DMPosition.Member.Geometry.GetLength();
                                                foreach (var tndxx in newTndx)
                                                {

                                                    // The tendon is linked to the first bar in the
                                                    // section whose tendon has the same Family and Type,
                                                    // and that bar's Id is stored. If no bar matches,
                                                    // nothing is recorded for this tendon here.
                                                    if (id.Any(i => i.Value.Tendon.Family == tndxx.Tendon.Family && i.Value.Tendon.Type == tndxx.Tendon.Type))
                                                    {
                                                        var item = id.FirstOrDefault(i => i.Value.Tendon.Family == tndxx.Tendon.Family && i.Value.Tendon.Type == tndxx.Tendon.Type);

                                                        TendonLptMap map;
                                                        // A tendon's beginning and end items arrive in
                                                        // separate passes. The first pass creates the map
                                                        // with the other side null, and a later pass fills
                                                        // in or overwrites Begining or End on the existing
                                                        // map.
                                                        if (mapTendonLpt.TryGetValue(tndxx.Tendon, out map))
                                                        {
                                                            Tuple<ITendonResult, TendonPosition> valueTe;
                                                            tendonPosition.TryGetValue(tndxx.Tendon, out valueTe);
                                                            if (tndxx.Beginning)
                                                            {
                                                                map.Begining = new TendonLptMapItem(tndxx.Tendon, true, ssc, item.Key.Id, valueTe.Item2, tndx.DMPosition.Member, tndx.DMPosition.MemberPositionRelative * length);
                                                            }
                                                            else
                                                            {
                                                                map.End = new TendonLptMapItem(tndxx.Tendon, false, ssc, item.Key.Id, valueTe.Item2, tndx.DMPosition.Member, tndx.DMPosition.MemberPositionRelative * length);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Tuple<ITendonResult, TendonPosition> valueTe;
                                                            tendonPosition.TryGetValue(tndxx.Tendon, out valueTe);
                                                            if (tndxx.Beginning)
                                                            {
                                                                mapTendonLpt.Add(tndxx.Tendon, new TendonLptMap(valueTe.Item1, new TendonLptMapItem(tndxx.Tendon, true, ssc, item.Key.Id, valueTe.Item2, tndx.DMPosition.Member, tndx.DMPosition.MemberPositionRelative * length), null));
                                                            }
                                                            else
                                                            {
                                                                mapTendonLpt.Add(tndxx.Tendon, new TendonLptMap(valueTe.Item1, null, new TendonLptMapItem(tndxx.Tendon, false, ssc, item.Key.Id, valueTe.Item2, tndx.DMPosition.Member, tndx.DMPosition.MemberPositionRelative * length)));
                                                            }
                                                        }
                                                        
                                                    }
                                                }                                                
                                            }                                            
                                        }
                                    }                                    
                                }
                            }
                        }
                    }
                }
            }

            // The helper is closed only on this normal return path, after every design member has
            // been handled.
            helper.Close();
            return rcsProject;
        }

        /// <summary>
        /// Only the Eurocode branch changes the two lengths; for every other code both values come
        /// back unchanged. The begin value is treated as a length from the tendon start, and the
        /// end value as a position from which the end length is measured back to the last
        /// short-term loss point.
        /// </summary>
        internal void UpdateTransmissionLengthByCode(CountryCode code, NationalAnnexCode annex, ITendonResult tndRes, ref double trlBegin, ref double trlEnd, IDictionary<ITendon, TendonLptMap> previousMapTendonLpt)
        {
            if (code == CountryCode.EUROCODE)
            {
                //Begin
                trlBegin = trlBegin * 1.2;
                // Both coefficients stay 1 unless the annex is CZ, a previous map is given, and
                // that map holds a cracked TransmissionZoneDIN for this tendon.
                double coefBegin = 1.0d;
                double coefEnd = 1.0d;
                if (annex == NationalAnnexCode.CZ && previousMapTendonLpt != null)
                {
                    TendonLptMap item;
                    if(previousMapTendonLpt.TryGetValue(tndRes.Tendon, out item))
                    {
                        // Begining and End are each read only when present in the previous map entry.
                        if (item.Begining != null && item.Begining.Result2 is TransmissionZoneDIN)
                        {
                            var tZone = item.Begining.Result2 as TransmissionZoneDIN;
                            if (tZone.Cracked == true)
                                coefBegin = 1.0d - tZone.CrackedLength;
                        }

                        if (item.End != null && item.End.Result2 is TransmissionZoneDIN)
                        {
                            var tZone = item.End.Result2 as TransmissionZoneDIN;
                            if (tZone.Cracked == true)
                                coefEnd = 1.0d - tZone.CrackedLength;
                        }
                    }                    
                }

                // The 1.2 factor is applied above, before the coefficient is known, so the begin
                // length is always scaled by 1.2 and then by coefBegin.
                trlBegin = trlBegin * coefBegin;

                //End
                if (tndRes.ListShortTermLosses.Any())
                {
                    // The end length is the distance from the last loss point back to trlEnd, and
                    // it is scaled the same way as the begin length. Example: last position 20 and
                    // trlEnd 19.5 give 0.5, which becomes 0.6 and then, with coefEnd 1, gives
                    // trlEnd 19.4.
                    var positionLast = tndRes.ListShortTermLosses.LastOrDefault().Point.Position;
                    var trlEndPosition = positionLast - trlEnd;
                    trlEndPosition = trlEndPosition * 1.2;
                    trlEndPosition = trlEndPosition * coefEnd;
                    // If ListShortTermLosses is empty, this step is skipped and trlEnd keeps its
                    // unscaled value, while trlBegin has already been scaled.
                    trlEnd = positionLast - trlEndPosition;
                }
            }
        }
    }
}
