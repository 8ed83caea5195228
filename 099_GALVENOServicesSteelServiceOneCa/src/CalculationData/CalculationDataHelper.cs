/*
 * Builds the per-section data a steel member check needs from FEM results and the system-length
 * definitions. AddDeflectionCheckData reads displacements at a section and at the ends of its two
 * deflection spans. CreateBucklingPart cuts a member's system into spans at restrained nodes,
 * builds a BucklingKK for each span, and uses AddBucklingKKSections to give it its FEM sections.
 * AddLTBData then gathers moment and axial diagrams for a span, trims them to the
 * lateral-torsional buckling field through LTBLengthCorrection, and picks the lower Mcr from
 * CalculateMcr. The methods share state through the BucklingKK objects, the section index arrays
 * and inputData.ResultsSettings.
 */
using CI.DataModel;
using SyneLin.Service.Steel.Calculations;
using SyneLin.SteelCheckCalculation;
using SyneLin.WsBasicTypes;
using PrideZa.BasicTypes;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using GALVENO.Analysis;
using CI.Common;
using CI.Geometry3D;
using GALVENO.K2Solver;
using GALVENO.Results;
using CI.ServiceTypes.CheckMember;
using GALVENO.Services;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Stability;
using GALVENO.Services.Steel.ServiceOne.Calculations.Common;
using GALVENO.Services.Steel.ServiceOne.Calculations.EC3.New;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Steel.ServiceOne.Calculations.CalculationData
{
    /// <summary>
    /// Holds only static methods and no fields, so all state passes through the arguments:
    /// InputDataMessenger, BucklingKK, SectionOnSteelMember1D and the index arrays.
    /// </summary>
    internal class CalculationDataHelper
    {
        /// <summary>
        /// Fills sect.CutData.DeflectionCheckData for one combination. The section position comes
        /// from FEM section inxSec, or from dx when useCheckFieldNow is set. Two span lookups
        /// follow. DeflectionYY fills the Y fields from displacement component 1, and DeflectionZZ
        /// fills the Z fields from component 2. When a span length is nonzero, the displacement
        /// array that its console case reads must have been filled, so the matching start or end
        /// beam must not be null.
        /// </summary>
        internal static void AddDeflectionCheckData(InputDataMessenger inputData, bool useCheckFieldNow, int inxSec, double dx, IMember1D itemSel, CombiDescription combi,  SectionOnSteelMember1D sect)
        {
            // Receives the section position in both branches; IISec.GetDx() later gives the span
            // lookups and sect.PositionOnMember the same x.
            GALVENO.Results.IIdentSection IISec = null;
            FEMIdent femIdentSec = new FEMIdent(true, inxSec);
            float[] defN;
            // Picks the lookup. Without a check field, the FEM section index picks the point. With
            // one, an unindexed FEMIdent plus the explicit dx does.
            if (!useCheckFieldNow)
            {
                // nacist defleface 
                // posunuti x,y,z [m]
                inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings,GALVENO.Results.TypeResults.Displacement, itemSel, femIdentSec, out IISec);
                // Passes -1 as the position together with an indexed FEMIdent, unlike the else
                // branch, which passes dx with FEMIdent(false, -1).
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, itemSel, femIdentSec, -1d, ref combi, out defN);
            }
            else
            {
                // FEMIdent(false, -1) marks that no FEM section index is used, so GetResultsVal
                // gets the point only from the dx argument.
                FEMIdent femIdentSecNull = new FEMIdent(false, -1);
                // rucni vyreseni pozice
                IISec = new GALVENO.Results.DxBeam();
                // kratsi system z pomoci objektu DxBeam
                IISec.SetDx(dx);
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, itemSel, femIdentSecNull, dx, ref combi, out defN);
            }

            double lenMaxForZ;
            IMember1D startBeamForZ;
            double beanPosForKKZZ;
            IMember1D endBeamForZ;
            double posOnSystemZ;
            double posOnMembZ;
            double kkzZZ;
            double kkwZZ;
            double lkkZZ;
            double tempy;
            ConsoleDefinition consoleDefinitionZ;
            bool consoleYYZ;
            List<CTurnedMember1D> vectorBeamZZ = new List<CTurnedMember1D>();
            // The out arguments of GetSystemLength replace these starting values. Both variables
            // are reused for the second lookup further down.
            TypeOfInputBuckling typeOfInputBucklingMcr1 = TypeOfInputBuckling.Dimensionless;
            TypeOfInputBuckling typeOfInputBucklingMcr2 = TypeOfInputBuckling.Specif;

            // Gets the deflection span through this section in the YY sense. It returns the start
            // beam with its position (startBeamForZ, lenMaxForZ), the end beam with its position
            // (endBeamForZ, beanPosForKKZZ), the span length lkkZZ, the section's position
            // posOnMembZ and the console kind.
            inputData.SystemLengthProvider.GetSystemLength(
                BucklingDirection.DeflectionYY,
                IISec.GetDx(), itemSel, out lenMaxForZ, out startBeamForZ, out beanPosForKKZZ, out endBeamForZ, out vectorBeamZZ, out posOnSystemZ, out posOnMembZ, out typeOfInputBucklingMcr1, out kkzZZ, out kkwZZ, out lkkZZ, out tempy, out consoleDefinitionZ, out consoleYYZ, out typeOfInputBucklingMcr2);
            FEMIdent femIdentSecNullZ = new FEMIdent(false, -1);
            float[] Ndef = null;
            // Without a start beam, Ndef stays null, so only the console-at-beginning case below
            // can use this result.
            if (startBeamForZ != null)
            {
                // Displacement vector at the span start: on startBeamForZ at lenMaxForZ, read by
                // position.
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, startBeamForZ, femIdentSecNullZ, lenMaxForZ, ref combi, out Ndef);
            }

            float[] Def = null;
            if (endBeamForZ != null)
            {
                // Displacement vector at the span end: on endBeamForZ at beanPosForKKZZ.
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, endBeamForZ, femIdentSecNullZ, beanPosForKKZZ, ref combi, out Def);
            }

            // A zero span length means no span in this direction. Only SystemLY is reset; DefBegY,
            // DefEndY and the rest keep whatever they held.
            if (Extension.IsEqual(lkkZZ, 0))
            {
                sect.CutData.DeflectionCheckData.SystemLY = 0;
            }
            else
            {
                // Cantilever at the beginning: both reference values take the end-point deflection
                // Def[1], so the check sees one fixed reference. Cantilever at the end uses
                // Ndef[1] twice in the same way. A plain span uses the start value at the
                // beginning and the end value at the end.
                if (consoleDefinitionZ == ConsoleDefinition.ConsoleBeg)
                {
                    // posek konzola na zacatku
                    sect.CutData.DeflectionCheckData.DefBegY = Def[1];
                    sect.CutData.DeflectionCheckData.DefEndY = Def[1];
                }
                else
                if (consoleDefinitionZ == ConsoleDefinition.ConsoleEnd)
                {
                    // posek konzola na konci
                    sect.CutData.DeflectionCheckData.DefBegY = Ndef[1];
                    sect.CutData.DeflectionCheckData.DefEndY = Ndef[1];
                }
                else
                {
                    // posek bez konzol
                    sect.CutData.DeflectionCheckData.DefBegY = Ndef[1];
                    // Plain span: the beginning reference comes from the span start and the end
                    // reference from the span end, so both beams must have been found.
                    sect.CutData.DeflectionCheckData.DefEndY = Def[1];
                }
                // Stores where the section lies, taken from GetSystemLength, with the span length
                // and cantilever flag that go with it.
                sect.CutData.DeflectionCheckData.EndDistOnSysLengthY = posOnMembZ;
                sect.CutData.DeflectionCheckData.SystemLY = lkkZZ;
                sect.CutData.DeflectionCheckData.ConsoleYY = consoleYYZ;
            }

            // The second block repeats the lookup for DeflectionZZ and fills the Z fields from
            // component 2. Ndef and Def are reused. If a beam comes back null here, the array
            // keeps what the YY block read and does not become null.
            double lenMaxForYY;
            IMember1D startBeamForYY;
            double beanPosForKK;
            IMember1D endBeamForYY;
            double posOnSystemYY;
            double posOnMembYY;
            double kkyYY;
            double kkwYY;
            double lkkYY;
            ConsoleDefinition consoleDefinitionY;
            bool consoleYY;
            List<CTurnedMember1D> vectorBeamYY = new List<CTurnedMember1D>();
            typeOfInputBucklingMcr1 = TypeOfInputBuckling.Dimensionless;
            typeOfInputBucklingMcr2 = TypeOfInputBuckling.Specif;
            // Same lookup as above at the same section position, now in the ZZ deflection sense;
            // the results go to the YY-suffixed locals.
            inputData.SystemLengthProvider.GetSystemLength(BucklingDirection.DeflectionZZ,
                IISec.GetDx(), itemSel, out lenMaxForYY, out startBeamForYY, out beanPosForKK, out endBeamForYY, out vectorBeamYY,
                out posOnSystemYY, out posOnMembYY, out typeOfInputBucklingMcr1, out kkyYY, out kkwYY, out lkkYY, out tempy, out consoleDefinitionY, out consoleYY, out typeOfInputBucklingMcr2);
            FEMIdent femIdentSecNullYY = new FEMIdent(false, -1);
            if (startBeamForYY != null)
            {
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, startBeamForYY, femIdentSecNullYY, lenMaxForYY, ref combi, out Ndef);
            }
            if (endBeamForYY != null)
            {
                inputData.FemResultsProvider.GetResultsVal(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.Displacement, endBeamForYY, femIdentSecNullYY, beanPosForKK, ref combi, out Def);
            }

            // Zero length: only SystemLZ is reset, and the other Z fields stay as they were.
            if (Extension.IsEqual(lkkYY, 0))
            {
                sect.CutData.DeflectionCheckData.SystemLZ = 0;
            }
            else
            {
                // The console cases mirror the Y block: the beginning cantilever uses Def[2]
                // twice, the end cantilever Ndef[2] twice, and a plain span Ndef[2] then Def[2].
                if (consoleDefinitionY == ConsoleDefinition.ConsoleBeg)
                {
                    // posek konzola na zacatku
                    sect.CutData.DeflectionCheckData.DefBegZ = Def[2];
                    sect.CutData.DeflectionCheckData.DefEndZ = Def[2];
                }
                else
                if (consoleDefinitionY == ConsoleDefinition.ConsoleEnd)
                {
                    // posek konzola na konci
                    sect.CutData.DeflectionCheckData.DefBegZ = Ndef[2];
                    sect.CutData.DeflectionCheckData.DefEndZ = Ndef[2];
                }
                else
                {
                    // posek bez konzol
                    sect.CutData.DeflectionCheckData.DefBegZ = Ndef[2];
                    sect.CutData.DeflectionCheckData.DefEndZ = Def[2];
                }

                // Position on the member and the span data for the Z direction.
                sect.CutData.DeflectionCheckData.EndDistOnSysLengthZ = posOnMembYY;
                sect.CutData.DeflectionCheckData.SystemLZ = lkkYY;
                sect.CutData.DeflectionCheckData.ConsoleZZ = consoleYY;
            }

            // These three writes happen whether or not either span exists. defN is required to be
            // non-null with at least three components.
            sect.PositionOnMember = IISec.GetDx();
            // Components 1 and 2 of the displacement at the section itself, next to the span-end
            // values stored above.
            sect.CutData.DeflectionCheckData.DefY = defN[1];
            sect.CutData.DeflectionCheckData.DefZ = defN[2];
        }

        /// <summary>
        /// Fills the LTB data for one section. The sign of My picks the restraint side: positive
        /// uses BUCK_LTB (upper side in Check), zero or negative uses BUCK_LTB_LOW. Two copies of
        /// the diagrams are trimmed: one at position and one just past it. Only when Mcr is given
        /// as Dimensionless is it computed here, keeping the lower of the two results and the
        /// diagrams that gave it.
        /// </summary>
        internal static void AddLTBData(IStabilityOption option, InputDataMessenger inputData, double position, int actSection, IMember1D iMember1D, SectionOnSteelMember1D sect,
            ICrossSection css, CombiDescription combi,
            BucklingKK bucklingLTB)
        {
            // The solver is passed to each cross-section lookup that resolves the section at a
            // given x on a member, which may be tapered.
            ICrossSectionSolver fm = new CrossSectionFService(MeshType.Any);
            TypeOfInputBuckling TypeOfInputBucklingMcr = bucklingLTB.TypeOfInputBucklingMcr;
            List<double> mltbDiagram;
            List<double> nSysdiagram;
            List<double> mltbPositions;

            List<double> mltbZZDiagram;
            List<double> nSysZZdiagram;
            List<double> mltbPositionsZZ;
            BucklingLengthDescription ltbField;
            // An exact zero My takes the else branch, the lower-side restraints.
            if (sect.SectionForces.My > 0)
            {
                // LTB moment diagram for the chosen side. GetMomentDiagramForSystemLength takes My
                // for this direction, with the axial forces and chain positions of the span's
                // sections.
                GetMomentDiagramForSystemLength(inputData, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
             BucklingDirection.BUCK_LTB, bucklingLTB, out mltbDiagram, out nSysdiagram, out mltbPositions);

                // The BUCK_ZZ diagram over the same span takes Mz. It is trimmed together with the
                // LTB diagram below.
                GetMomentDiagramForSystemLength(inputData, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
                BucklingDirection.BUCK_ZZ, bucklingLTB, out mltbZZDiagram, out nSysZZdiagram, out mltbPositionsZZ);

                ltbField = new BucklingLengthDescription();

                bool loadAppliedToTopFlange = false;
                // Begin and end cross-sections come from the span's start and end beams at
                // StartPosForkk and EndPosForkk. The top-flange flags returned are not read.
                ltbField.BeginCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(bucklingLTB.StartBeamForkk as IMember1D, bucklingLTB.StartPosForkk, inputData.TapperedMemberCrossSectionCache, out loadAppliedToTopFlange, fm);
                bool loadAppliedToTopFlange2 = false;
                ltbField.EndCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(bucklingLTB.EndBeamForkk as IMember1D, bucklingLTB.EndPosForkk, inputData.TapperedMemberCrossSectionCache, out loadAppliedToTopFlange2, fm);
            }
            else
            {
                GetMomentDiagramForSystemLength(inputData, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
                BucklingDirection.BUCK_LTB_LOW, bucklingLTB, out mltbDiagram, out nSysdiagram, out mltbPositions);

                GetMomentDiagramForSystemLength(inputData, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
                BucklingDirection.BUCK_ZZ, bucklingLTB, out mltbZZDiagram, out nSysZZdiagram, out mltbPositionsZZ);

                ltbField = new BucklingLengthDescription();

                bool loadAppliedToTopFlange = false;
                ltbField.BeginCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(bucklingLTB.StartBeamForkk as IMember1D, bucklingLTB.StartPosForkk, inputData.TapperedMemberCrossSectionCache, out loadAppliedToTopFlange, fm);
                bool loadAppliedToTopFlange2 = false;
                ltbField.EndCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(bucklingLTB.EndBeamForkk as IMember1D, bucklingLTB.EndPosForkk, inputData.TapperedMemberCrossSectionCache, out loadAppliedToTopFlange2, fm);
            }

            // LTBLengthCorrection replaces the lists it gets by ref. These copies let the second
            // call start from the same untrimmed diagrams, not from the first call's output.
            List<double> mltbDiagramCopy = mltbDiagram.ToList();
            List<double> nSysdiagramCopy = nSysdiagram.ToList();
            List<double> mltbPositionsCopy = mltbPositions.ToList();

            List<double> mltbZZDiagramCopy = mltbZZDiagram.ToList();
            List<double> nSysZZdiagramCopy = nSysZZdiagram.ToList();
            List<double> mltbPositionsZZCopy = mltbPositionsZZ.ToList();

            // liner interpolace pokud jsme na styku konzoly a polic
            BucklingLengthDescription ltbFieldCopy = new BucklingLengthDescription();
            // The copy shares only the begin and end cross-sections; its CssList starts as the one
            // the new object creates.
            ltbFieldCopy.BeginCss = ltbField.BeginCss;
            ltbFieldCopy.EndCss = ltbField.EndCss;

            // Trims the diagrams and field to the LTB field holding the section. This call also
            // rewrites bucklingLTB (Lkk, kk, kkw), which the second call then sees.
            LTBLengthCorrection(inputData.StructModel, bucklingLTB, iMember1D, actSection, position, sect.SectionForces.My,
                inputData.TapperedMemberCrossSectionCache,
                ref mltbDiagram, ref nSysdiagram, ref mltbPositions,
                ref mltbZZDiagram, ref nSysZZdiagram, ref mltbPositionsZZ, ref ltbField);

            // The position is moved by 0.0002. When the section sits exactly on a field boundary,
            // this also evaluates the field that begins there.
            LTBLengthCorrection(inputData.StructModel, bucklingLTB, iMember1D, actSection, (position + 0.0002), sect.SectionForces.My,
                    inputData.TapperedMemberCrossSectionCache,
                    ref mltbDiagramCopy, ref nSysdiagramCopy, ref mltbPositionsCopy,
                    ref mltbZZDiagramCopy, ref nSysZZdiagramCopy, ref mltbPositionsZZCopy, ref ltbFieldCopy);

            // By default the first, unshifted result goes into the cut data; the block below may
            // replace it.
            sect.CutData.mdataLTB = ResultAnalysis.MomentDiagramIdetnification(mltbDiagram, mltbPositions);
            // Stores the smallest, most negative, axial force of the diagram as
            // MaxCompressionForce; an empty diagram gives 0.
            sect.CutData.mdataLTB.MaxCompressionForce = nSysdiagram.Count > 0 ? nSysdiagram.Min() : 0;

            sect.CutData.mdataLTBZZ = ResultAnalysis.MomentDiagramIdetnification(mltbZZDiagram, mltbPositionsZZ);
            sect.CutData.mdataLTBZZ.MaxCompressionForce = nSysZZdiagram.Count > 0 ? nSysZZdiagram.Min() : 0;

            // bucklingLTB holds whatever the two corrections left. That is Lkk set to the field
            // length with kk and kkw set to 1, or a tiny Lkk for an excluded point, or the
            // original values when there are no extension fields.
            sect.CutData.Mcr = bucklingLTB.Mcr;
            sect.CutData.TypeOfInputMcr = TypeOfInputBucklingMcr;
            sect.CutData.Ltbkw = bucklingLTB.kkw;
            sect.CutData.Ltbkz = bucklingLTB.kk;
            sect.CutData.LtbL = bucklingLTB.Lkk;
            // Both descriptions get the first pass's field.
            sect.CutData.BckLengthDescriptionLTB = ltbField;
            sect.CutData.BckLengthDescriptionLTBZZ = ltbField;

            // For any other input type, Mcr stays as copied from bucklingLTB and no C1, C2 or C3
            // is computed.
            if (TypeOfInputBucklingMcr == TypeOfInputBuckling.Dimensionless)
            {
                // for the field zone
                McrCalculationResult result = CalculateMcr(sect.CutData, css, mltbDiagram, mltbPositions, mltbPositions[mltbPositions.Count - 1], bucklingLTB, option.LoadInfluence, ltbField);
                // Mcr for the shifted field, on the copies trimmed at position + 0.0002.
                McrCalculationResult resultZ = CalculateMcr(sect.CutData, css, mltbDiagramCopy, mltbPositionsCopy, mltbPositionsCopy[mltbPositionsCopy.Count - 1], bucklingLTB, option.LoadInfluence, ltbFieldCopy);

                // extended field
                if (Extension.IsLesser(resultZ.Mcr, result.Mcr))
                {
                    // The lower Mcr governs. For example, Mcr 310 for the field here and 250 for
                    // the shifted one gives 250, and the shifted diagrams replace those stored
                    // above.
                    result = resultZ;
                    sect.CutData.mdataLTB = ResultAnalysis.MomentDiagramIdetnification(mltbDiagramCopy, mltbPositionsCopy);
                    sect.CutData.mdataLTB.MaxCompressionForce = nSysdiagramCopy.Count > 0 ? nSysdiagramCopy.Min() : 0;

                    sect.CutData.mdataLTBZZ = ResultAnalysis.MomentDiagramIdetnification(mltbZZDiagramCopy, mltbPositionsZZCopy);
                    sect.CutData.mdataLTBZZ.MaxCompressionForce = nSysZZdiagramCopy.Count > 0 ? nSysZZdiagramCopy.Min() : 0;
                }

                // Copies every computed factor and length, which overrides the kk, kkw and Lkk
                // values set before the branch.
                sect.CutData.McrCalculationSuccess = result.McrCalculationSuccess;
                sect.CutData.Mcr = result.Mcr;
                sect.CutData.C1 = result.C1;
                sect.CutData.C2 = result.C2;
                sect.CutData.C3 = result.C3;
                sect.CutData.Zg = result.Zg;
                sect.CutData.Zj = result.Zj;
                sect.CutData.Ltbkw = result.kw;
                sect.CutData.Ltbkz = result.kz;
                sect.CutData.LtbL = result.Length;
                sect.CutData.IsKwCorrected = result.IsKwCorrected;
                sect.CutData.IsKzCorrected = result.IsKzCorrected;

                // Reset first, so a flag left from an earlier combination on the same cut data
                // does not carry over.
                sect.CutData.CantileverMcrFailed = false;

                // For cantilever spans, the calculation counts as failed unless its parameters
                // came from the section or from an eigenvalue solution.
                if (bucklingLTB.ConsoleDefinition != ConsoleDefinition.NoConsole)
                {
                    if (result.Origin != McrParametersOrigin.TakenFromSection && result.Origin != McrParametersOrigin.Eigenvalue)
                    {
                        sect.CutData.CantileverMcrFailed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs McrCalcEN1993 for one moment diagram. A prismatic field uses css, any other uses
        /// the field's worst cross-section for LTB. The material comes from css's first component
        /// in both cases. kk, Lkk, kkw and Lkk again go in, with a cantilever flag for any console
        /// kind other than NoConsole. mltbPositions must not be empty, and css must have at least
        /// one component.
        /// </summary>
        private static McrCalculationResult CalculateMcr(SectionDataSteelCalc sectionDataSteelCalc, ICrossSection css, List<double> mltbDiagram, List<double> mltbPositions, double length, BucklingKK bucklingLTB,
            LoadingIfluence loadingIfluence, BucklingLengthDescription ltbField)
        {
            McrCalculationResult result = new McrCalculationResult();

            McrCalcEN1993 c1c2C3Calc = new McrCalcEN1993();
            // Prismatic field: css itself is the section the C-factor and Mcr calculation uses.
            if (ltbField.IsPrismatic)
            {
                result.McrCalculationSuccess = c1c2C3Calc.CalcC1C2C3(css, css.Components.Items[0].Material as IMatSteel, mltbDiagram, mltbPositions, mltbPositions[mltbPositions.Count - 1],
                    bucklingLTB.kk, bucklingLTB.Lkk, bucklingLTB.kkw, bucklingLTB.Lkk, bucklingLTB.ConsoleDefinition != ConsoleDefinition.NoConsole, loadingIfluence);
                result.Mcr = c1c2C3Calc.CalcMcr();
            }
            else
            {
                // Tapered or mixed field: the single governing section from GetWorstCssForLTB
                // stands in for the whole field.
                ICrossSection prism = ltbField.GetWorstCssForLTB();
                result.McrCalculationSuccess = c1c2C3Calc.CalcC1C2C3(prism, css.Components.Items[0].Material as IMatSteel, mltbDiagram, mltbPositions, mltbPositions[mltbPositions.Count - 1],
                    bucklingLTB.kk, bucklingLTB.Lkk, bucklingLTB.kkw, bucklingLTB.Lkk, bucklingLTB.ConsoleDefinition != ConsoleDefinition.NoConsole, loadingIfluence);
                result.Mcr = c1c2C3Calc.CalcMcr();
            }

            // Copies every factor and the origin from the calculator, so AddLTBData can compare
            // two results and keep one of them whole.
            result.C1 = c1c2C3Calc.C1;
            result.C2 = c1c2C3Calc.C2;
            result.C3 = c1c2C3Calc.C3;
            result.Zg = c1c2C3Calc.Zg;
            result.Zj = c1c2C3Calc.Zj;
            result.kw = c1c2C3Calc.kw;
            result.kz = c1c2C3Calc.kz;
            result.Length = c1c2C3Calc.Length;

            result.IsKwCorrected = c1c2C3Calc.IsKwCorrected;
            result.IsKzCorrected = c1c2C3Calc.IsKzCorrected;

            result.Origin = c1c2C3Calc.Origin;
            
            return result;
        }

        /// <summary>
        /// Cuts the member's system into spans in one buckling direction. A span runs from a node
        /// to the next node that Check reports as restrained, or to the last node. For each span it
        /// makes a BucklingKK with the span data from GetSystemLength at the middle of the span's
        /// first part, adds it to BucklingList and gives it its FEM sections. For BUCK_YY and
        /// BUCK_ZZ it also adds moment data with peak deflection and minimum axial force to
        /// MomentList.
        /// </summary>
        internal static void CreateBucklingPart(CombiDescription combi, InputDataMessenger inputData, IModelItem member, BucklingDirection bucklingDirection, int[] sectionInBuckling, int[] sectionForMoment, MomentDiagramsFromBuckling momentDiagramsFromBuckling)
        {
            ISystemLength1D system = inputData.SystemLengthProvider.GetSystemByMember1D(member as IMember1D);
            int iteratorSys = 0;
            int iteratorSysEx = 0; /// specialni inxSec pro prednastaveneLTB u MomentDiagramsFromBuckling
            int takeFirstValues = 0; /// specialni inxSec pro prednastaveneLTB u MomentDiagramsFromBuckling

            // For example, with four nodes and only node 2 restrained, the spans found start at
            // part 0 (nodes 0 to 2) and part 2 (nodes 2 to 3).
            for (int i = 0, i_max = system.Nodes.Count - 1; i < i_max; i++)
            {
                iteratorSys = 0;
                takeFirstValues = i;

                for (int j = i + 1, j_max = system.Nodes.Count; j < j_max; j++)
                {
                    // An unrestrained node keeps the span going to the next node.
                    if (!Check(system.Nodes[j].Restraining, bucklingDirection))
                    {
                        // spojitost parc
                        iteratorSys++; //posledi segment
                        iteratorSys++; //posledi part

                        iteratorSysEx++; //posledi segment
                        iteratorSysEx++; //posledi part

                    }
                    else
                    {
                        iteratorSys++; //posledni segment
                        iteratorSys++; //posledni part

                        iteratorSysEx++; //posledi segment
                        iteratorSysEx++; //posledi part
                        // Together with the outer i++, this starts the next span at the restrained
                        // node j.
                        i = (j - 1);
                        break;
                    }
                    // The last node closes the span whether or not it is restrained.
                    if (j == system.Nodes.Count - 1)
                    {
                        i = (j - 1);
                        break;
                    }
                }
                // Entered once per span: the inner loop has counted at least one step.
                if (iteratorSys >= 1)
                {
                    double lenMax;
                    IMember1D startBeam;
                    double beanPosForKK;
                    IMember1D endBeam;

                    double posOnSystem;
                    double posOnMemb;
                    double kky;
                    double kkw;
                    double lkk;
                    TypeOfInputBuckling typeOfInputBucklingMcr1 = TypeOfInputBuckling.Dimensionless;
                    double mcr;
                    List<CTurnedMember1D> vectorBeam = new List<CTurnedMember1D>();
                    ConsoleDefinition consoleDefinition;
                    bool consoleYY;
                    TypeOfInputBuckling typeOfInputBucklingMcr2 = TypeOfInputBuckling.Specif;
                    // v jedne uzle nelze mit zlomy v nosne linii
                    inputData.SystemLengthProvider.GetSystemLength(bucklingDirection,
                         system.Parts[takeFirstValues].MidlePosition, system.Parts[takeFirstValues].Member, // vnitrni sila v dane poloze
                         out lenMax, out startBeam, out beanPosForKK, out endBeam, out vectorBeam,
                         out posOnSystem, out posOnMemb, out typeOfInputBucklingMcr1, out kky, out kkw, out lkk, out mcr, out consoleDefinition, out consoleYY, out typeOfInputBucklingMcr2);

                    // StartPosForkk and EndPosForkk are positions on StartBeamForkk and
                    // EndBeamForkk, not along the chain; the loop below turns them into chain
                    // positions.
                    BucklingKK bucklingKK = new BucklingKK();
                    bucklingKK.kk = kky;
                    bucklingKK.kkw = kkw;
                    bucklingKK.Lkk = lkk;
                    bucklingKK.StartPosForkk = lenMax;
                    bucklingKK.EndPosForkk = beanPosForKK;
                    bucklingKK.StartBeamForkk = startBeam;
                    bucklingKK.EndBeamForkk = endBeam;
                    bucklingKK.PositionOnSystem = posOnSystem;
                    bucklingKK.ConsoleDefinition = consoleDefinition;
                    bucklingKK.TypeOfInputBuckling = typeOfInputBucklingMcr1;
                    bucklingKK.BeamsInkk = vectorBeam;
                    // Only the LTB-type directions keep the Mcr and its input type from the
                    // lookup.
                    if (bucklingDirection == BucklingDirection.C1 || bucklingDirection == BucklingDirection.BUCK_LTB ||
                     bucklingDirection == BucklingDirection.BUCK_LTB_LOW)
                    {
                        bucklingKK.Mcr = mcr;
                        bucklingKK.TypeOfInputBucklingMcr = typeOfInputBucklingMcr2;
                    }
                    // Adds up the lengths of the chain beams to find where the start and end beams
                    // begin. For example, beams 4 and 6 long, with start position 1 on the first
                    // and end position 2 on the second, give a field from 1 to 4 + 2 = 6. Both
                    // span beams must be non-null.
                    double allVecPos = 0;
                    double allbeamLen = 0;
                    double allVecPosLenTo = 0;
                    foreach (CTurnedMember1D vecBeam in bucklingKK.BeamsInkk)
                    {
                        if (vecBeam.Member1D.Id == bucklingKK.StartBeamForkk.Id)
                        {
                            // zacatek C1 kk
                            allVecPos = allVecPosLenTo;
                        }
                        if (vecBeam.Member1D.Id == bucklingKK.EndBeamForkk.Id)
                        {
                            allbeamLen = allVecPosLenTo;
                        }
                        allVecPosLenTo += vecBeam.Member1D.Geometry.GetLength();
                    }

                    // The field description is built in chain coordinates, from the span start to
                    // the span end.
                    BucklingLengthDescription ltbField = CreateLTBFieldDescription(bucklingKK, allVecPos + bucklingKK.StartPosForkk, allbeamLen + bucklingKK.EndPosForkk, inputData.TapperedMemberCrossSectionCache);
                    bucklingKK.BckLengthDescription = ltbField;
                    inputData.FemResultsProvider.GetNumSection(inputData.ResultsStoragesDict, inputData.ResultsSettings, GALVENO.Results.TypeResults.NodalForce, member);

                    momentDiagramsFromBuckling.BucklingList.Add(bucklingKK);
                    // Id is 1-based, the list count after the add; AddBucklingKKSections writes Id
                    // - 1, the 0-based list index, into sectionInBuckling.
                    bucklingKK.Id = momentDiagramsFromBuckling.BucklingList.Count;

                    // momentInx is the index that this span's moment data gets if the block below
                    // adds it.
                    AddBucklingKKSections(inputData, member as IMember1D, bucklingDirection, sectionInBuckling, sectionForMoment, bucklingKK, vectorBeam, momentDiagramsFromBuckling.MomentList.Count);
                    // Only the flexural directions store moment diagram data here; LTB data is
                    // built later per section by AddLTBData.
                    if (bucklingDirection == BucklingDirection.BUCK_YY || bucklingDirection == BucklingDirection.BUCK_ZZ)
                    {
                        if (bucklingKK.Sections.Count > 0)
                        {
                            List<double> mDiagram;
                            List<double> nSysdiagram;
                            List<double> positions;

                            GetMomentDiagramForSystemLength(inputData, combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
                                bucklingDirection, bucklingKK, out mDiagram, out nSysdiagram, out positions);
                            // Classifies the span's moment diagram over the chain positions of its
                            // sections.
                            SteelEN1993Check.MomentDiagramAnalysisData mdata = ResultAnalysis.MomentDiagramIdetnification(mDiagram, positions);
                            momentDiagramsFromBuckling.MomentList.Add(mdata);

                            List<double> deflectionDiagram;
                            GetDeflectionDiagramForSystemLength(combi, inputData.FemResultsProvider, inputData.ResultsStoragesDict, inputData.ResultsSettings,
                                bucklingDirection, bucklingKK, out deflectionDiagram);

                            // Empty deflection lists give 0 for both ends.
                            double deltaMax = deflectionDiagram.Count > 0 ? deflectionDiagram.Max() : 0;
                            double deltaMin = deflectionDiagram.Count > 0 ? deflectionDiagram.Min() : 0;

                            // Peak deflection by magnitude; for example, max 0.004 and min -0.012
                            // give 0.012.
                            mdata.DeltaMax = Math.Max(Math.Abs(deltaMax), Math.Abs(deltaMin));

                            // The smallest, most negative, axial force of the span; 0 for an empty
                            // diagram.
                            mdata.MaxCompressionForce = nSysdiagram.Count > 0 ? nSysdiagram.Min() : 0;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Reads the six internal force components at a FEM section, puts them into an
        /// InternalForce in stored order and rotates them by transformAngle with
        /// TransformInternalForces. The results array must hold at least six values.
        /// </summary>
        internal static IInternalForce GetInternalForcesInSection(IModelItem member, int sectionIndex, CombiDescription loading,
            IFemResultsProviderNew femResultsProvider, IResultsStoragesDict resultsStoragesDict, IResultsSettings resultsSettings, double transformAngle)
        {
            FEMIdent femIdentSec = new FEMIdent(true, sectionIndex);
            GALVENO.Results.IIdentSection IISec = null;
            femResultsProvider.GetDx(resultsStoragesDict, resultsSettings, GALVENO.Results.TypeResults.InternalForce, member, femIdentSec, out IISec);
            float[] N = null;
            femResultsProvider.GetResultsVal(resultsStoragesDict, resultsSettings, GALVENO.Results.TypeResults.InternalForce, member, femIdentSec, -1, ref loading, out N);
            IInternalForce internalForce = new InternalForce();
            internalForce.Set(N[0], N[1], N[2], N[3], N[4], N[5]);
            return TransformInternalForces(transformAngle, internalForce);
        }

        /// <summary>
        /// vrati vraci vnitrni sily na souvasnice metodou linearni interpolace 
        /// </summary>
        /// <param name="first">vnitrni cyly v prvni souradnici</param>
        /// <param name="second">vnitrni sily v  druhe souradnici</param>
        /// <param name="alfa">  0-1 kde 1 je posledni prvek</param>
        /// <returns>vnitrni sily v souradnici alfa</returns>
        internal static IInternalForce GetIntersectionForces(IInternalForce first, IInternalForce second, double alfa)
        {
            // With no clamping, alfa outside 0–1 extrapolates. For example, first.My 10, second.My
            // 30 and alfa 0.25 give 15.
            InternalForce res = new InternalForce();
            res.N = first.N + (second.N - first.N) * alfa;
            res.Qy = first.Qy + (second.Qy - first.Qy) * alfa;
            res.Qz = first.Qz + (second.Qz - first.Qz) * alfa;
            res.Mx = first.Mx + (second.Mx - first.Mx) * alfa;
            res.My = first.My + (second.My - first.My) * alfa;
            res.Mz = first.Mz + (second.Mz - first.Mz) * alfa;
            return res;
        }


        /// <summary>
        /// Gives the span its FEM nodal-force sections. It takes the chain beams from
        /// StartBeamForkk through EndBeamForkk and keeps the sections inside the span limits. On
        /// the checked member it only takes sections not yet owned by a span (SectionInBuckling
        /// &lt; 0) and marks them with this span's index. Each kept section gets a running chain
        /// position from 0 in PositionOnSysPart.
        /// </summary>
        private static void AddBucklingKKSections(InputDataMessenger inputData, IMember1D member, BucklingDirection bucklingDirection,
            int[] SectionInBuckling, int[] sectionForMoment, BucklingKK bucklingKK, List<CTurnedMember1D> vectorBeam, int momentInx)
        {
            // Collects the beams from the start beam through the end beam. If the start beam is
            // not in vectorBeam, the list stays empty and no sections are added.
            List<CTurnedMember1D> vectorBeamCopy = new List<CTurnedMember1D>();
            bool zacatek = false;
            foreach (CTurnedMember1D vecBeam in vectorBeam)
            {
                if (vecBeam.Member1D.Id == bucklingKK.StartBeamForkk.Id)
                {
                    // zacatek C1 kk
                    zacatek = true;
                }
                if (zacatek)
                {
                    vectorBeamCopy.Add(vecBeam);
                }
                if (vecBeam.Member1D.Id == bucklingKK.EndBeamForkk.Id)
                {
                    break;
                }
            }
            // vazba clenu na vnitrni sily
            double chainLenForKK = 0;
            // This changes the shared results settings, and the change stays in place after the
            // method returns.
            inputData.ResultsSettings.TypeResults = GALVENO.Results.TypeResults.NodalForce;
            foreach (CTurnedMember1D vecBeam in vectorBeamCopy)
            {
                // Number of nodal-force sections on this beam; nINX below runs over them.
                int numSecInForce = inputData.FemResultsProvider.GetNumSection(inputData.ResultsStoragesDict, inputData.ResultsSettings,
                     GALVENO.Results.TypeResults.NodalForce, vecBeam.Member1D);

                double? lastPosit = null; // vyresea problem, ze jedna meny se 2x vlozi sila
                for (int nINX = 0; nINX < numSecInForce; nINX++)
                {
                    // Because || short-circuits, SectionInBuckling is only indexed for the checked
                    // member, so it must be at least numSecInForce long there.
                    if (member.Id != vecBeam.Member1D.Id || SectionInBuckling[nINX] < 0) // section nebyl prirazen, vse pripusti LTB
                    {
                        GALVENO.Results.IIdentSection IISec = null;
                        FEMIdent femIdentSec = new FEMIdent(true, nINX);
                        inputData.FemResultsProvider.GetDx(inputData.ResultsStoragesDict, inputData.ResultsSettings,
                            GALVENO.Results.TypeResults.NodalForce, vecBeam.Member1D, femIdentSec, out IISec);
                        bool isLTBMember = false;
                        double findPositionMember = IISec.GetDx();
                        if (vecBeam.Member1D.Id == bucklingKK.StartBeamForkk.Id)
                        {
                            // je pocatecni prut BUCK podle LTB
                            if (findPositionMember + 0.00000001 >= bucklingKK.StartPosForkk)
                            {
                                // The tolerance 1e-8 keeps a section lying exactly at
                                // StartPosForkk despite rounding.
                                if (!lastPosit.HasValue)
                                {
                                    lastPosit = findPositionMember;
                                }
                                isLTBMember = true;
                            }
                            // Start and end on the same beam: the upper limit also applies here.
                            if (lastPosit.HasValue && vecBeam.Member1D.Id == bucklingKK.EndBeamForkk.Id)
                            {
                                // A section that repeats the previous position and also lies at
                                // EndPosForkk is dropped, so the end point is not added twice.
                                if (Extension.IsEqual(lastPosit.Value, findPositionMember, 0.00005))
                                {
                                    if (Extension.IsEqual(findPositionMember, bucklingKK.EndPosForkk, 0.00005))
                                    {
                                        isLTBMember = false;
                                    }
                                }
                                else if (findPositionMember > bucklingKK.EndPosForkk + 0.005)
                                {
                                    // Past the span end, with 0.005 of tolerance.
                                    isLTBMember = false;
                                }
                            }
                        }
                        else if (vecBeam.Member1D.Id == bucklingKK.EndBeamForkk.Id)
                        {
                            // je posledni prut
                            if (findPositionMember <= bucklingKK.EndPosForkk + 0.005)
                            {
                                // End beam: sections up to EndPosForkk + 0.005 belong to the span.
                                isLTBMember = true;
                                if (!lastPosit.HasValue)
                                {
                                    lastPosit = findPositionMember;
                                }
                            }
                        }
                        else
                        {
                            // stred linie LTBF
                            isLTBMember = true;
                            // A beam inside the chain: all its sections belong to the span.
                            if (!lastPosit.HasValue)
                            {
                                lastPosit = findPositionMember;
                            }
                        }
                        if (isLTBMember)
                        {

                            if (member.Id == vecBeam.Member1D.Id)
                            {
                                // Stores the 0-based BucklingList index, so a later span skips
                                // this section on this member.
                                SectionInBuckling[nINX] = bucklingKK.Id - 1;
                                if (sectionForMoment != null)
                                {
                                    sectionForMoment[nINX] = momentInx;
                                }
                            }

                            MemberSectionIdent membVal = new MemberSectionIdent();
                            membVal.Member = vecBeam.Member1D;
                            // Adds the distance from the previous kept section on this beam.
                            // lastPosit restarts on each beam, so the first kept section of a beam
                            // adds 0. For example, sections at 2, 3 and 4 on the start beam, then
                            // 0 and 1.5 on the next, give 0, 1, 2, 2 and 3.5.
                            membVal.PositionOnSysPart = chainLenForKK + findPositionMember - lastPosit.Value;
                            membVal.PositionOnMember = findPositionMember;
                            chainLenForKK = membVal.PositionOnSysPart;
                            membVal.Section = femIdentSec;
                            bucklingKK.Sections.Add(membVal);
                            lastPosit = findPositionMember;
                        }
                    }
                }

            }

        }

            /// <summary>
            /// Walks the elements of the chain beams up to the end beam, measuring chainLength
            /// along the chain. It sets BeginCss and EndCss at positionLeft and positionRight, both
            /// chain positions, and puts the distinct cross-sections between them into CssList. A
            /// boundary on an element node, within 1e-4, takes that element's end section. A
            /// boundary inside an element gets a section built at the matching x on its member.
            /// </summary>
            private static BucklingLengthDescription CreateLTBFieldDescription(BucklingKK bucklingLTB, double positionLeft, double positionRight, ITaperedItemsManager<ICrossSection> tapperedMemberCrossSectionCache)
        {
            ICrossSectionSolver fm = new CrossSectionFService(MeshType.Any);
            BucklingLengthDescription ltbField = new BucklingLengthDescription();
            double chainLength = 0;
            double allLenTo = 0;
            foreach (CTurnedMember1D vecMemb in bucklingLTB.BeamsInkk)
            {
                foreach (IElement1D elem in vecMemb.Member1D.Elements1D)
                {
                    bool uniformPart = true;
                    bool uniformPartLast = true;
                    double elemLength = elem.LineSegment.GetLength();
                    // An element that ends at or before positionLeft lies outside the field;
                    // neither of its end sections is collected.
                    if (chainLength < positionLeft && Extension.IsLesserOrEqual(chainLength + elemLength, positionLeft, 0.0001))
                    {
                        uniformPart = false;
                        uniformPartLast = false;
                    }
                    // An element that starts after positionRight also lies outside.
                    if (chainLength > positionRight && Extension.IsGreaterOrEqual(chainLength + elemLength, positionRight, 0.0001))
                    {
                        uniformPart = false;
                        uniformPartLast = false;
                    }

                    // The element that holds the left boundary.
                    if (chainLength <= positionLeft && Extension.IsGreaterOrEqual(chainLength + elemLength, positionLeft, 0.0001))
                    {
                        // The boundary falls on the element's start node, so its own start section
                        // is used as is.
                        if (Extension.IsEqual(chainLength, positionLeft, 0.0001))
                        {
                            ltbField.BeginCss = elem.CrossSectionBegin;
                        }
                        else
                        {
                            bool loadAppliedToTopFlange = false;
                            // positionLeft - allLenTo turns the chain position into a position on
                            // this member.
                            ltbField.BeginCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(vecMemb.Member1D, positionLeft - allLenTo, tapperedMemberCrossSectionCache, out loadAppliedToTopFlange, fm);

                            // A section with a negative Id gets a new negative Id from the list
                            // size, -1 when CssList is empty and -2 when it holds one.
                            if (ltbField.BeginCss.Id < 0)
                            {
                                ltbField.BeginCss.Id = -1 * (ltbField.CssList.Count() + 1);
                            }
                        }
                        if (!ltbField.CssList.Contains(ltbField.BeginCss))
                        {
                            ltbField.CssList.Add(ltbField.BeginCss);
                        }
                        // The element's start section lies before the boundary, so only its end
                        // section may still be collected below.
                        uniformPart = false;
                    }

                    // The element that holds the right boundary; it may be the same element as the
                    // left one.
                    if (chainLength <= positionRight && Extension.IsGreaterOrEqual(chainLength + elemLength, positionRight, 0.0001))
                    {
                        if (Extension.IsEqual(chainLength + elemLength, positionRight, 0.0001))
                        {
                            ltbField.EndCss = elem.CrossSectionEnd;
                        }
                        else
                        {
                            bool loadAppliedToTopFlange = false;
                            // Same conversion from chain position to member position as for the
                            // left boundary.
                            ltbField.EndCss = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(vecMemb.Member1D, positionRight - allLenTo, tapperedMemberCrossSectionCache, out loadAppliedToTopFlange, fm);
                            if (ltbField.EndCss.Id < 0)
                            {
                                ltbField.EndCss.Id = -1 * (ltbField.CssList.Count() + 1);
                            }
                        }

                        if (!ltbField.CssList.Contains(ltbField.EndCss))
                        {
                            ltbField.CssList.Add(ltbField.EndCss);
                        }
                        uniformPartLast = false;
                    }

                    // Elements fully inside the field add both end sections once each.
                    if (uniformPart && !ltbField.CssList.Contains(elem.CrossSectionBegin))
                    {
                        ltbField.CssList.Add(elem.CrossSectionBegin);
                    }
                    if (uniformPartLast && !ltbField.CssList.Contains(elem.CrossSectionEnd))
                    {
                        ltbField.CssList.Add(elem.CrossSectionEnd);
                    }
                    chainLength += elemLength;
                }
                // allLenTo becomes the chain position where the next beam begins.
                allLenTo = chainLength;
                // No beams after the span's end beam are walked.
                if (vecMemb.Member1D.Id == bucklingLTB.EndBeamForkk.Id)
                {
                    // posledni segment
                    break;
                }
            }
            return ltbField;
        }

        /// <summary>
        /// Deflections are read at each span section. BUCK_YY uses component 2 and any other
        /// direction uses 1. Sections without results are skipped, so the list can be shorter than
        /// Sections, and it is empty if there is no displacement storage.
        /// </summary>
        private static void GetDeflectionDiagramForSystemLength(CombiDescription combiDescription, GALVENO.Results.IFemResultsProviderNew femResultsProvider, GALVENO.Results.IResultsStoragesDict resultsStoragesDict, GALVENO.Results.IResultsSettings resultsSettings,
            BucklingDirection bucklingDirection, BucklingKK systemLength, out List<double> deflectionDiagram)
        {
            deflectionDiagram = new List<double>(systemLength.Sections.Count + 1);

            foreach (MemberSectionIdent item in systemLength.Sections)
            {
                GALVENO.Results.IResultsStorage rs = femResultsProvider.GetResultsStorage(resultsStoragesDict, GALVENO.Results.TypeResults.Displacement);
                if (rs == null)
                {
                    return;
                }

                if (rs.ExItemsResults(item.Member))
                {
                    GALVENO.Results.TypeResults typeOfResults = GALVENO.Results.TypeResults.Displacement;
                    float[] Def = null;
                    int numSec = rs.GetNumSection(item.Member);
                    // The section index must lie inside the beam's stored sections; a section that
                    // fails this adds nothing.
                    if (numSec >= 1 && numSec > item.Section.Inx)
                    {
                        femResultsProvider.GetResultsVal(resultsStoragesDict, resultsSettings, typeOfResults, item.Member, item.Section, item.PositionOnMember, ref combiDescription, out Def);

                        // The starting 0.1 never reaches the list, because a value is added only
                        // after Def has filled it.
                        double deflection = 0.1;
                        if (Def != null)
                        {
                            if (bucklingDirection == BucklingDirection.BUCK_YY)
                            {
                                deflection = Def[2];
                            }
                            else
                            {
                                deflection = Def[1];
                            }
                            deflectionDiagram.Add(deflection);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each span section, reads the nodal forces at PositionOnMember. They are rotated by
        /// the negative Alpha of the cross-section found there. My goes into the moment list for
        /// YY, C1 and the LTB directions, Mz for the rest. The unrotated N[0] goes into the axial
        /// list and PositionOnSysPart into the positions. All three lists end up as long as
        /// Sections.
        /// </summary>
        private static void GetMomentDiagramForSystemLength(InputDataMessenger inputData, CombiDescription combiDescription, GALVENO.Results.IFemResultsProviderNew femResultsProvider, GALVENO.Results.IResultsStoragesDict resultsStoragesDict, GALVENO.Results.IResultsSettings resultsSettings,
            BucklingDirection bucklingDirection, BucklingKK systemLength, out List<double> momentDiagram, out List<double> nForceDiagram, out List<double> positions)
        {
            ICrossSectionSolver fm = new CrossSectionFService(MeshType.Any);
            positions = new List<double>(systemLength.Sections.Count + 1);
            momentDiagram = new List<double>(systemLength.Sections.Count + 1);
            nForceDiagram = new List<double>(systemLength.Sections.Count + 1);
            for (int i = 0, i_max = systemLength.Sections.Count; i < i_max; i++)
            {
                MemberSectionIdent item = systemLength.Sections[i];
                GALVENO.Results.TypeResults typeOfResults = GALVENO.Results.TypeResults.NodalForce;
                float[] N = null;
                femResultsProvider.GetResultsVal(resultsStoragesDict, resultsSettings, typeOfResults, item.Member, item.Section, item.PositionOnMember, ref combiDescription, out N);
                positions.Add(item.PositionOnSysPart);
                IInternalForce forceL = new InternalForce();
                forceL.Set(N[0], N[1], N[2], N[3], N[4], N[5]);
                bool loadAppliedToTopFlange = false;
                // Each point is rotated by its own section's angle, so tapered or turned sections
                // each give moments in their own axes.
                IInternalForce forces = TransformInternalForces(-StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(item.Member, item.PositionOnMember, inputData.TapperedMemberCrossSectionCache, out loadAppliedToTopFlange, fm).CssCharact.Alpha, forceL);

                double tempMoment = 0;
                // BUCK_ZZ and every other direction not listed take Mz.
                switch (bucklingDirection)
                {
                    case BucklingDirection.BUCK_YY:
                    case BucklingDirection.C1:
                    case BucklingDirection.BUCK_LTB:
                    case BucklingDirection.BUCK_LTB_LOW:
                        tempMoment = forces.My;
                        break;
                    default:
                        tempMoment = forces.Mz;
                        break;
                }
                // N is taken from the raw array; the rotation changes only moments and shears.
                nForceDiagram.Add(N[0]);
                momentDiagram.Add(tempMoment);
            }
        }
        /// <summary>
        /// Reports whether the node is restrained for the direction. True ends a span in
        /// CreateBucklingPart. Directions not listed return true, so every node then ends a span.
        /// </summary>
        private static bool Check(INodalRestraining nodalRestraining, BucklingDirection DirectionAct)
        {
            switch (DirectionAct)
            {
                case BucklingDirection.BUCK_YY:
                    {
                        return nodalRestraining.YY;
                    }
                case BucklingDirection.BUCK_ZZ:
                    {
                        return nodalRestraining.ZZ;
                    }
                case BucklingDirection.BUCK_YZ:
                    {
                        return nodalRestraining.YZ;
                    }
                case BucklingDirection.C1:
                    {
                        return nodalRestraining.Ltb;
                    }
                case BucklingDirection.BUCK_LTB_LOW:
                    return nodalRestraining.LtbBottomSide;
                case BucklingDirection.BUCK_LTB:
                    return nodalRestraining.LtbUpperSide;
                case BucklingDirection.DeflectionYY:
                    {
                        return nodalRestraining.DefYY;
                    }
                case BucklingDirection.DeflectionZZ:
                    {
                        return nodalRestraining.DefZZ;
                    }
                case BucklingDirection.MCR:
                    {
                        return nodalRestraining.Mcr;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Trims the span's diagrams to the LTB field holding exactPosition and rewrites ltbField
        /// and bucklingLTB to match. The field boundaries come from LTBFieldsFactory, for positive
        /// moment or for negative moment. A point inside an excluded range gets a tiny dummy field.
        /// Fewer than three boundaries keeps the whole span. Otherwise the diagrams are cut at the
        /// two boundaries around the point, by linear interpolation, and moved to start at 0.
        /// </summary>
        private static void LTBLengthCorrection(IStructuralModel structModel, BucklingKK bucklingLTB, IMember1D iMember1D, int actSection, double exactPosition, double bendMoment,
            ITaperedItemsManager<ICrossSection> tapperedMemberCrossSectionCache,
            ref List<double> momentDiagramLTB, ref List<double> nDiagramLTB, ref List<double> positionsLTB,
            ref List<double> momentDiagramZZ, ref List<double> nDiagramZZ, ref List<double> positionsZZ, ref BucklingLengthDescription ltbField)
        {
            // If no span section matches, index 0 is used.
            int inxSegment = 0;
            for (int i = 0; i < bucklingLTB.Sections.Count; i++)
            {
                if (actSection == bucklingLTB.Sections[i].Section.Inx && iMember1D.Id == bucklingLTB.Sections[i].Member.Id)
                {
                    inxSegment = i;
                    break;
                }
            }
            // Chain position of the exact point. For example, a section at chain 4.0 and member x
            // 1.5, with exactPosition 1.7, gives 4.2.
            double dx = bucklingLTB.Sections[inxSegment].PositionOnSysPart + (exactPosition - bucklingLTB.Sections[inxSegment].PositionOnMember);

            // A point at the span start, within -1e-4, is set to 1e-8 so that it lies inside the
            // first field.
            if (dx <= 0 && dx > -0.0001)
            {
                dx = 0.00000001;
            }

            IList<double> cssField;
            IList<double> cssField_M;
            IList<Tuple<double, double>> cssPositionField;
            IList<Tuple<double, double>> cssPositionField_M;
            // The first two lists are boundary positions along the span for positive and negative
            // moment. The tuple lists are ranges of the span marked by the factory.
            LTBFieldsFactory.CreateLTBFields(bucklingLTB, structModel.ContainerStorage, out cssField, out cssField_M, out cssPositionField, out cssPositionField_M);

            bool excludeExtension = false;
            // The sign rule matches AddLTBData: positive moment uses the plain lists, zero or
            // negative the _M lists.
            if (bendMoment > 0)
            {
                foreach (Tuple<double, double> item in cssPositionField)
                {
                    if (Extension.IsLesserOrEqual(item.Item1, dx, 0.0001) && Extension.IsGreaterOrEqual(item.Item2, dx, 0.0001))
                    {
                        excludeExtension = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (Tuple<double, double> item in cssPositionField_M)
                {
                    if (Extension.IsLesserOrEqual(item.Item1, dx, 0.0001) && Extension.IsGreaterOrEqual(item.Item2, dx, 0.0001))
                    {
                        excludeExtension = true;
                        break;
                    }
                }
            }
            
            // Inside a marked range, the field is reduced to a near-zero length with a flat
            // two-point diagram of 0.1. Only the LTB moment and position lists change; the axial
            // and ZZ lists stay as they came.
            if (excludeExtension)
            {
                bucklingLTB.Lkk = 0.000001;
                List<double> mltbDiagram = new List<double>(2);
                List<double> mltbPositions = new List<double>(2);
                mltbDiagram.Add(0.1);
                mltbDiagram.Add(0.1);
                mltbPositions.Add(0);
                mltbPositions.Add(0.1);

                momentDiagramLTB = mltbDiagram;
                positionsLTB = mltbPositions;

                // Both ends take the first element's start section, and the list is cleared.
                ltbField.BeginCss = iMember1D.Elements1D[0].CrossSectionBegin;
                ltbField.EndCss = iMember1D.Elements1D[0].CrossSectionBegin;
                ltbField.CssList.Clear();
                return;
            }

            double lenLTB = 0;
            double lenLTBZZ = 0;
            if (bendMoment > 0)
            {
                // Fewer than three boundaries gives at most one field, so the span keeps its
                // length and diagrams and only the field cross-sections are rebuilt. bucklingLTB
                // is not changed on this path.
                if (cssField.Count < 3)
                {
                    // member without extensions
                    double allVecPos = 0;
                    double allbeamLen = 0;
                    double allVecPosLenTo = 0;
                    foreach (CTurnedMember1D vecBeam in bucklingLTB.BeamsInkk)
                    {
                        if (vecBeam.Member1D.Id == bucklingLTB.StartBeamForkk.Id)
                        {
                            // zacatek C1 kk
                            allVecPos = allVecPosLenTo;
                        }
                        if (vecBeam.Member1D.Id == bucklingLTB.EndBeamForkk.Id)
                        {
                            allbeamLen = allVecPosLenTo;
                        }
                        allVecPosLenTo += vecBeam.Member1D.Geometry.GetLength();
                    }

                    // Same chain conversion of the span's start and end as in CreateBucklingPart.
                    BucklingLengthDescription ltbField2 = CreateLTBFieldDescription(bucklingLTB, allVecPos + bucklingLTB.StartPosForkk, allbeamLen + bucklingLTB.EndPosForkk, tapperedMemberCrossSectionCache);
                    ltbField.BeginCss = ltbField2.BeginCss;
                    ltbField.EndCss = ltbField2.EndCss;
                    ltbField.CssList = ltbField2.CssList;
                    return;
                }

                // Finds the first boundary past dx, with 1e-5 of tolerance. For example,
                // boundaries [0, 3, 8, 12] and dx 5 give index 2, the field from 3 to 8.
                int takeRange = -1;
                for (int i = 1, i_max = cssField.Count; i < i_max; i++)
                {
                    if (cssField[i] > dx - 0.00001)
                    {
                        // take cs
                        takeRange = i;
                        break;
                    }
                }
                // No boundary past dx: the last field is used.
                if (takeRange < 0 || takeRange > (cssField.Count - 1))
                {
                    // v posledni segmentu nebo se nenasel
                    takeRange = (cssField.Count - 1);
                }
                // lenLTB and lenLTBZZ are the start and end of the chosen field.
                lenLTB = cssField[takeRange - 1];
                lenLTBZZ = cssField[takeRange];
            }


            else
            {
                // The same steps for negative moment, on the _M boundary list.
                if (cssField_M.Count < 3)
                {
                    // member without extensions
                    double allVecPos = 0;
                    double allbeamLen = 0;
                    double allVecPosLenTo = 0;
                    foreach (CTurnedMember1D vecBeam in bucklingLTB.BeamsInkk)
                    {
                        if (vecBeam.Member1D.Id == bucklingLTB.StartBeamForkk.Id)
                        {
                            // zacatek C1 kk
                            allVecPos = allVecPosLenTo;
                        }
                        if (vecBeam.Member1D.Id == bucklingLTB.EndBeamForkk.Id)
                        {
                            allbeamLen = allVecPosLenTo;
                        }
                        allVecPosLenTo += vecBeam.Member1D.Geometry.GetLength();
                    }

                    BucklingLengthDescription ltbField2 = CreateLTBFieldDescription(bucklingLTB, allVecPos + bucklingLTB.StartPosForkk, allbeamLen + bucklingLTB.EndPosForkk, tapperedMemberCrossSectionCache);
                    ltbField.BeginCss = ltbField2.BeginCss;
                    ltbField.EndCss = ltbField2.EndCss;
                    ltbField.CssList = ltbField2.CssList;
                    return;
                }

                int takeRange = -1;
                for (int i = 1, i_max = cssField_M.Count; i < i_max; i++)
                {
                    if (cssField_M[i] > dx - 0.00001)
                    {
                        // take cs
                        takeRange = i;
                        break;
                    }
                }
                if (takeRange < 0 || takeRange > (cssField_M.Count - 1))
                {
                    // v posledni segmentu nebo se nenasel
                    takeRange = (cssField_M.Count - 1);
                }
                // Start and end of the chosen negative-moment field.
                lenLTB = cssField_M[takeRange - 1];
                lenLTBZZ = cssField_M[takeRange];
            }

            double begLTB = 0;
            int begLTBInx = 0;
            // If no point reaches the field end, the diagram's last point ends the trim.
            int endLTBInx = positionsLTB.Count - 1;
            double endLTB = 0;

            // First diagram point at or past the field start. begLTB becomes the gap from that
            // point back to lenLTB, zero or negative.
            for (int i = 0, i_max = positionsLTB.Count; i < i_max; i++)
            {
                if (positionsLTB[i] >= lenLTB)
                {
                    // vzdialenost predchazejiciho bodu
                    begLTBInx = i;
                    begLTB = lenLTB - positionsLTB[i];
                    break;
                }
            }

            // The search for the end starts at the start index, so the end is never before the
            // start.
            for (int i = begLTBInx, i_max = positionsLTB.Count; i < i_max; i++)
            {
                if (positionsLTB[i] >= lenLTBZZ)
                {
                    // vzdialenost predchazejiciho bodu
                    endLTBInx = i;
                    endLTB = lenLTBZZ - positionsLTB[i];
                    break;
                }
            }

            // Capacity for the copied interior points plus the interpolated end points.
            List<double> newLTBDiagram = new List<double>(endLTBInx - begLTBInx + 2);
            List<double> newNDiagram = new List<double>(endLTBInx - begLTBInx + 2);
            List<double> newPosDiagram = new List<double>(endLTBInx - begLTBInx + 2);

            List<double> newLTBZZDiagram = new List<double>(endLTBInx - begLTBInx + 2);
            List<double> newNZZDiagram = new List<double>(endLTBInx - begLTBInx + 2);
            List<double> newPosZZDiagram = new List<double>(endLTBInx - begLTBInx + 2);

            // hodnota ohybovacho momentu v mist rezu LTB ktery predchazi lenLTB
            if (Math.Abs(begLTB) > 0.001)
            {
                // pricitat extra body
                if (begLTB < 0)
                {
                    // Adds a point at the field start, interpolated between points begLTBInx - 1
                    // and begLTBInx. For example, positions 2 and 4 with lenLTB 3 give begLTB = -1
                    // and a value one unit past the point at 2. The ZZ lists are interpolated at
                    // the same index.
                    newPosDiagram.Add(positionsLTB[begLTBInx] + begLTB);
                    double originlen = (positionsLTB[begLTBInx] - positionsLTB[begLTBInx - 1]);
                    newLTBDiagram.Add(((momentDiagramLTB[begLTBInx] - momentDiagramLTB[begLTBInx - 1]) / originlen) * (originlen + begLTB) + momentDiagramLTB[begLTBInx - 1]);
                    newNDiagram.Add(((nDiagramLTB[begLTBInx] - nDiagramLTB[begLTBInx - 1]) / originlen) * (originlen + begLTB) + nDiagramLTB[begLTBInx - 1]);

                    newPosZZDiagram.Add(positionsZZ[begLTBInx] + begLTB);
                    double originlenZZ = (positionsZZ[begLTBInx] - positionsZZ[begLTBInx - 1]);
                    newLTBZZDiagram.Add(((momentDiagramZZ[begLTBInx] - momentDiagramZZ[begLTBInx - 1]) / originlenZZ) * (originlenZZ + begLTB) + momentDiagramZZ[begLTBInx - 1]);
                    newNZZDiagram.Add(((nDiagramZZ[begLTBInx] - nDiagramZZ[begLTBInx - 1]) / originlenZZ) * (originlenZZ + begLTB) + nDiagramZZ[begLTBInx - 1]);
                }
                else
                {
                    newPosDiagram.Add(positionsLTB[begLTBInx] + begLTB);
                    double originlen = (positionsLTB[begLTBInx + 1] - positionsLTB[begLTBInx]);
                    newLTBDiagram.Add((momentDiagramLTB[begLTBInx + 1] - momentDiagramLTB[begLTBInx]) / originlen * begLTB + momentDiagramLTB[begLTBInx]);
                    newNDiagram.Add((nDiagramLTB[begLTBInx + 1] - nDiagramLTB[begLTBInx]) / originlen * begLTB + nDiagramLTB[begLTBInx]);

                    newPosZZDiagram.Add(positionsZZ[begLTBInx] + begLTB);
                    double originlenZZ = (positionsZZ[begLTBInx + 1] - positionsZZ[begLTBInx]);
                    newLTBZZDiagram.Add((momentDiagramZZ[begLTBInx + 1] - momentDiagramZZ[begLTBInx]) / originlenZZ * begLTB + momentDiagramZZ[begLTBInx]);
                    newNZZDiagram.Add((nDiagramZZ[begLTBInx + 1] - nDiagramZZ[begLTBInx]) / originlenZZ * begLTB + nDiagramZZ[begLTBInx]);
                    begLTBInx++;
                }
            }

            // Copies the diagram points from the field start up to the end index, not including
            // the end index.
            for (int i = begLTBInx; i < endLTBInx; i++)
            {
                newLTBDiagram.Add(momentDiagramLTB[i]);
                newNDiagram.Add(nDiagramLTB[i]);
                newPosDiagram.Add(positionsLTB[i]);

                newLTBZZDiagram.Add(momentDiagramZZ[i]);
                newNZZDiagram.Add(nDiagramZZ[i]);
                newPosZZDiagram.Add(positionsZZ[i]);
            }

            // hodnota ohybovacho momentu v mist rezu LTB ktery dalsi lenLTB
            if (Math.Abs(endLTB) > 0.001)
            {
                // pricitat extra body
                if (endLTB < 0)
                {
                    // Interpolated point at the field end, found in the same way from points
                    // endLTBInx - 1 and endLTBInx.
                    newPosDiagram.Add(positionsLTB[endLTBInx] + endLTB);
                    double originlen = (positionsLTB[endLTBInx] - positionsLTB[endLTBInx - 1]);
                    newLTBDiagram.Add(((momentDiagramLTB[endLTBInx] - momentDiagramLTB[endLTBInx - 1]) / originlen) * (originlen + endLTB) + momentDiagramLTB[endLTBInx - 1]);
                    newNDiagram.Add(((nDiagramLTB[endLTBInx] - nDiagramLTB[endLTBInx - 1]) / originlen) * (originlen + endLTB) + nDiagramLTB[endLTBInx - 1]);

                    newPosZZDiagram.Add(positionsZZ[endLTBInx] + endLTB);
                    double originlenZZ = (positionsZZ[endLTBInx] - positionsZZ[endLTBInx - 1]);
                    newLTBZZDiagram.Add(((momentDiagramZZ[endLTBInx] - momentDiagramZZ[endLTBInx - 1]) / originlenZZ) * (originlenZZ + endLTB) + momentDiagramZZ[endLTBInx - 1]);
                    newNZZDiagram.Add(((nDiagramZZ[endLTBInx] - nDiagramZZ[endLTBInx - 1]) / originlenZZ) * (originlenZZ + endLTB) + nDiagramZZ[endLTBInx - 1]);
                }
                else
                {
                    newLTBDiagram.Add(momentDiagramLTB[endLTBInx]);
                    newPosDiagram.Add(positionsLTB[endLTBInx]);
                    newPosDiagram.Add(positionsLTB[endLTBInx] + endLTB);
                    double originlen = (positionsLTB[endLTBInx + 1] - positionsLTB[endLTBInx]);
                    newLTBDiagram.Add((momentDiagramLTB[endLTBInx + 1] - momentDiagramLTB[endLTBInx]) / originlen * endLTB + momentDiagramLTB[endLTBInx]);
                    newNDiagram.Add((nDiagramLTB[endLTBInx + 1] - nDiagramLTB[endLTBInx]) / originlen * endLTB + nDiagramLTB[endLTBInx]);
                    endLTBInx++;

                    newLTBZZDiagram.Add(momentDiagramZZ[endLTBInx]);
                    newPosZZDiagram.Add(positionsZZ[endLTBInx]);
                    newPosZZDiagram.Add(positionsZZ[endLTBInx] + endLTB);
                    double originlenZZ = (positionsZZ[endLTBInx + 1] - positionsZZ[endLTBInx]);
                    newLTBZZDiagram.Add((momentDiagramZZ[endLTBInx + 1] - momentDiagramZZ[endLTBInx]) / originlenZZ * endLTB + momentDiagramZZ[endLTBInx]);
                    newNZZDiagram.Add((nDiagramZZ[endLTBInx + 1] - nDiagramZZ[endLTBInx]) / originlenZZ * endLTB + nDiagramZZ[endLTBInx]);
                    endLTBInx++;
                }
            }
            else
            {
                // The end boundary falls on a diagram point within 0.001, or was not found, so
                // that point is copied as is.
                newLTBDiagram.Add(momentDiagramLTB[endLTBInx]);
                newNDiagram.Add(nDiagramLTB[endLTBInx]);
                newPosDiagram.Add(positionsLTB[endLTBInx]);

                newLTBZZDiagram.Add(momentDiagramZZ[endLTBInx]);
                newNZZDiagram.Add(nDiagramZZ[endLTBInx]);
                newPosZZDiagram.Add(positionsZZ[endLTBInx]);
            }
            // pocatek od nuly
            double beginning = newPosDiagram[0];
            double beginningZZ = newPosZZDiagram[0];
            // Moves both position lists so the field starts at 0; for example, [3, 4, 6, 8]
            // becomes [0, 1, 3, 5].
            for (int i = 0, i_max = newPosDiagram.Count; i < i_max; i++)
            {
                newPosDiagram[i] = newPosDiagram[i] - beginning;
                newPosZZDiagram[i] = newPosZZDiagram[i] - beginningZZ;
            }
            // vypis detailudat
            momentDiagramLTB = newLTBDiagram;
            // The trimmed lists replace the caller's lists through the ref parameters.
            nDiagramLTB = newNDiagram;
            positionsLTB = newPosDiagram;

            momentDiagramZZ = newLTBZZDiagram;
            nDiagramZZ = newNZZDiagram;
            positionsZZ = newPosZZDiagram;

            //upravit kk a pomer 

            bucklingLTB.Lkk = lenLTBZZ - lenLTB;
            // Lkk has just become the field length, for example 8 - 3 = 5. The buckling factors go
            // to 1, so that length is the effective length. These writes change the shared
            // bucklingLTB.
            bucklingLTB.kk = 1;
            bucklingLTB.kkw = 1;

            // Rebuilds the field cross-sections for the trimmed field, in the same chain
            // coordinates as the boundaries.
            BucklingLengthDescription ltbField3 = CreateLTBFieldDescription(bucklingLTB, lenLTB, lenLTBZZ, tapperedMemberCrossSectionCache);
            ltbField.BeginCss = ltbField3.BeginCss;
            ltbField.EndCss = ltbField3.EndCss;
            ltbField.CssList = ltbField3.CssList;
        }

        #region members forces transforming
        /// <summary>
        /// Rotates My and Mz by alpha and recomputes both shears from Qy and Qz. It writes into a
        /// new InternalForce constructed from forces and never to forces. For example, alpha = π/2
        /// gives My' = Mz, Mz' = -My, Qy' = -Qz and Qz' = -Qy.
        /// </summary>
        internal static IInternalForce TransformInternalForces(double alpha, IInternalForce forces)
        {
            IInternalForce internalForce = new InternalForce(forces as InternalForce);
            // Angles within 0.01 of zero leave the copy unrotated; N and Mx are never changed.
            if (!Extension.IsZero(alpha, 0.01))
            {
                double newMy = forces.My * Math.Cos(alpha) + forces.Mz * Math.Sin(alpha);
                double newMz = -1 * forces.My * Math.Sin(alpha) + forces.Mz * Math.Cos(alpha);
                double newQy = -1 * forces.Qy * Math.Sin(alpha) + forces.Qz * Math.Cos(alpha);
                double newQz = -1 * forces.Qy * Math.Cos(alpha) - forces.Qz * Math.Sin(alpha);
                internalForce.My = newMy;
                internalForce.Mz = newMz;
                // The shear results are stored crosswise: Qy takes the newQz expression and Qz the
                // newQy one.
                internalForce.Qy = newQz;
                internalForce.Qz = newQy;
            }
            return internalForce;
        }
        #endregion		
    }
}
