/*
 * Prepares per-section steel check data for one 1D member under one load combination, using FEM
 * results. CanCalculate and Create resolve the steel setup the same way: the container element
 * with key 1, or else a factory default. Both also apply the same deflection-suppression rule.
 * Create either hands deflection-only preparation to CreateDeflectionCheckCutData or builds
 * load-effect data itself. On that path, CalculationDataHelper.CreateBucklingPart fills
 * per-section buckling index arrays and a shared MomentDiagramsFromBuckling, which a second pass
 * over the sections reads to assign buckling ids and LTB data. When the member has a check field,
 * only sections inside it are kept, plus interpolated cut sections at its bounds.
 */
using System;
using System.Text;
using GALVENO.Analysis;
using GALVENO.Analysis.FEM.Results;
using GALVENO.Analysis.General;
using CI.Common.UnitConverters;
using CI.DataModel;
using static GALVENO.Extension;
using CI.Geometry3D;
using GALVENO.Infrastructure.StrCmdDataGet;
using GALVENO.K2Solver.Result;
using GALVENO.Member;
using GALVENO.Member.Fatigue;
using GALVENO.MemberTapered;
using GALVENO.Member2D;
using GALVENO.Results;
using GALVENO.Results.ClassificationResults;
using GALVENO.Results.StructureObjectResults;
using GALVENO.Results.StructureResults;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel;
using GALVENO.Services.Steel.EN;
using GALVENO.Services.Steel.ServiceOne.Calculations;
using GALVENO.Services.Steel.ServiceOne.Calculations.CalculationData;
using GALVENO.Services.Steel.ServiceOne.Calculations.Properties;
using GALVENO.Services.Steel.ServiceOne.DataModel.Member1D.EN;
using GALVENO.StructModel.Buckling;
using GALVENO.StructModel.FEMInterface;
using GALVENO.StructModel.FireDesign.ECEN.CollapseTemperature;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Material;
using GALVENO.StructModel.MemberData;
using GALVENO.StructModel.Sections;
using GALVENO.StructModel.Sections.Steel;
using GALVENO.StructModel.Structure;
using GALVENO.SWCCCheckData;
using SyneLin.Common;
using StructuralModelTools;

namespace GALVENO.Services.Steel.ServiceOne.Calculations.EN
{
    /// <summary>
    /// Has no fields; every call reads what it needs from its arguments, mostly from
    /// InputDataMessenger, so calls share no state through this class.
    /// </summary>
    class SteelCalcDataFactory1DEN
    {
        /// <summary>
        /// Returns false in only two cases: deflection-only preparation is requested and the
        /// deflection check is suppressed, or the service point has the fixed identifier below and
        /// the fire design check is switched off. Every other case returns true.
        /// </summary>
        public static Boolean CanCalculate(IServicePointCalculator pointCalc, InputDataMessenger inputData, IMember1D member, IDesignOptionSteelData designOptionSteelData)
        {
            // The as-cast gives null for option data of another type; it is read only when
            // UseCheckSettingsFromProjectSetup is false.
            IDesignOptionsSteelDataEN designOptionSteelDataEN = designOptionSteelData as IDesignOptionsSteelDataEN;
            IContainer<ISteelSetupECEN> containerSetup = null;
            ISteelSetupECEN steelSetup = null;
            // The setup is looked up under key 1 of its container; a missing container or key
            // leaves steelSetup null.
            if (inputData.StructModel.ContainerStorage.TryGetContainer(out containerSetup))
            {
                containerSetup.GetElements().TryGetValue(1, out steelSetup);
            }

            // The factory default takes over so that the flag reads below never meet a null setup.
            if (steelSetup == null)
            {
                steelSetup = inputData.StructModel.SteelClassFactory.CreateSteelSetupECEN();           
            }

            if (inputData.PrepareDataOnlyForDeflectionCheck)
            {
                Boolean calculateDeflection = true;
                // UseCheckSettingsFromProjectSetup chooses where the suppression flag comes from:
                // the shared project setup or the member's own design options.
                if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
                {
                    if (steelSetup.SuppressDeflectionCheck)
                    {
                        calculateDeflection = false;
                    }
                }
                else
                {
                    if (designOptionSteelDataEN.SupressDeflectionCheck)
                    {
                        calculateDeflection = false;
                    }
                }

                if(!calculateDeflection)
                {
                    return false;
                } 
            }

            // Only this one service point is gated by the fire design flag; the setup value
            // applies unless the member's options override the project settings.
            if (pointCalc.ServicePointID.Equals(new Guid("0F4381E0-73EE-4517-800B-457D974E5705")))
            {
                IDesignOptionsSteelDataEN fireDesign = designOptionSteelData as IDesignOptionsSteelDataEN;
                Boolean calculateFireDesign = steelSetup.ExecuteFireDesignCheck;
                if (!designOptionSteelData.UseCheckSettingsFromProjectSetup)
                {
                    calculateFireDesign = fireDesign.ExecuteFireDesignCheck;
                }
                return calculateFireDesign;
            }

            return true;
        }

