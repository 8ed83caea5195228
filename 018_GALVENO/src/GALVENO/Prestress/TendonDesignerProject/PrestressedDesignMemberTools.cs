/*
 * Static helpers for prestressed design members: they fetch or create the prestressed attribute
 * and stressing beds, check that tendon geometry stays inside the member cross-sections, and group
 * a member's parts by construction stage. ValidationAllTendonsGeometry is the main check. It skips
 * members that IsValidDesignMember rejects, samples section points with GetListDesignMemberPoints,
 * uses IsWsBeam for the pretension shape test and NoTendonExclusion to word its report.
 * GetPrestressedDesignMemberStagesContext first picks stages and members through
 * GetPrestressedStageContext, then cuts each stage's members into runs with CreatePartsOfDM. No
 * state is kept between calls; every helper works only on the model and member passed in.
 */
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.ConcreteSetup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.StructModel.Structure.Prestress;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Common;
using CI.Common;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.Prestress;
using System.Windows;
using static CI.Geometry3D.PlaneIntersectionOperation;
using GALVENO.Services.Setup.Concrete.SIA;
using SyneLin.StructModel.ConcreteSetup;
using StructuralModelTools;


namespace GALVENO.Prestress.TendonDesignerProject
{
    public class PrestressedDesignMemberTools
    {
        /// <summary>
        /// Holds no state; every other member of the class is static and can be called without an
        /// instance.
        /// </summary>
        public PrestressedDesignMemberTools()
        {
        }

        /// <summary>
        /// Gets the prestressed attribute from the design member
        /// </summary>
        /// <param name="designMember"></param>
        /// <returns>IPrestressedAttribute</returns>
        public static IPrestressedAttribute GetPrestressedAttribute(IStructuralModel structuralModel, IDesignMember designMember, bool createNew = true)
        {
            // A null design member yields null before any lookup, so callers must be ready for a
            // null result even when createNew is true.
            if (designMember == null)
            {
                return null;
            }
            IPrestressedAttribute prestressedAttribute = designMember.GetAttribute<IPrestressedAttribute>();

            if (prestressedAttribute == null)
            {
                // When no attribute exists, a null model (no factory to create one) or createNew
                // false returns null and leaves the member unchanged.
                if (structuralModel == null || createNew == false)
                {
                    return null;
                }
                // The new attribute is attached to the member, so later calls find it through
                // GetAttribute instead of creating another one.
                prestressedAttribute = structuralModel.CheckStructMemberFactory.CreatePrestressedAttribute();
                designMember.AddAttribute(prestressedAttribute);
            }

            return prestressedAttribute;
        }

        /// <summary>
        /// Gets the ICheckMember object from the design member.
        /// </summary>
        /// <param name="structuralModel"></param>
        /// <param name="designMember"></param>
        /// <returns></returns>
        public static ICheckMember GetCheckMember(IStructuralModel structuralModel, IDesignMember designMember)
        {
            return MemberDesignGroupTools.GetCheckMember(structuralModel, designMember);
        }

