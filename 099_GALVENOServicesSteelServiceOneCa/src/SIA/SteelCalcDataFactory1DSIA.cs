/*
 * Builds the per-section input for SIA steel checks of one 1D member under one load combination,
 * and decides beforehand whether that input is needed. Both public methods read the project's SIA
 * steel setup from container storage under element key 1, fall back to a factory-made setup, and
 * combine it with the design options to tell whether a deflection-only preparation is suppressed.
 * Create then either hands off to CreateDeflectionCheckCutData or walks every FEM result section
 * of the member, attaching internal forces, buckling-list indices and LTB data to each kept
 * section. When the member's steel data defines a check field longer than 0.001, only sections
 * inside it are kept and interpolated sections are placed exactly at its begin and end. The result
 * is a SteelCalculationData1D whose Sections list follows the order in which FEM sections are
 * visited.
 */
using GALVENO.Results;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.Structures;
using SyneLin.WsBasicTypes;
using StructuralModelTools;
using System;
using GALVENO.StructModel.Materials;
using GALVENO.StructModel.Materials.IsoCodes;
using GALVENO.CalculationSetup;

using CI.Geometry3D;
using GALVENO.ServicesBase;

using GALVENO.Analysis;
using CI.DataModel;
using GALVENO.Extensions;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.Services.Setup.Steel.ECEN;