        /// <summary>
        /// Returns null when deflection-only preparation is suppressed or the FEM results report
        /// fewer than one section; otherwise returns a SteelCalculationData1D whose Sections list
        /// follows section order along the member. The percentStart to percentEnd range is spread
        /// over the section loop for progress reporting.
        /// </summary>
        public static IServiceOneCalcData<SectionDataSteelCalc> Create(CombiDescription combi, IModelItem member, IDesignOptionSteelData designOptionSteelData, InputDataMessenger inputData, IWsCallback callback, double percentStart, double percentEnd, string progressTitle)
        {
            IDesignOptionsSteelDataEN designOptionSteelDataEN = designOptionSteelData as IDesignOptionsSteelDataEN;

            // This solver is passed to every cross-section lookup along the member, together with
            // the tapered-member cache held in inputData.
            ICrossSectionSolver solver = new GALVENO.K2Solver.CrossSectionFService(GALVENO.StructModel.MeshType.CrossSectionMeshGeometry);

            IContainer<ISteelSetupECEN> containerSetup = null;
            ISteelSetupECEN steelSetup = null;
            if (inputData.StructModel.ContainerStorage.TryGetContainer(out containerSetup))
            {
                containerSetup.GetElements().TryGetValue(1, out steelSetup);
            }

            if (steelSetup == null)
            {
                steelSetup = inputData.StructModel.SteelClassFactory.CreateSteelSetupECEN();              
            }

            if (inputData.PrepareDataOnlyForDeflectionCheck)
            {
                Boolean calculateDeflection = true;
                if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
                {
                    if (steelSetup.SuppressDeflectionCheck)
                    {
                        calculateDeflection = false;
                    }
                }
                else
                {
                    if (designOptionSteelDataEN.SupressDeflectionCheck)
                    {
                        calculateDeflection = false;
                    }
                }
                if(!calculateDeflection)
                {
                    return null;
                }
                // The helper fills Sections from deflection results; the setup it stored is then
                // overwritten with the one resolved here, which includes the factory fallback, and
                // the design options are attached.
                SteelCalculationData1D result = CreateDeflectionCheckCutData(combi, member, inputData);
                result.SteelSetup = steelSetup as ICalculationSetup;
                result.DesignOptionSteelData = designOptionSteelData;
                return result;
            }

            SteelCalculationData1D cutDatas = new SteelCalculationData1D();
            cutDatas.SteelSetup = steelSetup as ICalculationSetup;
            cutDatas.DesignOptionSteelData = designOptionSteelData;

            Boolean recalculateCrossSection = false;
            // The cross-section near the start (x = 0.001) is the first value of crossSection; it
            // is used for section forces until a lookup inside the main loop replaces it. The ref
            // flag returned here decides whether the next loop reports progress.
            ICrossSection crossSection = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(member as IMember1D, 0.001, inputData.TapperedMemberCrossSectionCache, ref recalculateCrossSection, solver);

            MomentDiagramsFromBuckling momentDiagramsFromBuckling = new MomentDiagramsFromBuckling();
            cutDatas.MomentDiagramsFromBuckling = momentDiagramsFromBuckling;
                      

            // This changes the shared ResultsSettings object; the load-effect result type stays
            // set for the GetDx and force queries that follow.
            inputData.ResultsSettings.TypeResults = TypeResults.LoadEffect;
            int numSection = inputData.FemResultsProvider.GetNumSection(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.LoadEffect, member);

            // A member without load-effect sections produces no data at all, not an empty list.
            if (numSection < 1)
            {
                return null;
            }

            // One slot per FEM section for each buckling direction. The value -1 means no data;
            // the main loop skips a section unless all nine arrays hold a value for it. The
            // ltbInxArr and minusyzInxArr values index momentDiagramsFromBuckling.BucklingList.
            int[] yyInxArr = new int[numSection];
            int[] zzInxArr = new int[numSection];
            int[] yzInxArr = new int[numSection];
            int[] minusyzInxArr = new int[numSection];
            int[] ltbInxArr = new int[numSection];
            int[] yyInxMData = new int[numSection];
            int[] zzInxMData = new int[numSection];
            int[] ltbInxMData = new int[numSection];
            int[] yyzzAxisSwappedInxMData = new int[numSection];
            StraightConverter converter = new GLConverter();
            // Every slot starts at -1, so a section that CreateBucklingPart does not cover stays
            // marked as missing.
            for (int i = 0; i < numSection; i++)
            {
                yyInxArr[i] = -1;
                zzInxArr[i] = -1;
                yzInxArr[i] = -1;
                minusyzInxArr[i] = -1;
                ltbInxArr[i] = -1;
                yyInxMData[i] = -1;
                zzInxMData[i] = -1;
                ltbInxMData[i] = -1;
                yyzzAxisSwappedInxMData[i] = -1;

                // Notify progress about section result data
                if (callback != null && recalculateCrossSection)
                {
                    IIdentSection identSection = null;
                    FEMIdent sectionIdent = new FEMIdent(true, i);
                    inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.LoadEffect, member, sectionIdent, out identSection);
                    // Linear progress within the given range: percentStart 10, percentEnd 50,
                    // numSection 4 and i = 2 give 10 + 40 * 2 / 4 = 30.
                    double progress = percentStart + (percentEnd - percentStart) * i / numSection;
                    // The position text is built from two converter calls on the same dx: one
                    // without a parameter and one with the "signOnly" parameter.
                    callback.RaiseProgress(progress, progressTitle + "\n" +
                        string.Format(Services.Steel.ServiceOne.Calculations.Properties.Resources.CheckDataPreparing, member.Name,
                            (converter.Convert(identSection.GetDx(), typeof(double), null, null))?.ToString() + " " +
                            (converter.Convert(identSection.GetDx(), typeof(double), "signOnly", null)?.ToString())));

                    // The returned cross-section is not kept. The call receives the same cache and
                    // ref flag that the main loop's lookups use.
                    StructuralModelTools.StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(member as IMember1D, identSection.GetDx(), inputData.TapperedMemberCrossSectionCache, ref recalculateCrossSection, solver);
                }
            }