        public static bool IsDesignMembersUnique(IDesignMember designMember, IList<IMember1D> members, IContainerStorage containerStorage)
        {
            // The member being checked is excluded by reference, so its own members never count as
            // conflicts; any other design member sharing even one member gives false, and an empty
            // members list always gives true.
            foreach (IDesignMember dm in containerStorage.GetContainer<IDesignMember>().GetElements().Values.Where(dm => dm != designMember))
            {
                if (dm.Members.Any(m => members.Contains(m)))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidDesignMember(IStructuralModel structuralModel, IDesignMember designMember)
        {
            if (designMember == null)
            {
                return false;
            }

            // check whether beam parts are well decomposed
            IList<int> multiples;
            // IsValidBeam reports through an out list; a negative entry in multiples rejects the
            // member even when the decomposition itself is reported valid.
            bool valid = BeamDecomposer.IsValidBeam(designMember.Members.OfType<IMember1D>(), out multiples);
            if (valid)
            {
                valid = !multiples.Any(o => o < 0);
            }
            return valid;
        }

        public static IStressingBed GetStressingBed(IStructuralModel structuralModel, bool createNew)
        {
            // Precondition: structuralModel must be non-null, since its container storage and
            // prestress factory are used directly.
            IContainer<IStressingBed> stressingBedContainer = structuralModel.ContainerStorage.GetContainer<IStressingBed>();

            // An existing bed is reused only when createNew is false; an empty container, or
            // createNew true, always leads to a new bed.
            if (stressingBedContainer.Any() && !createNew)
            {
                return stressingBedContainer.First();
            }

            // The bed is named "SB" plus its id and filled with defaults; the container is
            // refreshed last so it reflects the newly created bed.
            IStressingBed newstressingBed = structuralModel.PrestressFactory.CreateStressingBed();
            newstressingBed.Name = string.Format("SB{0}", newstressingBed.Id);
            SetStressingBedDefault(newstressingBed, structuralModel);
            stressingBedContainer.Refresh();

            return newstressingBed;
        }

        public static IStressingBed GetNewStressingBed(IStructuralModel structuralModel, IStressingBed prototype)
        {
            // The bed is created outside the container, so it is not registered in the model. A
            // null prototype leaves it with whatever the factory sets, without
            // SetStressingBedDefault being applied.
            IStressingBed newstressingBed = structuralModel.PrestressFactory.CreateStressingBedOutsideContainer();

            if (newstressingBed != null && prototype != null)
            {
                prototype.CopyTo(newstressingBed);
            }
            return newstressingBed;
        }

        private static void SetStressingBedDefault(IStressingBed stressingBed, IStructuralModel structuralModel)
        {
            // Duration values and the stressing procedure are set on every bed; the code-specific
            // fields below are set only when the runtime type matches, so any other bed type gets
            // just these three settings.
            stressingBed.DurationOfKeepingStress = 300;
            stressingBed.DurationOfShortTermRelaxation = 57600;
            stressingBed.StressingProcedure = structuralModel.PrestressFactory.CreateStressingProcedureType(ProcedureType.SettingTendonPushingIncreasingStress);

            if (stressingBed is IStressingBedEc2)
            {
                IStressingBedEc2 stressingBedEc2 = (IStressingBedEc2)stressingBed;

                stressingBedEc2.DeformationCalculation = true;
                stressingBedEc2.LengthPrestressingUnits = 50;
                stressingBedEc2.NumberOfPrestressingUnits = 1;
                stressingBedEc2.ShorteningStressingBedDueStressingAllPrestressingUnits = 0.001;
                stressingBedEc2.AnchorageSet = 0.002;
                stressingBedEc2.TemperatureCalculation = true;
                stressingBedEc2.TemperatureCoeff = 0.5;
                // Temperatures are given in degrees Celsius and converted to system units with
                // CentigradeToSystem before being stored.
                stressingBedEc2.TemperatureTmax = CI.Mathematics.Conversions.CentigradeToSystem(50);
                stressingBedEc2.TemperatureT0 = CI.Mathematics.Conversions.CentigradeToSystem(20);
                // Only the Ec2 bed gets a tendon releasing mode; the SIA branch sets the same
                // deformation and temperature values but no releasing mode.
                stressingBedEc2.TendonReleasing = TendonReleasing.SimultaneousReleasingAllTendons;
            }
            else if (stressingBed is IStressingBedSIA)
            {
                IStressingBedSIA stressingBedSIA = (IStressingBedSIA)stressingBed;

                stressingBedSIA.DeformationCalculation = true;
                stressingBedSIA.LengthPrestressingUnits = 50;
                stressingBedSIA.NumberOfPrestressingUnits = 1;
                stressingBedSIA.ShorteningStressingBedDueStressingAllPrestressingUnits = 0.001;
                stressingBedSIA.AnchorageSet = 0.002;
                stressingBedSIA.TemperatureCalculation = true;
                stressingBedSIA.TemperatureCoeff = 0.5;
                stressingBedSIA.TemperatureTmax = CI.Mathematics.Conversions.CentigradeToSystem(50);
                stressingBedSIA.TemperatureT0 = CI.Mathematics.Conversions.CentigradeToSystem(20);
            }
        }

        /// <summary>
        /// Controls whether the tendons are within the boundaries of their belonging design members.
        /// </summary>
        /// <param name="structuralModel">structural model</param>
        /// <param name="message">list of found errors. When zero errors are found, message is empty.</param>
        /// <returns>boolean result</returns>
        public static bool ValidationAllTendonsGeometry(IStructuralModel structuralModel, out string message)
        {
            // message stays empty on every path that returns true, and is filled only when an
            // error is found.
            message = string.Empty;
            StringBuilder stringBuilder = new StringBuilder();

            IContainer<IPretensionedTendon> pretensionedContainer = null;
            structuralModel.ContainerStorage.TryGetContainer(out pretensionedContainer);
            IContainer<IBondedTendon> postensionedContainer = null;
            structuralModel.ContainerStorage.TryGetContainer(out postensionedContainer);

            // With neither tendon container present there is nothing to check, so the model
            // passes.
            if (pretensionedContainer == null && postensionedContainer == null)
            {
                return true;
            }

            IContainer<IDesignMember> memberContainer = null;
            structuralModel.ContainerStorage.TryGetContainer(out memberContainer);
            if (memberContainer == null)
            {
                return true;
            }

            bool isStagedStructure;
            // IsStructureStaged returns a flag and an out flag; the one-stage flag is kept only
            // when the out flag is false, and it disables the pretension shape test at the member
            // loop.
            bool isOneStageStructure = StructuralModelTools.ConstructionStageTools.IsStructureStaged(structuralModel, out isStagedStructure);
            isOneStageStructure = isOneStageStructure && !isStagedStructure;
            IContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> stageContainer;
            structuralModel.ContainerStorage.TryGetContainer(out stageContainer);

            bool isSuccess = true;
            foreach (IDesignMember designMember in memberContainer.GetElements().Values)
            {
                IPrestressedAttribute atr = designMember.GetAttribute<IPrestressedAttribute>();
                // Members without a prestressed attribute, or with an invalid beam decomposition,
                // are skipped without any message.
                if (atr == null || !IsValidDesignMember(structuralModel, designMember))
                {
                    continue;
                }

                if (atr.Tendons.OfType<IPretensionedTendon>().Any())
                {
                    //check pretension definition
                    bool isShapeStraight = false;
                    bool isSimpleSupported = false;

                    SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage buildStage = null;
                    bool isStaged;
                    if (StructuralModelTools.ConstructionStageTools.IsStructureStaged(structuralModel, out isStaged))
                    {
                        // The build stage is the first stage whose load cases contain the load
                        // case of the member's first pretensioned tendon. It is null when no stage does or when
                        // the structure is not staged.
                        buildStage = stageContainer.GetElements().Values.FirstOrDefault(st => st.LoadCases.Contains(atr.Tendons.OfType<IPretensionedTendon>().First().LoadCase));
                    }

                    // IsValidPretensioned reports straightness and simple support through the ref
                    // flags; each flag left false adds its own line under the member's name,
                    // followed by a blank separator line.
                    if (!isOneStageStructure && !Services.Common.BeamDecomposition.IsValidPretensioned(designMember.Members.OfType<IMember1D>(), structuralModel, buildStage, IsWsBeam(structuralModel), ref isShapeStraight, ref isSimpleSupported))
                    {
                        stringBuilder.AppendLine(string.Format(Prestress.TendonDesignerProject.Properties.Resources.DesignMember, designMember.Name));
                        if (!isShapeStraight)
                        {
                            stringBuilder.AppendLine(Prestress.TendonDesignerProject.Properties.Resources.NotStraightBeam);
                        }
                        if (!isSimpleSupported)
                        {
                            stringBuilder.AppendLine(Prestress.TendonDesignerProject.Properties.Resources.NotSimpleSupportedBeam);
                        }
                        stringBuilder.AppendLine("");
                        isSuccess = false;
                    }
                }

                // The sampling spacing is the shortest total length among the member's valid
                // tendons, summing all polylines of each final geometry; for tendons of 12.0 and
                // 7.5 the spacing is 7.5. With no valid tendon it stays at MaxValue and
                // GetListDesignMemberPoints adds no intermediate samples.
                double minDist = double.MaxValue;
                foreach (var tendon in atr.Tendons)
                {
                    if (tendon.Geometry.IsValid)
                    {
                        double minTendonDist = 0;
                        foreach (IPolyLine3D pl in tendon.Geometry.FinalGeometry)
                        {
                            minTendonDist += pl.GetLength();
                        }
                        minDist = Math.Min(minDist, minTendonDist);
                    }
                }

                //filtr dm points
                List<Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>> dmPoints = GetListDesignMemberPoints(designMember, minDist);

                //provider for tendon point tests
                var cache = new List<Tuple<int, int, PointInsideRegion2D>>();

                foreach (var tendon in atr.Tendons)
                {
                    // An invalid tendon always marks failure. Once the report already holds more
                    // than ten characters, any further error ends the whole validation, appending
                    // "..." and the hint and returning false at once.
                    if (!tendon.Geometry.IsValid)
                    {
                        isSuccess = false;
                        if (stringBuilder.Length > 10)
                        {
                            stringBuilder.AppendLine("...");
                            stringBuilder.AppendLine(Prestress.TendonDesignerProject.Properties.Resources.CheckGeometryInTD);
                            message = stringBuilder.ToString();
                            return false;
                        }
                        stringBuilder.AppendLine(string.Format(Prestress.TendonDesignerProject.Properties.Resources.TendonInvalidGeometry, tendon.Name));
                        continue;
                    }

                    // Stages are taken in time order up to and including the first stage whose
                    // load cases contain the tendon's load case; if none contains it, all stages
                    // are collected, and the list stays empty without a stage container.
                    IList<IConstructionStage> stagesUpToTendonLoadCaseStageincludingTendonLcStage = new List<IConstructionStage>();
                    if (stageContainer != null)
                    {
                        foreach (var stage in stageContainer.GetElements().Values.OrderBy(s => s.Time))
                        {
                            stagesUpToTendonLoadCaseStageincludingTendonLcStage.Add(stage);
                            if (stage.LoadCases.Contains(tendon.LoadCase))
                            {
                                break;
                            }
                        }
                    }

                    IList<ITendon> tendonsToCheck = new List<ITendon>();
                    // A pretensioned group is split into its member tendons so each is tested on
                    // its own, but report lines still use the group's name.
                    if (tendon is IPretensionedTendonGroup)
                    {
                        foreach (var t in (tendon as IPretensionedTendonGroup).Tendons)
                        {
                            tendonsToCheck.Add(t);
                        }
                    }
                    else
                    {
                        tendonsToCheck.Add(tendon);
                    }

                    foreach (var t in tendonsToCheck)
                    {
                        // Allocation lists the model items the tendon is assigned to; only sample
                        // points on those members are tested, so points on other members never
                        // fail the tendon.
                        IList<IModelItem> allocationMembers = (t as ITendonSolverData).Allocation;

                        //prochazeni bodu navrhoveho clenu/member
                        bool containsPoint = false;
                        foreach (Tuple<Matrix44, ICrossSection, IElement1D, IMember1D> dmPoint in dmPoints)
                        {
                            //pokud ma tendon v alokaci tento prvek, pak projde test -> vzit jeho CSS, vypocitat vzdalenost tendonu v t a vzit vsechny casti css, ktere kandiduji obsahovat tento tendon v tomto bode
                            //je-li prusecik, pak v tomhle miste provedu kontrolu 
                            if (allocationMembers.Contains(dmPoint.Item4))
                            {
                                PlaneIntersection plInLcsX = null;

                                // The tendon is cut by the plane through the sample origin that is
                                // normal to the local X axis, with tolerance 10e-7 (that is 1e-6);
                                // a point with no intersection is not tested.
                                if (t.Geometry.FinalGeometry.GetNearestPlaneIntersection(dmPoint.Item1.AxisX, dmPoint.Item1.Origin, ref plInLcsX, 10e-7))
                                {
                                    bool isInside = true;
                                    //prevedu na 2D point v LCS css v bode dmPoint
                                    IPoint3D pointInLCS = dmPoint.Item1.TransformToLCS(plInLcsX.Intersection);
                                    // The intersection is expressed in the section's local system,
                                    // and its Y and Z form the 2D point in the cross-section
                                    // plane.
                                    Point point = new Point(pointInLCS.Y, pointInLCS.Z);

                                    // construction stages up to item et
                                    int upToPhase = Int32.MaxValue;

                                    // Of the two stage cross sections returned for the element,
                                    // the one whose cross-section id matches the sample's section
                                    // is used; if neither matches, the phase limit stays
                                    // unrestricted.
                                    Tuple<IConstructionStageCrossSection, IConstructionStageCrossSection> crossSectionParts = StructuralModelTools.ConstructionStageTools.GetCrossSectionParts(structuralModel, dmPoint.Item3);
                                    if (crossSectionParts != null && crossSectionParts.Item1 != null && crossSectionParts.Item2 != null)
                                    {
                                        IConstructionStageCrossSection stageCrossSection = null;
                                        if (crossSectionParts.Item1.CrossSection.Id == dmPoint.Item2.Id)
                                        {
                                            stageCrossSection = crossSectionParts.Item1;
                                        }
                                        else if (crossSectionParts.Item2.CrossSection.Id == dmPoint.Item2.Id)
                                        {
                                            stageCrossSection = crossSectionParts.Item2;
                                        }

                                        if (stageCrossSection != null)
                                        {
                                            // The phase limit starts at 1 and rises to the highest
                                            // phase among components whose part stage lies in the
                                            // collected stages. For components with phases 1, 2
                                            // and 3, where only parts 0 and 1 belong to those
                                            // stages, the limit is 2 and component 3 is ignored.
                                            upToPhase = 1;
                                            for (int i = 0; i < dmPoint.Item2.Components.Items.Count; i++)
                                            {
                                                ICssComponent item = dmPoint.Item2.Components.Items[i];

                                                ICrossSectionPartInfo itemStage;
                                                if (stageCrossSection.CrossSectionParts.TryGetValue(i, out itemStage))
                                                {
                                                    if (stagesUpToTendonLoadCaseStageincludingTendonLcStage.Contains(itemStage.Stage))
                                                    {
                                                        upToPhase = Math.Max(item.Phase, upToPhase);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //check point only to items visible in given phase
                                    isInside = false;
                                    // The point counts as inside when any component within the
                                    // phase limit contains it; the first hit ends the search.
                                    for (int i = 0; i < dmPoint.Item2.Components.Items.Count; i++)
                                    {
                                        ICssComponent item = dmPoint.Item2.Components.Items[i];

                                        if (item.Phase <= upToPhase)
                                        {
                                            Tuple<int, int, PointInsideRegion2D> insidePointDrover = cache.FirstOrDefault(it => it.Item1 == dmPoint.Item2.Id && it.Item1 == i);
                                            if (insidePointDrover == null)
                                            {
                                                insidePointDrover = new Tuple<int, int, PointInsideRegion2D>(dmPoint.Item2.Id, i, new PointInsideRegion2D(item.Geometry));
                                            }
                                            // The region test uses a tolerance of 1e-12, so a
                                            // point lying on a component's edge is decided by the
                                            // region tester.
                                            if (insidePointDrover.Item3.IsInside(ref point, 1e-12))
                                            {
                                                isInside = true;
                                                break;
                                            }
                                        }
                                    }

                                    containsPoint = isInside;
                                    // A point outside every visible component marks failure,
                                    // applying the same ten-character cutoff as for invalid
                                    // geometry.
                                    if (!containsPoint)
                                    {
                                        isSuccess = false;
                                        if (stringBuilder.Length > 10)
                                        {
                                            stringBuilder.AppendLine("...");
                                            stringBuilder.AppendLine(Prestress.TendonDesignerProject.Properties.Resources.CheckGeometryInTD);
                                            message = stringBuilder.ToString();
                                            return false;
                                        }
                                        stringBuilder.AppendLine(string.Format(Prestress.TendonDesignerProject.Properties.Resources.TendonOutsideCss, tendon.Name));

                                        // The second line tells whether tendons are excluded, as
                                        // read from the calculation setup for the model's design
                                        // code.
                                        if (NoTendonExclusion(structuralModel))
                                        {
                                            stringBuilder.AppendLine(string.Format(Prestress.TendonDesignerProject.Properties.Resources.TendonsNotExcluded, tendon.Name));
                                        }
                                        else
                                        {
                                            stringBuilder.AppendLine(string.Format(Prestress.TendonDesignerProject.Properties.Resources.TendonsExcluded, tendon.Name));
                                        }
                                        // Breaking here stops sampling this tendon, so each tendon
                                        // adds at most one outside message.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The hint to check geometry is appended once at the end, and only when some check
            // failed.
            if (!isSuccess)
            {
                stringBuilder.AppendLine(Prestress.TendonDesignerProject.Properties.Resources.CheckGeometryInTD);
                message = stringBuilder.ToString();
            }
            return isSuccess;
        }

        private static bool NoTendonExclusion(IStructuralModel structuralModel)
        {
            // The flag is read from the first calculation setup of the type used for the design
            // code: EUROCODE reads IConcSetupECEN, CZECH reads IConcSetupSIA. Any other code, or a
            // missing setup, gives false.
            switch (structuralModel.DesignCode)
            {
                case CountryCode.EUROCODE:
                    IConcSetupECEN ciEurocode2 = structuralModel.ContainerStorage
                        .GetContainer<ICalculationSetup>()
                      .OfType<IConcSetupECEN>()
                      .FirstOrDefault();
                    if (ciEurocode2 != null)
                    {
                        return ciEurocode2.NoTendonExclusion;
                    }
                    break;
                case CountryCode.CZECH:
                    IConcSetupSIA ciCzech = structuralModel.ContainerStorage
                        .GetContainer<ICalculationSetup>()
                      .OfType<IConcSetupSIA>()
                      .FirstOrDefault();
                    if (ciCzech != null)
                    {
                        return ciCzech.NoTendonExclusion;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Points with CS definition to check if they are included in any of tendon reduced css in this point
        /// </summary>
        /// <param name="designMember"></param>
        /// <returns></returns>
        private static List<Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>> GetListDesignMemberPoints(IDesignMember designMember, double minDist)
        {
            List<Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>> dmPoints = new List<Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>>();
            Tuple<Matrix44, ICrossSection, IElement1D, IMember1D> lastPoint = null;
            foreach (IMember1D member in designMember.Members.OfType<IMember1D>())
            {
                foreach (IElement1D element in member.Elements1D)
                {
                    // The start of each element is sampled with its begin section and its local
                    // system at relative position 0, eccentricities included.
                    ICrossSection cs = element.CrossSectionBegin;
                    Matrix44 matrix = element.GetLcsOnPositionWithEccentricities(0) as Matrix44;
                    if (lastPoint != null)
                    {
                        if (lastPoint.Item2.Id != cs.Id || !lastPoint.Item1.EqualsTo(matrix, epsilon: 1e-10) || lastPoint.Item3 != element || lastPoint.Item4 != member)
                        {
                            dmPoints.Add(new Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>(matrix, cs, element, member));
                        }
                    }
                    else
                    {
                        dmPoints.Add(new Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>(matrix, cs, element, member));
                    }

                    //test sampling distance
                    double length = element.LineSegment.GetLength();

                    // Intermediate samples are added only when minDist is finite and the element
                    // is longer than minDist by more than 0.001. For length 10 and minDist 3,
                    // steps is 4 and dist is 2.5, giving samples at 2.5, 5.0 and 7.5 (relative
                    // 0.25, 0.5 and 0.75); the two ends are added separately.
                    if (!double.IsPositiveInfinity(minDist) && length.IsGreater(minDist, 0.001))
                    {
                        int steps = (int)Math.Ceiling(length / minDist);
                        double dist = length / steps;
                        for (int i = 1; i < steps; i++)
                        {
                            double distance = i * dist;
                            Matrix44 matrix2 = element.GetLcsOnPositionWithEccentricities(distance / length) as Matrix44;
                            ICrossSection cs2 = element.CrossSectionBegin;
                            // When the end section differs by reference from the begin section,
                            // the section is interpolated at the same relative position; otherwise
                            // the begin section is reused.
                            if (element.CrossSectionEnd != cs2)
                            {
                                cs2 = CrossSectionInterpolation.InterpolateCrossSection(element.CrossSectionBegin, element.CrossSectionEnd, false, distance / length);
                            }
                            dmPoints.Add(new Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>(matrix2, cs2, element, member));
                        }
                    }

                    // The element end is always added, so where two elements meet, both the end of
                    // one and the start of the next appear in the list.
                    cs = element.CrossSectionEnd;
                    matrix = element.GetLcsOnPositionWithEccentricities(1) as Matrix44;
                    dmPoints.Add(new Tuple<Matrix44, ICrossSection, IElement1D, IMember1D>(matrix, cs, element, member));
                }
            }
            return dmPoints;
        }

        private static void AddString(ref string message, string add)
        {
            // Joins with a newline only when message already has text, so the first addition gets
            // no leading line break.
            if (!String.IsNullOrEmpty(message))
            {
                message += Environment.NewLine;
            }

            message += add;
        }

        #region creation of prestressed stages context

        /// <summary>
        /// Returns a list of DesignMemberStageContext. Key is a construction stage, value is string of member names/ids that are relevant to given stage
        /// </summary>
        /// <param name="designMember"></param>
        /// <returns></returns>
        public static IDictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<DesignMemberStageContext>> GetPrestressedDesignMemberStagesContext(IStructuralModel structuralModel, IDesignMember designMember, bool partsWithName, bool stagedStructure)
        {
            Dictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<DesignMemberStageContext>> returnVal = new Dictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<DesignMemberStageContext>>();

            // Each stage from GetPrestressedStageContext is split into runs of members; a stage
            // that yields no runs is left out of the result.
            foreach (KeyValuePair<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<IMember1D>> kvp in GetPrestressedStageContext(structuralModel, designMember, stagedStructure))
            {
                var createdList = CreatePartsOfDM(structuralModel, kvp.Key, kvp.Value, designMember);
                List<DesignMemberStageContext> createdPartList = new List<DesignMemberStageContext>();
                foreach (var set in createdList)
                {
                    string memberDescription = string.Empty;
                    if (partsWithName)
                    {
                        // The part is described either by joined member names or by a compact id
                        // string, depending on partsWithName.
                        memberDescription = ParseHelper.CreateNamesString(set.Item1.Select(item => item.Name).ToList());
                    }
                    else
                    {
                        memberDescription = ParseHelper.UnParseID(set.Item1.Select(item => item.Id).ToList());
                    }
                    createdPartList.Add(new DesignMemberStageContext(kvp.Key, set.Item1, memberDescription, set.Item2));
                }

                if (createdPartList.Any())
                {
                    returnVal.Add(kvp.Key, createdPartList);
                }
            }

            return returnVal;
        }

        private static IDictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<IMember1D>> GetPrestressedStageContext(IStructuralModel structuralModel, IDesignMember designMember, bool stagedStructure)
        {
            Dictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<IMember1D>> returnVal = new Dictionary<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage, IList<IMember1D>>();

            // Stages are taken in time order, and only those with at least one permanent
            // prestressing load case are considered.
            var stages = ConstructionStageTools.GetConstructionStageOrderedByTime(structuralModel);
            var elements = structuralModel.ContainerStorage.GetContainer<IMember1D>().GetElements().Values.ToList();
            foreach (var stage in stages.Where(st => st.LoadCases.Any(lc => lc.IsPermanentPrestressing)))
            {
                // For a non-staged structure every 1D member of the model is a candidate; for a
                // staged one, only the elements active in this stage are.
                IEnumerable<IModelItem> stageElements = elements;
                if (stagedStructure == true)
                {
                    stageElements = ConstructionStageTools.GetStageStructuralElements(structuralModel, stage);
                }

                // Candidates are limited to members of this design member.
                var members = stageElements.Where(m => designMember.Members.Contains(m)).OfType<IMember1D>();
                if (members.Any())
                {
                    // The stage's prestressing kinds come from its load cases; a stage can be both
                    // pretensioned and post-tensioned.
                    bool isPostensioned = stage.LoadCases.Any(lc => lc.IsPermanentPrestressingPosttensioned);
                    bool isPretensioned = stage.LoadCases.Any(lc => lc.IsPermanentPrestressingPretensioned);

                    List<IMember1D> validmembers = new List<IMember1D>();
                    foreach (var member in members)
                    {
                        // A member without a local time axis is always accepted; with an axis, it
                        // is accepted only when the axis marks this stage with a type that matches
                        // a kind present in the stage, "both" matching either kind.
                        var axis = (member as IMemberAttributes).GetAttribute<IMemberLocalTimeAxis>();
                        if (axis != null)
                        {
                            if (isPretensioned)
                            {
                                if (axis.Stages.Any(st => st.Key == stage && (st.Value == lcpType.pretensioned || st.Value == lcpType.both)))
                                {
                                    validmembers.Add(member);
                                }
                            }

                            if (isPostensioned)
                            {
                                if (axis.Stages.Any(st => st.Key == stage && (st.Value == lcpType.postensioned || st.Value == lcpType.both)))
                                {
                                    validmembers.Add(member);
                                }
                            }
                        }
                        else
                        {
                            validmembers.Add(member);
                        }
                    }

                    // A stage is recorded only when at least one member passes.
                    if (validmembers.Any())
                    {
                        returnVal.Add(stage, validmembers);
                    }
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Creates new parts according to axial system of particular stage
        /// </summary>
        /// <param name="designMember"></param>
        /// <returns></returns>
        private static IList<Tuple<IList<IMember1D>, SyneLin.StructModel.Libraries.ConstructionStage.lcpType>> CreatePartsOfDM(IStructuralModel structuralModel, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, IList<IMember1D> selMembers, IDesignMember designMember)
        {
            // Runs are built separately for pretensioned and post-tensioned action by walking the
            // design member's members in order, then pre and post runs with the same members are
            // merged into "both". For members A, B and C, all selected, with A and B marked both
            // and C post-tensioned, the pre run is [A, B] and the post run is [A, B, C]; they
            // differ, so the result is [A, B] pretensioned and [A, B, C] post-tensioned.
            List<IList<IMember1D>> preIndependentSets = new List<IList<IMember1D>>();
            List<IList<IMember1D>> postIndependentSets = new List<IList<IMember1D>>();
            // The remaining lists start as copies of selMembers; removing a member once it joins a
            // run keeps it in at most one run per kind.
            List<IMember1D> preRemainMembers = selMembers.ToList();
            List<IMember1D> postRemainMembers = selMembers.ToList();
            List<IMember1D> preper = new List<IMember1D>();
            List<IMember1D> postper = new List<IMember1D>();

            //split into seperate parts depending how preten/posten acts during the stage
            foreach (IMember1D member in designMember.Members.OfType<IMember1D>())
            {
                bool preProcessed = false;
                bool postProcessed = false;
                var axis = (member as IMemberAttributes).GetAttribute<IMemberLocalTimeAxis>();
                // Only the axis entry for this stage decides the member's kind, and a member
                // without such an entry closes any open run below.
                if (axis!=null && axis.Stages.Any(st=>st.Key==stage))
                {
                    var lcpt = axis.Stages.FirstOrDefault(st => st.Key == stage).Value;

                    if (lcpt == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.pretensioned || lcpt == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.both)
                    {
                        preProcessed = true;
                        if (preRemainMembers.Contains(member))
                        {
                            preper.Add(member);
                            preRemainMembers.Remove(member);
                        }
                        else
                        {
                            // A member marked for this kind but not selected for the stage ends
                            // the current run instead of joining it.
                            if (preper.Any())
                            {
                                preIndependentSets.Add(preper.ToList());
                                preper.Clear();
                            }
                        }
                    }
                    if (lcpt == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.postensioned || lcpt == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.both)
                    {
                        postProcessed = true;
                        if (postRemainMembers.Contains(member))
                        {
                            postper.Add(member);
                            postRemainMembers.Remove(member);
                        }
                        else
                        {
                            if (postper.Any())
                            {
                                postIndependentSets.Add(postper.ToList());
                                postper.Clear();
                            }
                        }
                    }
                }

                // A member not marked for a kind closes that kind's open run, so every run is
                // contiguous in member order.
                if (!preProcessed && preper.Any())
                {
                    preIndependentSets.Add(preper.ToList());
                    preper.Clear();
                }
                if (!postProcessed && postper.Any())
                {
                    postIndependentSets.Add(postper.ToList());
                    postper.Clear();
                }
            }
            // Runs still open after the last member are flushed here.
            if (preper.Any())
            {
                preIndependentSets.Add(preper.ToList());
            }
            if (postper.Any())
            {
                postIndependentSets.Add(postper.ToList());
            }

            //merge seeted parts
            List<Tuple<IList<IMember1D>, SyneLin.StructModel.Libraries.ConstructionStage.lcpType>> returnVal = new List<Tuple<IList<IMember1D>, SyneLin.StructModel.Libraries.ConstructionStage.lcpType>>();

            foreach (var preSet in preIndependentSets)
            {
                bool contains = false;
                foreach (var postSet in postIndependentSets)
                {
                    // Runs match only when they have the same count and every pre member is in the
                    // post run.
                    if (preSet.Count == postSet.Count)
                    {
                        bool overlap = true;
                        foreach (var item in preSet)
                        {
                            if (!postSet.Contains(item))
                            {
                                overlap = false;
                                break;
                            }
                        }
                        if (overlap)
                        {
                            contains = true;
                        }
                    }
                    if (contains)
                    {
                        returnVal.Add(Tuple.Create(preSet, SyneLin.StructModel.Libraries.ConstructionStage.lcpType.both));
                        // The matched post run is removed so it is not emitted again as
                        // post-tensioned; the break right after the removal means the loop never
                        // goes on over the changed list.
                        postIndependentSets.Remove(postSet);
                        break;
                    }
                }

                if (!contains)
                {
                    returnVal.Add(Tuple.Create(preSet, SyneLin.StructModel.Libraries.ConstructionStage.lcpType.pretensioned));
                }
            }

            // Post runs left without a pretensioned twin are emitted as post-tensioned only.
            foreach (var postSet in postIndependentSets)
            {
                returnVal.Add(Tuple.Create(postSet, SyneLin.StructModel.Libraries.ConstructionStage.lcpType.postensioned));
            }

            return returnVal;
        }

        #endregion

        /// <summary>
        /// Checks whether the structural model was made by the structure model generator WSbeam
        /// </summary>
        /// <param name="structModel">structural model</param>
        /// <returns>boolean result</returns>
        public static bool IsWsBeam(IStructuralModel structModel)
        {
            // The origin is looked up under the named instance "ModelGenerator". The result is
            // true only when it is an IStructuralModelOrigin whose GeneratorData is
            // WSStructModelGeneratorData and whose app name, lower-cased, equals the expected
            // name.
            IDictionary<string, object> map = structModel.ContainerStorage.NamedInstanceMap;
            object val = null;
            map.TryGetValue("ModelGenerator", out val);

            IStructuralModelOrigin origin = val as IStructuralModelOrigin;
            if (origin != null)
            {
                WSStructModelGeneratorData data = origin.GeneratorData as WSStructModelGeneratorData;
                if (data != null && data.AppWSName.ToLower() == "wsbeam")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