namespace GALVENO.Services.Steel.ServiceOne.Calculations.SIA
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is cached between calls and each call
    /// repeats the setup lookup.
    /// </summary>
    class SteelCalcDataFactory1DSIA
    {
        #region CanCalculate

        /// <summary>
        /// Returns false only when deflection-only data is requested and the suppress flag of the
        /// chosen source is set. The source is the project SIA setup when
        /// UseCheckSettingsFromProjectSetup is true, otherwise the SIA design options. Every other
        /// case returns true, and pointCalc and member are not read. The decision matches the null
        /// return at the start of Create's deflection-only branch.
        /// </summary>
        public static bool CanCalculate(
            GALVENO.Services.Common.ServiceOne.IServicePointCalculator pointCalc,
            Services.Steel.ServiceOne.Calculations.CalculationData.InputDataMessenger inputData, 
            GALVENO.StructModel.Structure.IMember1D member,
            GALVENO.SWCCCheckData.IDesignOptionSteelData designOptionSteelData)
        {
            // The as-cast gives null for non-SIA options; it is dereferenced only on the branch
            // that ignores project settings, so that branch needs SIA options.
            Services.Setup.Steel.SIA.IDesignOptionsSteelDataSIA designOptionSteelDataSia = designOptionSteelData as Services.Setup.Steel.SIA.IDesignOptionsSteelDataSIA;

            ISteelSetupSIA steelSetupSIA = null;
            IContainer<ISteelSetupSIA> steelSetupsContainer = null;
            if (inputData.StructModel.ContainerStorage.TryGetContainer<ISteelSetupSIA>(out steelSetupsContainer))
            {
                // Only the element under key 1 counts as the project setup; a missing container or
                // key leaves the variable null.
                steelSetupsContainer.GetElements().TryGetValue(1, out steelSetupSIA);
            }

            if (steelSetupSIA == null)
            {
                // The factory default keeps the flag checks below from ever reading a null setup.
                steelSetupSIA = inputData.StructModel.SteelClassFactory.CreateSteelSetupSIA();
            }

            if (inputData.PrepareDataOnlyForDeflectionCheck)
            {
                // The local starts true and is cleared when a suppress flag is set, so a false
                // value means the check is suppressed and the method reports that nothing can be
                // calculated.
                bool supressDeflectionCheck = true;
                if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
                {
                    if (steelSetupSIA.SuppressDeflectionCheck)
                    {
                        supressDeflectionCheck = false;
                    }
                }
                else
                {
                    if (designOptionSteelDataSia.SupressDeflectionCheck)
                    {
                        supressDeflectionCheck = false;
                    }
                }

                if (!supressDeflectionCheck)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion CanCalculate
        #region CreateSectionData

        /// <summary>
        /// Returns null when deflection data is suppressed or the member has no FEM sections;
        /// otherwise the returned data carries the SIA setup and the design options. callback,
        /// percentStart, percentEnd and progressTitle are not read here.
        /// </summary>
        public static GALVENO.Services.Common.ServiceOne.IServiceOneCalcData<SectionDataSteelCalc> Create(
            GALVENO.StructModel.Loading.CombiDescription combi,
            CI.DataModel.IModelItem member,
            GALVENO.SWCCCheckData.IDesignOptionSteelData designOptionSteelData,
            Services.Steel.ServiceOne.Calculations.CalculationData.InputDataMessenger inputData,
            SyneLin.Common.IWsCallback callback,
            double percentStart, double percentEnd, string progressTitle)
        {
            // One solver with a 4x4 mesh serves every cross-section lookup made during this call.
            ICrossSectionSolver crossSectionSolver = new K2Solver.CrossSectionFService(GALVENO.StructModel.MeshType.MT_4x4);
            Services.Setup.Steel.SIA.IDesignOptionsSteelDataSIA designOptionSteelDataSIA = designOptionSteelData as Services.Setup.Steel.SIA.IDesignOptionsSteelDataSIA;

            ISteelSetupSIA steelSetupSIA = null;
            IContainer<ISteelSetupSIA> steelSetupsContainer = null;
            if (inputData.StructModel.ContainerStorage.TryGetContainer<ISteelSetupSIA>(out steelSetupsContainer))
            {
                steelSetupsContainer.GetElements().TryGetValue(1, out steelSetupSIA);
            }

            if (steelSetupSIA == null)
            {
                steelSetupSIA = inputData.StructModel.SteelClassFactory.CreateSteelSetupSIA();
            }

            // Deflection-only runs skip all force and buckling work: they return null when
            // suppressed, with the same flag logic as CanCalculate, or delegate to
            // CreateDeflectionCheckCutData.
            if (inputData.PrepareDataOnlyForDeflectionCheck)
            {
                bool supressDeflectionCheck = true;
                if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
                {
                    if (steelSetupSIA.SuppressDeflectionCheck)
                    {
                        supressDeflectionCheck = false;
                    }
                }
                else
                {
                    if (designOptionSteelDataSIA.SupressDeflectionCheck)
                    {
                        supressDeflectionCheck = false;
                    }
                }

                if(!supressDeflectionCheck)
                {
                    return null;
                }

                SteelCalculationData1D steelCalculationData1D = CreateDeflectionCheckCutData(
                    combi,
                    member,
                    inputData);
                // The helper stores the ECEN setup it finds; this assignment replaces it with the
                // SIA setup cast to ICalculationSetup.
                steelCalculationData1D.SteelSetup = steelSetupSIA as GALVENO.Services.Setup.ICalculationSetup;
                steelCalculationData1D.DesignOptionSteelData = designOptionSteelData;
                return steelCalculationData1D;
            }

            SteelCalculationData1D steelCalculationData = new SteelCalculationData1D();
            steelCalculationData.SteelSetup = steelSetupSIA as GALVENO.Services.Setup.ICalculationSetup;
            steelCalculationData.DesignOptionSteelData = designOptionSteelData;

            bool cssIsZero = false;
            // The cross section at position 0.01 supplies the Alpha passed for the first section's
            // forces; later sections use the cs last resolved inside the section loop. cssIsZero
            // is passed by reference to every lookup but never read afterwards.
            ICrossSection cs = StructuralModelTools.StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(
                member as IMember1D,
                0.01,
                inputData.TapperedMemberCrossSectionCache,
                ref cssIsZero,
                crossSectionSolver);

            MomentDiagramsFromBuckling momentDiagramsFromBuckling = new MomentDiagramsFromBuckling();
            steelCalculationData.MomentDiagramsFromBuckling = momentDiagramsFromBuckling;
            // This writes into the shared inputData.ResultsSettings, so the setting stays
            // NORMALFORCE for any later user of inputData.
            inputData.ResultsSettings.TypeResults = TypeResults.NORMALFORCE;

            int numSections = inputData.FemResultsProvider.GetNumSection(
                inputData.ResultsStoragesDict,
                inputData.ResultsSettings,
                TypeResults.NORMALFORCE,
                member);

            // With no sections there is nothing to check, and null rather than empty data is
            // returned.
            if (numSections < 1)
            {
                return null;
            }

            // Each array maps a FEM section index to an index into
            // momentDiagramsFromBuckling.BucklingList, so they are sized by the section count to
            // line up with FEMIdent indices.
            int[] bucklingZZindex = new int[numSections];
            int[] bucklingZZindexForDeflectionY = new int[numSections];
            int[] bucklingZZindexForDeflectionZ = new int[numSections];
            int[] bucklingYYindex = new int[numSections];
            int[] bucklingLTBindex = new int[numSections];

            int[] bucklingZZindexForBuckling = new int[numSections];
            int[] bucklingLTBindexForBuckling = new int[numSections];
            int[] bucklingZZindexShortBuckling = new int[numSections];
            int[] bucklingLTBindexShortBuckling = new int[numSections];

            // -1 marks a section with no assigned buckling entry; a section still holding -1 in
            // any of the nine arrays is dropped in the section loop.
            for (int i = 0; i < numSections; i++)
            {
                bucklingZZindex[i] = -1;
                bucklingZZindexForDeflectionY[i] = -1;
                bucklingZZindexForDeflectionZ[i] = -1;
                bucklingYYindex[i] = -1;
                bucklingLTBindex[i] = -1;

                bucklingZZindexForBuckling[i] = -1;
                bucklingLTBindexForBuckling[i] = -1;
                bucklingZZindexShortBuckling[i] = -1;
                bucklingLTBindexShortBuckling[i] = -1;
            }

            // Only its UseTheSameBucklingSystemForZZandYZasLTB flag is read, to choose how ZZid
            // and YZid are filled.
            ISystemLength1D systemLength1D = inputData.SystemLengthProvider.GetSystemByMember1D(
                member as IMember1D);

            // add buckling info
            Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.CreateBucklingPart(
                combi, inputData, member,
                BucklingDirection.yy, bucklingZZindex, bucklingLTBindexForBuckling, momentDiagramsFromBuckling);
            // With the call above, the five directions fill all nine arrays: yy fills
            // bucklingZZindex and bucklingLTBindexForBuckling, zz fills bucklingYYindex and
            // bucklingLTBindexShortBuckling, xx fills bucklingLTBindex only, uu fills
            // bucklingZZindexForDeflectionY and bucklingZZindexShortBuckling, and vv fills
            // bucklingZZindexForDeflectionZ and bucklingZZindexForBuckling. All share
            // momentDiagramsFromBuckling, whose BucklingList the indices point into.
            Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.CreateBucklingPart(
                combi, inputData, member,
                BucklingDirection.zz, bucklingYYindex, bucklingLTBindexShortBuckling, momentDiagramsFromBuckling);
            Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.CreateBucklingPart(
                combi, inputData, member,
                BucklingDirection.xx, bucklingLTBindex, null, momentDiagramsFromBuckling);
            Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.CreateBucklingPart(
                combi, inputData, member,
                BucklingDirection.uu, bucklingZZindexForDeflectionY, bucklingZZindexShortBuckling, momentDiagramsFromBuckling);
            Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.CreateBucklingPart(
                combi, inputData, member,
                BucklingDirection.vv, bucklingZZindexForDeflectionZ, bucklingZZindexForBuckling, momentDiagramsFromBuckling);

            // reduce section count by cut members
            bool cutProblem = false;
            double cutProblemBegin = 0.0;
            double cutProblemEnd = 0.0;
            IMemberAttributes memberAttributes = member as IMemberAttributes;
            if (memberAttributes != null)
            {
                if (memberAttributes.HasAttribute<ISteelMemberData>())
                {
                    ISteelMemberData steedMemberData = memberAttributes.GetAttribute<ISteelMemberData>();
                    cutProblemBegin = steedMemberData.CheckFieldBegin.AbsolutePositionFromStart;
                    cutProblemEnd = steedMemberData.CheckFieldEnd.AbsolutePositionFromStart;
                    // A field of 0.001 or shorter, or a member without ISteelMemberData, counts as
                    // no check field, and every section is then considered.
                    if (cutProblemEnd - cutProblemBegin > 0.001)
                    {
                        cutProblem = true;
                    }
                }
            }

            // These bracket the check field: addBeforeIndexOnCutProblemBegin is the last section
            // at or before the begin, beforeCutProblemBeginIndex the first after it,
            // beforeCutProblemEndIndex the last at or before the end, and
            // addBeforeIndexOnCutProblemEnd the first after it. The two ratios give how far back
            // from that following section each boundary lies, as a share of the section spacing.
            int addBeforeIndexOnCutProblemBegin = 0;
            int beforeCutProblemBeginIndex = 0;
            int beforeCutProblemEndIndex = 0;
            int addBeforeIndexOnCutProblemEnd = 0;
            double distanceInPercentBetweenBeforeCutProblemIndexAndBegin = 0.0;
            double distanceInPercentBetweenBeforeCutProblemIndexAndEnd = 0.0;

            //add additional section to cut member on start and end
            if (cutProblem)
            {
                bool foundBefore = false;
                bool foundAfter = false;
                beforeCutProblemBeginIndex = 0;
                // Defaults to the last section, so a field running past every section brackets its
                // end with the last section; the end ratio then stays 0 and the interpolated end
                // section takes that section's forces.
                addBeforeIndexOnCutProblemEnd = numSections - 1;
                double previousSectionDx = 0.0;
                
                for (int iSec = 0; iSec < numSections; iSec++)
                {
                    IIdentSection identSection = null;
                    FEMIdent femIndex = new GALVENO.Results.FEMIdent(true, iSec);
                    inputData.FemResultsProvider.GetDx(
                        inputData.ResultsStoragesDict,
                        inputData.ResultsSettings,
                        TypeResults.NORMALFORCE, member, femIndex,
                        out identSection);

                    // Only the first section beyond each boundary is recorded; its ratio is the
                    // gap back to the boundary divided by the gap to the section before it.
                    if (identSection.GetDx() > cutProblemBegin && !foundBefore)
                    {
                        beforeCutProblemBeginIndex = iSec;
                        // The spacing is floored at 0.0001 so coincident sections cannot divide by
                        // zero. Example: sections at 0, 1, 2, 3, 4 with begin 1.5 and end 3.2 give
                        // beforeCutProblemBeginIndex 2 with ratio 0.5, and
                        // addBeforeIndexOnCutProblemEnd 4 with ratio (4 - 3.2) / 1 = 0.8.
                        double diff = Math.Max(identSection.GetDx() - previousSectionDx, 0.0001);
                        distanceInPercentBetweenBeforeCutProblemIndexAndBegin = Math.Abs(identSection.GetDx() - cutProblemBegin) / diff;
                        foundBefore = true;
                    }

                    if (identSection.GetDx() > cutProblemEnd && !foundAfter)
                    {
                        addBeforeIndexOnCutProblemEnd = iSec;
                        double diff = Math.Max(identSection.GetDx() - previousSectionDx, 0.0001);
                        distanceInPercentBetweenBeforeCutProblemIndexAndEnd = Math.Abs(identSection.GetDx() - cutProblemEnd) / diff;
                        foundAfter = true;

                    }

                    previousSectionDx = identSection.GetDx();
                }

                // In the example addBeforeIndexOnCutProblemBegin becomes 1 and
                // beforeCutProblemEndIndex becomes 3; a begin lying before the first section
                // leaves both begin indices at 0.
                if(beforeCutProblemBeginIndex > 0)
                {
                    addBeforeIndexOnCutProblemBegin = beforeCutProblemBeginIndex - 1;
                }
                else
                {
                    addBeforeIndexOnCutProblemBegin = beforeCutProblemBeginIndex;
                }

                if (addBeforeIndexOnCutProblemEnd > 0)
                {
                    beforeCutProblemEndIndex = addBeforeIndexOnCutProblemEnd - 1;
                }
                else
                {
                    beforeCutProblemEndIndex = addBeforeIndexOnCutProblemEnd;
                }
            }

            // The real section that the next interpolated boundary section is blended from; it is
            // set at the begin bracket and again at the end bracket.
            SectionOnSteelMember1D previousSectionOnSteelMember1D = null;

            // add section
            for (int i = 0; i < numSections; i++)
            {
                bool includeInBeginOrEnd = false;
                if(cutProblem)
                {
                    // Bracket sections are processed even when they lie outside the field, because
                    // the interpolated begin and end sections are built from them.
                    if (i == addBeforeIndexOnCutProblemBegin || i == beforeCutProblemBeginIndex || i == beforeCutProblemEndIndex || i == addBeforeIndexOnCutProblemEnd)
                    {
                        includeInBeginOrEnd = true;
                    }
                }

                IIdentSection identSection = null;
                FEMIdent femIndex = new GALVENO.Results.FEMIdent(true, i);
                inputData.FemResultsProvider.GetDx(
                    inputData.ResultsStoragesDict,
                    inputData.ResultsSettings,
                    TypeResults.NORMALFORCE, member, femIndex,
                    out identSection);

                // The empty branches keep the section; only non-bracket sections strictly outside
                // the field reach the continue, before any forces are read.
                if (cutProblem)
                {
                    if(includeInBeginOrEnd)
                    {
                    }
                    else if (identSection.GetDx() >= cutProblemBegin && identSection.GetDx() <= cutProblemEnd)
                    {
                    }
                    else
                    {
                        continue;
                    }
                }

                SectionOnSteelMember1D sectionOnSteelMember1D = new SectionOnSteelMember1D();
                sectionOnSteelMember1D.Member1D = member as IMember1D;
                // Forces are read for FEM index i, with the negated Alpha of the current cs passed
                // along.
                sectionOnSteelMember1D.SectionForces = Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.GetInternalForcesInSection(
                    member,
                    i,
                    combi,
                    inputData.FemResultsProvider,
                    inputData.ResultsStoragesDict,
                    inputData.ResultsSettings, -cs.CssCharact.Alpha);

                // A section is emitted only when every buckling direction assigned it an entry;
                // otherwise it is dropped, even inside the check field.
                if (bucklingZZindex[i] != -1 && bucklingYYindex[i] != -1 && bucklingLTBindex[i] != -1
                    && bucklingZZindexForDeflectionY[i] != -1 && bucklingZZindexForDeflectionZ[i] != -1
                    && bucklingZZindexForBuckling[i] != -1 && bucklingLTBindexForBuckling[i] != -1 && bucklingZZindexShortBuckling[i] != -1 && bucklingLTBindexShortBuckling[i] != -1)
                {
                    // With one shared buckling system, ZZid and YZid point at the same uu or vv
                    // entry, chosen by My; mdataZZinx takes the zz short-buckling entry in every
                    // case.
                    if (systemLength1D.UseTheSameBucklingSystemForZZandYZasLTB)
                    {
                        sectionOnSteelMember1D.CutData.UseKFactorsFromLTB = true;
                        // For My within 0.0001 of zero, the entry with the larger Lkk times kk
                        // wins, and a tie goes to vv. Example: uu with Lkk 4 and kk 1.0 gives 4,
                        // vv with Lkk 3 and kk 1.2 gives 3.6, so uu is chosen.
                        if (sectionOnSteelMember1D.SectionForces.My.IsZero(0.0001))
                        {
                            double sumZZ = momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionY[i]].Lkk * momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionY[i]].kk;
                            double sumLTB = momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionZ[i]].Lkk * momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionZ[i]].kk;
                            if (sumZZ > sumLTB)
                            {
                                sectionOnSteelMember1D.CutData.ZZid = bucklingZZindexForDeflectionY[i];
                                sectionOnSteelMember1D.CutData.YZid = bucklingZZindexForDeflectionY[i];
                                sectionOnSteelMember1D.CutData.mdataZZinx = bucklingLTBindexShortBuckling[i];
                            }
                            else
                            {
                                sectionOnSteelMember1D.CutData.ZZid = bucklingZZindexForDeflectionZ[i];
                                sectionOnSteelMember1D.CutData.YZid = bucklingZZindexForDeflectionZ[i];
                                sectionOnSteelMember1D.CutData.mdataZZinx = bucklingLTBindexShortBuckling[i];
                            }
                        }
                        else if (sectionOnSteelMember1D.SectionForces.My > 0.0)
                        {
                            sectionOnSteelMember1D.CutData.ZZid = bucklingZZindexForDeflectionY[i];
                            sectionOnSteelMember1D.CutData.YZid = bucklingZZindexForDeflectionY[i];
                            sectionOnSteelMember1D.CutData.mdataZZinx = bucklingLTBindexShortBuckling[i];
                        }
                        else
                        {
                            sectionOnSteelMember1D.CutData.ZZid = bucklingZZindexForDeflectionZ[i];
                            sectionOnSteelMember1D.CutData.YZid = bucklingZZindexForDeflectionZ[i];
                            sectionOnSteelMember1D.CutData.mdataZZinx = bucklingLTBindexShortBuckling[i];
                        }
                    }
                    else
                    {
                        // Separate systems: ZZid takes the zz-direction entry and YZid the
                        // xx-direction entry.
                        sectionOnSteelMember1D.CutData.UseKFactorsFromLTB = false;
                        sectionOnSteelMember1D.CutData.ZZid = bucklingYYindex[i];
                        sectionOnSteelMember1D.CutData.YZid = bucklingLTBindex[i];
                        sectionOnSteelMember1D.CutData.mdataZZinx = bucklingLTBindexShortBuckling[i];
                    }

                    // LTBid uses the strict sign of My without the zero tolerance, so zero or
                    // negative My selects vv, and a tiny positive My selects uu here even where
                    // the block above chose by length.
                    if (sectionOnSteelMember1D.SectionForces.My > 0.0)
                    {
                        sectionOnSteelMember1D.CutData.LTBid = bucklingZZindexForDeflectionY[i];
                    }
                    else
                    {
                        sectionOnSteelMember1D.CutData.LTBid = bucklingZZindexForDeflectionZ[i];
                    }

                    sectionOnSteelMember1D.PositionOnMember = identSection.GetDx();
                    sectionOnSteelMember1D.IndexOfPositionOnMember = i;
                    // Both bottom-flange ends are set fixed for every section.
                    sectionOnSteelMember1D.CutData.BottomFlangeBegin = BoundaryConditions.FixedEnd;
                    sectionOnSteelMember1D.CutData.BottomFlangeEnd = BoundaryConditions.FixedEnd;
                    sectionOnSteelMember1D.CutData.YYid = bucklingZZindex[i];
                    sectionOnSteelMember1D.CutData.mdataYYinx = bucklingLTBindexForBuckling[i];
                    // The cross section is resolved at this section's position through the
                    // tapered-member cache; a null result keeps the previous cs, so a section is
                    // dropped only while cs is still null.
                    cs = StructuralModelTools.StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(
                        member as IMember1D,
                        sectionOnSteelMember1D.PositionOnMember,
                        inputData.TapperedMemberCrossSectionCache,
                        ref cssIsZero,
                        crossSectionSolver) ?? cs;

                    if(cs != null)
                    {
                        if(bucklingZZindex[i] >= 0)
                        {
                            // LoadInfluence comes from the SIA design options, which must
                            // therefore be SIA options on this path.
                            StabilityOption so = new StabilityOption();
                            so.LoadInfluence = designOptionSteelDataSIA.LoadInfluence;
                                
                            // AddLTBData gets the uu entry for positive My and the vv entry
                            // otherwise, matching LTBid.
                            if (sectionOnSteelMember1D.SectionForces.My > 0.0)
                            {

                                Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddLTBData(
                                    so,
                                    inputData,
                                    identSection.GetDx(),
                                    i,
                                    member as IMember1D,
                                    sectionOnSteelMember1D,
                                    cs,
                                    combi,
                                    momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionY[i]]);
                            }
                            else
                            {
                                Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddLTBData(
                                    so,
                                    inputData,
                                    identSection.GetDx(),
                                    i,
                                    member as IMember1D,
                                    sectionOnSteelMember1D,
                                    cs,
                                    combi,
                                    momentDiagramsFromBuckling.BucklingList[bucklingZZindexForDeflectionZ[i]]);
                            }

                            // Bracket sections are not appended as built; the checks below run in
                            // this order so that, when indices coincide,
                            // previousSectionOnSteelMember1D is set before an interpolation reads
                            // it. In the example, section 1 is only stored, section 2 adds a
                            // section at 1.5 and then itself, section 3 is added and stored, and
                            // section 4 adds only a section at 3.2.
                            if (includeInBeginOrEnd)
                            {
                                // The last section before the begin serves only as the blend
                                // source and is not added in this role; when the begin lies before
                                // the first section it is the same index as
                                // beforeCutProblemBeginIndex, which then blends the section with
                                // itself.
                                if(i == addBeforeIndexOnCutProblemBegin)
                                {
                                    previousSectionOnSteelMember1D = sectionOnSteelMember1D;
                                }

                                // The last section at or before the end becomes the blend source
                                // for the end section; it is added only if it is not before the
                                // first section past the begin, and excluding
                                // beforeCutProblemBeginIndex keeps that section from being handled
                                // twice.
                                if (i == beforeCutProblemEndIndex && i != beforeCutProblemBeginIndex)
                                {
                                    previousSectionOnSteelMember1D = sectionOnSteelMember1D;
                                    if (beforeCutProblemEndIndex >= beforeCutProblemBeginIndex)
                                    {
                                        steelCalculationData.Sections.AddLast(sectionOnSteelMember1D);
                                    }
                                }

                                // GetIntersectionForces receives 1 minus the ratio, the share of
                                // the spacing from the previous section to the boundary; in the
                                // example 1 - 0.5 = 0.5 places the forces midway between sections
                                // 1 and 2.
                                if (i == beforeCutProblemBeginIndex)
                                {
                                    IInternalForce computedSectionForce = Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.GetIntersectionForces(
                                        previousSectionOnSteelMember1D.SectionForces,
                                        sectionOnSteelMember1D.SectionForces,
                                        1.0 - distanceInPercentBetweenBeforeCutProblemIndexAndBegin);

                                    // The interpolated section starts from the real one and gets
                                    // its own cut-data instance before its forces, position and
                                    // LTB data are replaced.
                                    SectionOnSteelMember1D sectionOnSteelMember1D2 = sectionOnSteelMember1D.GetShallowCopy() as SectionOnSteelMember1D;
                                    sectionOnSteelMember1D2.CutData = ((ICopyable)sectionOnSteelMember1D.CutData).GetShallowCopy() as SectionDataSteelCalc;
                                    sectionOnSteelMember1D2.SectionForces = computedSectionForce;
                                    sectionOnSteelMember1D2.PositionOnMember = cutProblemBegin;

                                    // LTB data comes from the nearer real section: a ratio above
                                    // 0.5 means the begin lies closer to the previous section, so
                                    // that index is used.
                                    int ltbSectionIndex = i;
                                    if (distanceInPercentBetweenBeforeCutProblemIndexAndBegin > 0.5)
                                    {
                                        ltbSectionIndex = addBeforeIndexOnCutProblemBegin;
                                    }

                                    Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddLTBData(
                                        so,
                                        inputData,
                                        cutProblemBegin,
                                        ltbSectionIndex,
                                        member as IMember1D,
                                        sectionOnSteelMember1D2,
                                        cs,
                                        combi,
                                        momentDiagramsFromBuckling.BucklingList[sectionOnSteelMember1D.SectionForces.My > 0.0 ? bucklingZZindexForDeflectionY[i] : bucklingZZindexForDeflectionZ[i]]);

                                    steelCalculationData.Sections.AddLast(sectionOnSteelMember1D2);
                                    // When the field falls between two adjacent sections, say
                                    // begin 1.2 and end 1.8 with sections at 1 and 2,
                                    // beforeCutProblemEndIndex is 1 and beforeCutProblemBeginIndex
                                    // is 2, so real section 2 is not added and the blend source
                                    // stays section 1; the end block then adds a section at 1.8
                                    // from the same pair.
                                    if (beforeCutProblemBeginIndex <= beforeCutProblemEndIndex)
                                    {
                                        steelCalculationData.Sections.AddLast(sectionOnSteelMember1D);
                                        previousSectionOnSteelMember1D = sectionOnSteelMember1D;
                                    }
                                }

                                if (i == addBeforeIndexOnCutProblemEnd)
                                {
                                    // End forces use 1 minus the end ratio; with ratio 0.8 the
                                    // weight 0.2 gives the forces at 3.2, a fifth of the way from
                                    // section 3 to section 4.
                                    IInternalForce computedSectionForce = Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.GetIntersectionForces(
                                        previousSectionOnSteelMember1D.SectionForces,
                                        sectionOnSteelMember1D.SectionForces,
                                        1.0 - distanceInPercentBetweenBeforeCutProblemIndexAndEnd);

                                    SectionOnSteelMember1D sectionOnSteelMember1D2 = sectionOnSteelMember1D.GetShallowCopy() as SectionOnSteelMember1D;
                                    sectionOnSteelMember1D2.CutData = ((ICopyable)sectionOnSteelMember1D.CutData).GetShallowCopy() as SectionDataSteelCalc;
                                    sectionOnSteelMember1D2.SectionForces = computedSectionForce;
                                    sectionOnSteelMember1D2.PositionOnMember = cutProblemEnd;

                                    // With ratio 0.8 the end lies nearer section 3, so
                                    // beforeCutProblemEndIndex supplies the LTB data.
                                    int ltbSectionIndex = i;
                                    if (distanceInPercentBetweenBeforeCutProblemIndexAndEnd > 0.5)
                                    {
                                        ltbSectionIndex = beforeCutProblemEndIndex;
                                    }

                                    Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddLTBData(
                                        so,
                                        inputData,
                                        cutProblemEnd,
                                        ltbSectionIndex,
                                        member as IMember1D,
                                        sectionOnSteelMember1D2,
                                        cs,
                                        combi,
                                        momentDiagramsFromBuckling.BucklingList[sectionOnSteelMember1D.SectionForces.My > 0.0 ? bucklingZZindexForDeflectionY[i] : bucklingZZindexForDeflectionZ[i]]);

                                    // Only the interpolated end section is added; the real section
                                    // beyond the end is left out.
                                    steelCalculationData.Sections.AddLast(sectionOnSteelMember1D2);
                                }
                            }
                            else
                            {
                                // Without a check field, or for non-bracket sections inside it,
                                // the section is appended as built.
                                steelCalculationData.Sections.AddLast(sectionOnSteelMember1D);
                            }
                        }
                    }
                }
            }

            // Sections can be empty when no section passed the buckling and cross-section filters;
            // a non-null result is still returned.
            return steelCalculationData;
        }

        /// <summary>
        /// Builds deflection-only data: each kept section gets only AddDeflectionCheckData, with no
        /// forces, buckling or LTB data, under the same check-field rule as Create. Example:
        /// sections at 0, 1, 2, 3, 4 with begin 1.5 and end 3.2 yield sections at 1.5, 2, 3 and
        /// 3.2, and without a check field every section is added. Zero sections give empty data,
        /// not null.
        /// </summary>
        private static SteelCalculationData1D CreateDeflectionCheckCutData(
            GALVENO.StructModel.Loading.CombiDescription combi,
            CI.DataModel.IModelItem memberX,
            Services.Steel.ServiceOne.Calculations.CalculationData.InputDataMessenger inputData)
        {
            ISteelSetupECEN steelSetup;
            // Unlike Create, this uses GetContainer and the ECEN setup type, and a missing key
            // leaves steelSetup null; Create replaces this setup with the SIA one afterwards.
            inputData.StructModel.ContainerStorage.GetContainer<ISteelSetupECEN>().GetElements().TryGetValue(1, out steelSetup);
            SteelCalculationData1D steelCalculationData = new SteelCalculationData1D();

            steelCalculationData.SteelSetup = steelSetup as GALVENO.Services.Setup.ICalculationSetup;
            MomentDiagramsFromBuckling momentDiagramsFromBuckling = new MomentDiagramsFromBuckling();
            steelCalculationData.MomentDiagramsFromBuckling = momentDiagramsFromBuckling;

            // The count comes from normal-force results, while the loop below reads positions from
            // displacement results with that same count.
            int numSections = inputData.FemResultsProvider.GetNumSection(
                inputData.ResultsStoragesDict,
                inputData.ResultsSettings,
                TypeResults.NORMALFORCE,
                memberX);

            bool cutProblem = false;
            double cutProblemBegin = 0.0;
            double cutProblemEnd = 0.0;
            IMemberAttributes memberAttributes = memberX as IMemberAttributes;
            if (memberAttributes != null)
            {
                if (memberAttributes.HasAttribute<ISteelMemberData>())
                {
                    ISteelMemberData steedMemberData = memberAttributes.GetAttribute<ISteelMemberData>();
                    cutProblemBegin = steedMemberData.CheckFieldBegin.AbsolutePositionFromStart;
                    cutProblemEnd = steedMemberData.CheckFieldEnd.AbsolutePositionFromStart;
                    if (cutProblemEnd - cutProblemBegin > 0.001)
                    {
                        cutProblem = true;
                    }
                }
            }

            // These flags limit the extra begin and end sections to one each.
            bool beforeCutProblem = false;
            bool afterCutProblem = false;

            for (int i = 0; i < numSections; i++)
            {
                SectionOnSteelMember1D sectionOnSteelMember1D = new SectionOnSteelMember1D();
                sectionOnSteelMember1D.Member1D = memberX as IMember1D;
                IIdentSection identSection = null;
                FEMIdent femIndex = new GALVENO.Results.FEMIdent(true, i);
                inputData.FemResultsProvider.GetDx(
                    inputData.ResultsStoragesDict,
                    inputData.ResultsSettings,
                    TypeResults.DISPLACEMENT, memberX, femIndex,
                    out identSection);

                if (cutProblem)
                {
                    // Sections before the begin are skipped entirely, since no bracket section is
                    // needed for blending here.
                    if (identSection.GetDx() < cutProblemBegin)
                    {
                        continue;
                    }
                    else if (identSection.GetDx() > cutProblemEnd && !afterCutProblem)
                    {
                        afterCutProblem = true;
                        // The first section past the end is replaced by a section at
                        // cutProblemEnd, built with the true flag and index i but recording i - 1
                        // as its position index; the real section at i is not added. In the
                        // example that is a section at 3.2 recording index 3.
                        Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddDeflectionCheckData(
                            inputData,
                            true,
                            i,
                            cutProblemEnd,
                            memberX as IMember1D,
                            combi,
                            sectionOnSteelMember1D);

                        sectionOnSteelMember1D.IndexOfPositionOnMember = i - 1;
                        steelCalculationData.Sections.AddLast(sectionOnSteelMember1D);
                        continue;
                    }
                    else if (identSection.GetDx() > cutProblemEnd && afterCutProblem)
                    {
                        continue;
                    }

                    // At the first section inside the field, a section at cutProblemBegin is added
                    // ahead of it using index i - 1, the section before the field; in the example
                    // that is index 1 for the begin at 1.5.
                    if (!beforeCutProblem)
                    {
                        beforeCutProblem = true;
                        SectionOnSteelMember1D sectionOnCutProblemBegin = new SectionOnSteelMember1D();
                        sectionOnCutProblemBegin.Member1D = memberX as IMember1D;
                        Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddDeflectionCheckData(
                            inputData,
                            true,
                            i - 1,
                            cutProblemBegin,
                            memberX as IMember1D,
                            combi,
                            sectionOnCutProblemBegin);

                        sectionOnCutProblemBegin.IndexOfPositionOnMember = i - 1;
                        steelCalculationData.Sections.AddLast(sectionOnCutProblemBegin);
                    }
                }

                // Regular sections pass false with their own dx and index; with no check field
                // this runs for every section.
                Services.Steel.ServiceOne.Calculations.CalculationData.CalculationDataHelper.AddDeflectionCheckData(
                    inputData,
                    false,
                    i,
                    identSection.GetDx(),
                    memberX as IMember1D,
                    combi,
                    sectionOnSteelMember1D);

                sectionOnSteelMember1D.IndexOfPositionOnMember = i;
                steelCalculationData.Sections.AddLast(sectionOnSteelMember1D);
            }

            return steelCalculationData;
        }
        #endregion CreateSectionData
    }
}