            // The system found for the member decides below whether the ZZ and YZ ids follow the
            // LTB entries.
            ISystemLength1D systemLength = inputData.SystemLengthProvider.GetSystemByMember1D(member as IMember1D);

            // Each call fills the index arrays for one direction and adds to the shared
            // momentDiagramsFromBuckling. The YZ call fills no M-data array. The LTB call fills
            // yyzzAxisSwappedInxMData and the MINUSLTB call fills ltbInxMData.
            CalculationDataHelper.CreateBucklingPart(combi, inputData, member, BucklingDirection.YY, yyInxArr, yyInxMData, momentDiagramsFromBuckling);
            CalculationDataHelper.CreateBucklingPart(combi, inputData, member, BucklingDirection.ZZ, zzInxArr, zzInxMData, momentDiagramsFromBuckling);
            CalculationDataHelper.CreateBucklingPart(combi, inputData, member, BucklingDirection.YZ, yzInxArr, null, momentDiagramsFromBuckling);
            CalculationDataHelper.CreateBucklingPart(combi, inputData, member, BucklingDirection.LTB, ltbInxArr, yyzzAxisSwappedInxMData, momentDiagramsFromBuckling);
            CalculationDataHelper.CreateBucklingPart(combi, inputData, member, BucklingDirection.MINUSLTB, minusyzInxArr, ltbInxMData, momentDiagramsFromBuckling);

            // The check field is used only when the member has ISteelMemberData and its end lies
            // more than 0.001 past its begin. For example, begin 1.0 and end 1.0005 differ by
            // 0.0005, so the whole member is processed.
            Boolean cutToMemberField = false;
            Double memberFieldMin = 0, memberFieldMax = 0;
            IMemberAttributes member1DAtt = member as IMemberAttributes;
            if (member1DAtt != null)
            {
                if (member1DAtt.HasAttribute<ISteelMemberData>())
                {
                    ISteelMemberData steelMemData = member1DAtt.GetAttribute<ISteelMemberData>();
                    memberFieldMin = steelMemData.CheckFieldBegin.AbsolutePositionFromStart;
                    memberFieldMax = steelMemData.CheckFieldEnd.AbsolutePositionFromStart;
                    if (memberFieldMax - memberFieldMin > 0.001)
                    {
                        cutToMemberField = true;
                    }
                }
            }

            Int32 memberFieldMinLeftInx = 0;
            Int32 memberFieldMinRightInx = 0;
            Int32 memberFieldMaxLeftInx = 0;
            Int32 memberFieldMaxRightInx = 0;

            Double memberFieldMinRatio=0, memberFieldMaxRatio=0;

            // Finds, for each bound, the first section strictly past it (RightInx) and a ratio:
            // the distance from that section back to the bound, divided by the gap to the previous
            // section. The gap has a floor of 0.0001. Sections at 0, 1, 2 and 3 with a field of
            // 1.25 to 2.5 give minRight 2 with ratio (2 - 1.25) / 1 = 0.75, and maxRight 3 with
            // ratio 0.5.
            if (cutToMemberField)
            {
                Boolean memberFieldMinFoundInc = false;
                Boolean memberFieldMaxFoundInc = false;
                memberFieldMinRightInx = 0;
                // If no section lies past a bound, the defaults stay: index 0 with ratio 0 for the
                // begin, and the last section with ratio 0 for the end.
                memberFieldMaxRightInx = numSection - 1;
                Double positionPreviousSection = 0;
                for (int iSection = 0; iSection < numSection; iSection++)
                {
                    IIdentSection posPreviousSection = null;
                    FEMIdent sectionIdent = new FEMIdent(true, iSection);
                    inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.LoadEffect, member, sectionIdent, out posPreviousSection);

                    if (posPreviousSection.GetDx() > memberFieldMin && !memberFieldMinFoundInc)
                    {
                        memberFieldMinRightInx = iSection;
                        Double longerLength = Math.Max(posPreviousSection.GetDx() - positionPreviousSection, 0.0001);
                        memberFieldMinRatio = Math.Abs(posPreviousSection.GetDx() - memberFieldMin) / longerLength;
                        memberFieldMinFoundInc = true;
                    }

                    if (posPreviousSection.GetDx() > memberFieldMax && !memberFieldMaxFoundInc)
                    {
                        memberFieldMaxRightInx = iSection;
                        Double longerLength = Math.Max(posPreviousSection.GetDx() - positionPreviousSection, 0.0001);
                        memberFieldMaxRatio = Math.Abs(posPreviousSection.GetDx() - memberFieldMax) / longerLength;
                        memberFieldMaxFoundInc = true;
                    }
                    
                    positionPreviousSection = posPreviousSection.GetDx();
                }

                // LeftInx is the section just before each bound, clamped at 0. In the example this
                // gives minLeft 1 and maxLeft 2.
                if (memberFieldMinRightInx > 0)
                {
                    memberFieldMinLeftInx = memberFieldMinRightInx - 1;
                }
                else
                {
                    memberFieldMinLeftInx = memberFieldMinRightInx;
                }
                if (memberFieldMaxRightInx > 0)
                {
                    memberFieldMaxLeftInx = memberFieldMaxRightInx - 1;
                }
                else
                {
                    memberFieldMaxLeftInx = memberFieldMaxRightInx;
                }
            }

            // Holds the section on the near side of the bound that is being interpolated; the cut
            // at memberFieldMin and the cut at memberFieldMax each take it as the first end.
            SectionOnSteelMember1D sectionMinMemberField = null;

            // With a check field, the four neighbour sections are marked for bound handling even
            // when they lie outside the field. Other sections are kept only inside the field, ends
            // included, and the rest are skipped.
            for (int iSection = 0; iSection < numSection; iSection++)
            {
                Boolean isAdditionalSectionAtMemberField = false;
                IIdentSection position = null;
                FEMIdent sectionIdent = new FEMIdent(true, iSection);
                inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.LoadEffect, member, sectionIdent, out position);
                if (cutToMemberField)
                {
                    if (iSection == memberFieldMinLeftInx || iSection == memberFieldMinRightInx || iSection == memberFieldMaxLeftInx || iSection == memberFieldMaxRightInx)
                    {
                        isAdditionalSectionAtMemberField = true;
                    }
                    else if (position.GetDx() >= memberFieldMin && position.GetDx() <= memberFieldMax)
                    {
                        // Section is within check field of member
                    }
                    else
                    {
                        continue;
                    }
                }

                SectionOnSteelMember1D newSectionOnMember1D = new SectionOnSteelMember1D();
                newSectionOnMember1D.Member1D = member as IMember1D;
                // Forces are taken for this section and combination. The negated Alpha passed in
                // comes from whichever cross-section was last assigned, either the start one or
                // the previous section's.
                newSectionOnMember1D.SectionForces = CalculationDataHelper.GetInternalForcesInSection(member, iSection, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings, -crossSection.CssCharact.Alpha);

                // All nine index arrays must hold a buckling entry for this section; otherwise the
                // section gets no entry in the result.
                if (yyInxArr[iSection] != -1 && yyInxArr[iSection] != -1 && zzInxArr[iSection] != -1 && zzInxArr[iSection] != -1 && yzInxArr[iSection] != -1
                    && minusyzInxArr[iSection] != -1 && minusyzInxArr[iSection] != -1 && ltbInxArr[iSection] != -1 && ltbInxArr[iSection] != -1 && yyInxMData[iSection] != -1 && zzInxMData[iSection] != -1 && yyzzAxisSwappedInxMData[iSection] != -1 && ltbInxMData[iSection] != -1)
                {
                    // When ZZ and YZ share the LTB system, both ids follow the sign of My:
                    // positive selects the LTB entry, negative selects the MINUSLTB entry. When My
                    // is within 0.0001 of zero, the entry with the larger product of Lkk and kk
                    // wins, and a tie goes to MINUSLTB.
                    if (systemLength.UseTheSameBucklingSystemForZZandYZasLTB == true)
                    {
                        newSectionOnMember1D.CutData.UseKFactorsFromLTB = true;
                        if (newSectionOnMember1D.SectionForces.My.IsZero(0.0001))
                        {
                            // Example: an LTB entry with Lkk 4 and kk 1.0 gives 4, and a MINUSLTB
                            // entry with Lkk 3 and kk 1.2 gives 3.6, so the LTB entry is chosen.
                            Double yzSysLength = momentDiagramsFromBuckling.BucklingList[ltbInxArr[iSection]].Lkk * momentDiagramsFromBuckling.BucklingList[ltbInxArr[iSection]].kk;
                            Double minusyzSysLength = momentDiagramsFromBuckling.BucklingList[minusyzInxArr[iSection]].Lkk * momentDiagramsFromBuckling.BucklingList[minusyzInxArr[iSection]].kk;
                            if (yzSysLength > minusyzSysLength)
                            {
                                newSectionOnMember1D.CutData.ZZid = ltbInxArr[iSection];
                                newSectionOnMember1D.CutData.YZid = ltbInxArr[iSection];
                                newSectionOnMember1D.CutData.mdataZZinx = zzInxMData[iSection];
                            }
                            else
                            {
                                newSectionOnMember1D.CutData.ZZid = minusyzInxArr[iSection];
                                newSectionOnMember1D.CutData.YZid = minusyzInxArr[iSection];
                                newSectionOnMember1D.CutData.mdataZZinx = zzInxMData[iSection];
                            }
                        }
                        else if (newSectionOnMember1D.SectionForces.My > 0)
                        {
                            newSectionOnMember1D.CutData.ZZid = ltbInxArr[iSection];
                            newSectionOnMember1D.CutData.YZid = ltbInxArr[iSection];
                            newSectionOnMember1D.CutData.mdataZZinx = zzInxMData[iSection];
                        }
                        else
                        {
                            newSectionOnMember1D.CutData.ZZid = minusyzInxArr[iSection];
                            newSectionOnMember1D.CutData.YZid = minusyzInxArr[iSection];
                            newSectionOnMember1D.CutData.mdataZZinx = zzInxMData[iSection];
                        }
                    }
                    else
                    {
                        // Otherwise the section's own ZZ and YZ entries are used. The M-data index
                        // for ZZ is the same in every branch.
                        newSectionOnMember1D.CutData.UseKFactorsFromLTB = false;
                        newSectionOnMember1D.CutData.ZZid = zzInxArr[iSection];
                        newSectionOnMember1D.CutData.YZid = yzInxArr[iSection];
                        newSectionOnMember1D.CutData.mdataZZinx = zzInxMData[iSection];
                    }

                    // LTBid uses the sign of My alone, so a zero My always selects the MINUSLTB
                    // entry here, even where the ZZ choice above picked the LTB entry.
                    if (newSectionOnMember1D.SectionForces.My > 0)
                    {
                        newSectionOnMember1D.CutData.LTBid = ltbInxArr[iSection];
                    }
                    else
                    {
                        newSectionOnMember1D.CutData.LTBid = minusyzInxArr[iSection];
                    }

                    newSectionOnMember1D.PositionOnMember = position.GetDx();
                    newSectionOnMember1D.IndexOfPositionOnMember = iSection;
                    // Both flange ends are set to FixedEnd for every section this factory builds.
                    newSectionOnMember1D.CutData.BottomFlangeBegin = BoundaryConditions.FixedEnd;
                    newSectionOnMember1D.CutData.BottomFlangeEnd = BoundaryConditions.FixedEnd;
                    newSectionOnMember1D.CutData.YYid = yyInxArr[iSection];
                    newSectionOnMember1D.CutData.mdataYYinx = yyInxMData[iSection];
                    
                    // The cross-section is looked up at this section's own position; when the
                    // lookup returns null, the previous cross-section is kept.
                    crossSection = StructuralModelTools.StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(member as IMember1D, newSectionOnMember1D.PositionOnMember, inputData.TapperedMemberCrossSectionCache, ref recalculateCrossSection, solver) ?? crossSection;

                    if (crossSection != null && yyInxArr[iSection] >= 0)
                    {
                        if (newSectionOnMember1D.SectionForces.My > 0)
                        {
                            // The buckling entry passed to AddLTBData follows the same sign rule
                            // as LTBid.
                            CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, position.GetDx(), iSection, member as IMember1D, newSectionOnMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[ltbInxArr[iSection]]);
                        }
                        else
                        {
                            CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, position.GetDx(), iSection, member as IMember1D, newSectionOnMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[minusyzInxArr[iSection]]);
                        }


                        // Bound neighbours are handled separately: sections outside the field
                        // serve only as interpolation ends, and cut sections at memberFieldMin and
                        // memberFieldMax take their place in the list.
                        if (isAdditionalSectionAtMemberField)
                        {
                            // The section before the begin bound is stored as the interpolation
                            // start but is not added to the result.
                            if (iSection == memberFieldMinLeftInx)
                            {
                                sectionMinMemberField = newSectionOnMember1D;
                            }

                            // The section before the end bound becomes the start for the end cut.
                            // It is added itself only when it is not also the begin's right
                            // neighbour, because that case is handled below.
                            if (iSection == memberFieldMaxLeftInx && iSection != memberFieldMinRightInx)
                            {
                                sectionMinMemberField = newSectionOnMember1D;

                                if (memberFieldMaxLeftInx >= memberFieldMinRightInx)
                                {
                                    // Min section already added, so add at least current section here
                                    cutDatas.Sections.AddLast(newSectionOnMember1D);
                                }
                            }

                            // The cut at memberFieldMin interpolates forces between the stored
                            // left neighbour and this section, using the weight 1 - ratio (0.25 in
                            // the example). The cut takes this section as a template, receives its
                            // CutData through a separate GetShallowCopy call, and has its forces
                            // and position overwritten.
                            if (iSection == memberFieldMinRightInx)
                            {
                                IInternalForce cutSectionMinForces = CalculationDataHelper.GetIntersectionForces(sectionMinMemberField.SectionForces, newSectionOnMember1D.SectionForces, 1.0 - memberFieldMinRatio);

                                SectionOnSteelMember1D cutSectionOnSteelMember1D = newSectionOnMember1D.GetShallowCopy() as SectionOnSteelMember1D;
                                cutSectionOnSteelMember1D.CutData = ((ICopyable)newSectionOnMember1D.CutData).GetShallowCopy() as SectionDataSteelCalc;
                                cutSectionOnSteelMember1D.SectionForces = cutSectionMinForces;
                                cutSectionOnSteelMember1D.PositionOnMember = memberFieldMin;
                                // The LTB data takes the index of whichever neighbour lies nearer
                                // the bound. In the example a ratio of 0.75 means the bound is
                                // nearer section 1, so index 1 is used.
                                int index = iSection;
                                if (memberFieldMinRatio > 0.5)
                                {
                                    index = memberFieldMinLeftInx;
                                }
                                if (newSectionOnMember1D.SectionForces.My > 0)
                                {
                                    CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, memberFieldMin, index, member as IMember1D, cutSectionOnSteelMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[ltbInxArr[iSection]]);
                                }
                                else
                                {
                                    CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, memberFieldMin, index, member as IMember1D, cutSectionOnSteelMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[minusyzInxArr[iSection]]);
                                }

                                cutDatas.Sections.AddLast(cutSectionOnSteelMember1D);

                                // The right neighbour lies inside the field when it is not after
                                // maxLeft. It is then added and becomes the start for the end cut.
                                // In the example this adds section 2 at position 2.
                                if (memberFieldMinRightInx <= memberFieldMaxLeftInx)
                                {
                                    // Max section not yet added, so add at least current section here, because it will not get replaced.
                                    cutDatas.Sections.AddLast(newSectionOnMember1D);
                                    sectionMinMemberField = newSectionOnMember1D;
                                }
                            }

                            // The cut at memberFieldMax interpolates from the last stored section
                            // to this one. In the example the weight is 1 - 0.5 and the index
                            // stays 3. The right neighbour itself lies past the field and is not
                            // added.
                            if (iSection == memberFieldMaxRightInx)
                            {
                                IInternalForce cutSectionMaxForces = CalculationDataHelper.GetIntersectionForces(sectionMinMemberField.SectionForces, newSectionOnMember1D.SectionForces, 1.0 - memberFieldMaxRatio);

                                SectionOnSteelMember1D cutSectionOnSteelMember1D = newSectionOnMember1D.GetShallowCopy() as SectionOnSteelMember1D;
                                cutSectionOnSteelMember1D.CutData = ((ICopyable)newSectionOnMember1D.CutData).GetShallowCopy() as SectionDataSteelCalc;
                                cutSectionOnSteelMember1D.SectionForces = cutSectionMaxForces;
                                cutSectionOnSteelMember1D.PositionOnMember = memberFieldMax;
                                int index = iSection;
                                if (memberFieldMaxRatio > 0.5)
                                {
                                    index = memberFieldMaxLeftInx;
                                }
                                if (newSectionOnMember1D.SectionForces.My > 0)
                                {
                                    CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, memberFieldMax, index, member as IMember1D, cutSectionOnSteelMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[ltbInxArr[iSection]]);
                                }
                                else
                                {
                                    CalculationDataHelper.AddLTBData(designOptionSteelDataEN.StabilityOptions, inputData, memberFieldMax, index, member as IMember1D, cutSectionOnSteelMember1D, crossSection, combi, momentDiagramsFromBuckling.BucklingList[minusyzInxArr[iSection]]);
                                }

                                cutDatas.Sections.AddLast(cutSectionOnSteelMember1D);
                            }
                        }
                        else
                        {
                            // Sections inside the field, or every section when no field is used,
                            // are added as they stand. The example's result is cut 1.25, section
                            // 2, cut 2.5.
                            cutDatas.Sections.AddLast(newSectionOnMember1D);
                        }
                    }
                }
            }

            return cutDatas;
        }

        /// <summary>
        /// Builds deflection-only data from the deflection and displacement results, which may have
        /// a different section count from the load-effect results. The setup is read here without a
        /// fallback; Create overwrites it afterwards.
        /// </summary>
        private static SteelCalculationData1D CreateDeflectionCheckCutData(CombiDescription combi, IModelItem member, InputDataMessenger inputData)
        {
            ISteelSetupECEN steelSetup = null;
            IContainer<ISteelSetupECEN> containerSetup = inputData.StructModel.ContainerStorage.GetContainer<ISteelSetupECEN>();
            containerSetup.GetElements().TryGetValue(1, out steelSetup);
            SteelCalculationData1D cutDatas = new SteelCalculationData1D();
            cutDatas.SteelSetup = steelSetup as ICalculationSetup;
            MomentDiagramsFromBuckling momentDiagramsFromBuckling = new MomentDiagramsFromBuckling();
            cutDatas.MomentDiagramsFromBuckling = momentDiagramsFromBuckling;
            Int32 numSection = inputData.FemResultsProvider.GetNumSection(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.DeflectionsDisplacements, member);
            Boolean cutToMemberField = false;
            Double memberFieldMin = 0, memberFieldMax = 0;
            IMemberAttributes member1DAtt = member as IMemberAttributes;
            if (member1DAtt != null)
            {
                if (member1DAtt.HasAttribute<ISteelMemberData>())
                {
                    ISteelMemberData steelMemData = member1DAtt.GetAttribute<ISteelMemberData>();
                    memberFieldMin = steelMemData.CheckFieldBegin.AbsolutePositionFromStart;
                    memberFieldMax = steelMemData.CheckFieldEnd.AbsolutePositionFromStart;
                    // Same check-field rule as in Create: the field is used only when its length
                    // exceeds 0.001.
                    if (memberFieldMax - memberFieldMin > 0.001)
                    {
                        cutToMemberField = true;
                    }
                }
            }
            Boolean addedCutSectionAtMemberFieldMin = false;
            Boolean addedCutSectionAtMemberFieldMax = false;
            // Walks the sections in order. Sections before the begin bound are skipped. The first
            // section at or past the begin bound first adds a cut at memberFieldMin built from
            // index iSection - 1. The first section past the end bound is replaced by a cut at
            // memberFieldMax, and later sections are skipped.
            for (int iSection = 0; iSection < numSection; iSection++)
            {
                SectionOnSteelMember1D newSectionOnMember1D = new SectionOnSteelMember1D();
                newSectionOnMember1D.Member1D = member as IMember1D;
                IIdentSection position = null;
                FEMIdent sectionIdent = new FEMIdent(true, iSection);
                inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings, TypeResults.DeflectionsDisplacements, member, sectionIdent, out position);

                if (cutToMemberField)
                {
                    // A section exactly at memberFieldMax is still inside the field and is added
                    // as a normal section.
                    if (position.GetDx() < memberFieldMin)
                    {
                        continue;
                    }
                    // The cut at the end bound reuses the newly created section object. Its index
                    // is that of the previous section. Sections at 0, 1, 2 and 3 with a field of
                    // 0.5 to 2.5 give cut 0.5 (index 0), section 1, section 2, then cut 2.5 (index
                    // 2).
                    if (position.GetDx() > memberFieldMax && !addedCutSectionAtMemberFieldMax)
                    {
                        addedCutSectionAtMemberFieldMax = true;
                        CalculationDataHelper.AddDeflectionCheckData(inputData, true, iSection, memberFieldMax, member as IMember1D, combi, newSectionOnMember1D);
                        newSectionOnMember1D.IndexOfPositionOnMember = iSection - 1;
                        cutDatas.Sections.AddLast(newSectionOnMember1D);
                        continue;
                    }
                    if (position.GetDx() > memberFieldMax && addedCutSectionAtMemberFieldMax)
                    {
                        continue;
                    }
                    // The begin cut is added only once, just before the first in-field section, so
                    // it always comes first in Sections.
                    if (!addedCutSectionAtMemberFieldMin)
                    {
                        addedCutSectionAtMemberFieldMin = true;
                        SectionOnSteelMember1D cutSectionOnSteelMember1D = new SectionOnSteelMember1D();
                        cutSectionOnSteelMember1D.Member1D = member as IMember1D;
                        CalculationDataHelper.AddDeflectionCheckData(inputData, true, iSection - 1, memberFieldMin, member as IMember1D, combi, cutSectionOnSteelMember1D);
                        cutSectionOnSteelMember1D.IndexOfPositionOnMember = iSection - 1;
                        cutDatas.Sections.AddLast(cutSectionOnSteelMember1D);
                    }
                }

                // Normal sections pass false as the second argument, and both kinds of cut section
                // pass true.
                CalculationDataHelper.AddDeflectionCheckData(inputData, false, iSection, position.GetDx(), member as IMember1D, combi, newSectionOnMember1D);
                newSectionOnMember1D.IndexOfPositionOnMember = iSection;
                cutDatas.Sections.AddLast(newSectionOnMember1D);
                position.GetDx();
            }

            return cutDatas;
        }
    }
}
