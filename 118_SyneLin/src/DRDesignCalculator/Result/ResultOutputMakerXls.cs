/*
 * Builds spreadsheet workbooks from the nonlinear analysis results given to the constructor,
 * together with the model parts, reinforcements, tendons, supports and setup passed to each call.
 * The two CreateOutput overloads and CreateOutputSLS check the first stored result, create a set
 * with a fixed number of sheets, fill each sheet by index through helper writers and save it to
 * the path. CreateActualOutput instead makes one sheet per valid result or SLS case and picks the
 * writer from the requested value kind. Every public method first empties the two bond
 * dictionaries, so lookups built for one workbook do not carry into the next.
 */
using GALVENO;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Starts at 0 and is replaced by the first CreateOutput overload and by CreateOutputSLS;
        /// the second CreateOutput overload and CreateActualOutput leave whatever value the last
        /// call stored.
        /// </summary>
        private int Increment;
        private readonly string Version;
        /// <summary>
        /// Kept in the order given; index 0 is the only entry the fixed-layout outputs validate and
        /// write.
        /// </summary>
        private readonly IList<IDRDResultNonLinear> nonLinearResults = new List<IDRDResultNonLinear>();
        /// <summary>
        /// Keys are matched through DataBondElementComparer, so two bond elements it treats as
        /// equal share one name entry.
        /// </summary>
        private readonly IDictionary<DataBondElement1D, string> bondNames = new Dictionary<DataBondElement1D, string>(new DataBondElementComparer());
        private readonly IDictionary<int, DataBondElement1D> bondsById = new Dictionary<int, DataBondElement1D>();

        public ResultOutputMakerXls(IList<IDRDResultNonLinear> results, string version)
        {
            // Every later output reads from this collection, so the result set is fixed for the
            // lifetime of the instance.
            nonLinearResults.AddRange(results);
            Increment = 0;
            Version = version;
        }

        /// <summary>
        /// Writes a 14-sheet workbook; sheets 6 to 11 come from helper overloads that take no
        /// result argument, unlike the overload below, which hands them nonLinearResults[0]
        /// directly.
        /// </summary>
        public bool CreateOutput(string path, 
            IEnumerable<MemberPart2D> parts, 
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<ITendon2D> tendons,
            IEnumerable<Support2D> supports,
            IEnumerable<LoadImpulse2D> impulses,
            IEnumerable<PhysicalParameter> physicalParameters,
            IEnumerable<CutLine2D> cutLines, int increment, bool useCSA, double csaRadius, double csaMinRatioRadius, 
            DRAnalysisSetup analysisSetup, GALVENO.Services.Setup.ICalculationSetup concreteSetup)
        {
            // Cleared before validation, so even a false return leaves both dictionaries empty.
            bondNames.Clear();
            bondsById.Clear();
            // Stored before the validity check, so the new increment is kept even when the method
            // returns false.
            Increment = increment;
            // Only the first entry is checked; when it fails, no file is written and false is
            // returned.
            if (nonLinearResults.Count == 0 || !nonLinearResults[0].IsValid)
                return false;

            // Indexes 0 to 13 are each filled exactly once below, matching the count passed here.
            var ws = new OutputSheetSet(14);

            // Must run first: it writes sheet 0 and returns the data that sheet 6 is built from.
            var resultsForInterpolation = CollectConstrainedNodeIds(ws.Sheets[0], parts, reinforcements, supports);
            WriteMemberPartsSheet(ws.Sheets[1], parts);
            WriteReinforcementSheet(ws.Sheets[2], reinforcements);
            WriteTendonSheet(ws.Sheets[3], tendons);
            WriteSupportTable(ws.Sheets[4], supports);
            FillResultSheet(ws.Sheets[5], parts, reinforcements, tendons, physicalParameters);
            WriteSheet(ws.Sheets[6], resultsForInterpolation);
            FillResultSheet(ws.Sheets[7], parts, useCSA, csaRadius, csaMinRatioRadius);
            WriteReinforcementRows(ws.Sheets[8], reinforcements);
            FillTendonSheet(ws.Sheets[9], tendons);
            FillSupportResults(ws.Sheets[10], supports, impulses);
            WriteNonLinearResults(ws.Sheets[11], cutLines);
            WriteSetupSheet(ws.Sheets[12], analysisSetup, concreteSetup);
            WriteHeaderFields(ws.Sheets[13]);

            // True is returned only after saving; exceptions from saving are not caught here.
            ws.SaveWorkbook(path);

            return true;
        }

        /// <summary>
        /// Same 14-sheet layout without an increment argument; the result-dependent sheets receive
        /// nonLinearResults[0] and a null sheet name explicitly.
        /// </summary>
        public bool CreateOutput(string path,
            IEnumerable<MemberPart2D> parts,
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<ITendon2D> tendons,
            IEnumerable<Support2D> supports,
            IEnumerable<LoadImpulse2D> impulses,
            IEnumerable<PhysicalParameter> physicalParameters,
            IEnumerable<CutLine2D> cutLines, bool useCSA, double csaRadius, double csaMinRatioRadius,
            DRAnalysisSetup analysisSetup, GALVENO.Services.Setup.ICalculationSetup concreteSetup)
        {
            bondNames.Clear();
            bondsById.Clear();
            if (nonLinearResults.Count == 0 || !nonLinearResults[0].IsValid)
                return false;

            var ws = new OutputSheetSet(14);

            var resultsForInterpolation = CollectConstrainedNodeIds(ws.Sheets[0], parts, reinforcements, supports);
            WriteMemberPartsSheet(ws.Sheets[1], parts);
            WriteReinforcementSheet(ws.Sheets[2], reinforcements);
            WriteTendonSheet(ws.Sheets[3], tendons);
            WriteSupportTable(ws.Sheets[4], supports);
            FillResultSheet(ws.Sheets[5], parts, reinforcements, tendons, physicalParameters);
            // The null first argument is the sheet label; CreateActualOutput passes a real label
            // to these same helpers.
            WriteSheet(null, nonLinearResults[0], ws.Sheets[6], resultsForInterpolation);
            FillNonLinearSheet(null, nonLinearResults[0], ws.Sheets[7], parts, useCSA, csaRadius, csaMinRatioRadius);
            WriteSheet(null, nonLinearResults[0], ws.Sheets[8], reinforcements);
            FillWorksheet(null, nonLinearResults[0], ws.Sheets[9], tendons);
            WriteNonLinearSheet(nonLinearResults[0], ws.Sheets[10], supports, impulses);
            WriteNonLinearResults(nonLinearResults[0], ws.Sheets[11], cutLines);
            WriteSetupSheet(ws.Sheets[12], analysisSetup, concreteSetup);
            WriteHeaderFields(ws.Sheets[13]);

            ws.SaveWorkbook(path);

            return true;
        }

        /// <summary>
        /// Produces one sheet per valid result, filled with a single kind of value chosen by
        /// xlsValue, instead of the fixed multi-sheet layout.
        /// </summary>
        public bool CreateActualOutput(XlsValueType xlsValue, String path,
            IEnumerable<MemberPart2D> parts,
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<ITendon2D> tendons,
            IEnumerable<Support2D> supports,
            IEnumerable<LoadImpulse2D> impulses,
            IEnumerable<PhysicalParameter> physicalParameters,
            IEnumerable<CutLine2D> cutLines, bool useCSA, double csaRadius, double csaMinRatioRadius,
            DRAnalysisSetup analysisSetup, GALVENO.Services.Setup.ICalculationSetup concreteSetup, CrackCheckValue1D crackCheckValuest, CrackCheckValue1D crackCheckValuelt,
            StressLimitationCheckValue2D stressConcreteCheckValue, StressLimitationCheckValue1D stressReinforcementCheckValue)
        {
            bondNames.Clear();
            bondsById.Clear();
            // Each pair holds a result to write and the label used as its sheet name.
            var tuples = new List<Tuple<IDRDResultNonLinear, string>>();
            // An SLS result is expanded into its valid cases without checking the SLS result's own
            // IsValid; any other result is added only when valid. For example, an SLS result with
            // three cases, one of them invalid, plus one valid plain result gives three pairs.
            for (var i = 0; i < nonLinearResults.Count; i++)
            {
                IDRDResultNonLinear p2 = nonLinearResults[i];
                if (p2 is DRDResultSLS resultSLS)
                {
                    foreach (var resultCase in resultSLS.Cases)
                    {
                        if (resultCase.IsValid)
                        {
                            // A case whose TimeType equals the enum default is labelled with
                            // message 2134, any other with message 2151; both formats receive the
                            // case header name.
                            var name = resultCase.TimeType == default(AnalysisModel.Enums.ETimeDependentResults)
                                ? string.Format(Extension.Msg(2134), resultCase.Header.Name)
                                : string.Format(Extension.Msg(2151), resultCase.Header.Name);
                            tuples.Add(Tuple.Create<IDRDResultNonLinear, string>(resultCase, name));
                        }
                    }
                }
                else if (p2.IsValid)
                {
                    tuples.Add(Tuple.Create<IDRDResultNonLinear, string>(p2, p2.Header.Name));
                }
            }

            // One sheet per pair; with zero pairs an empty set is still saved and true is
            // returned.
            var ws = new OutputSheetSet(tuples.Count);
            for (int i = 0; i < tuples.Count; i++)
            {
                var member = tuples[i].Item1;
                // The sheet takes the label built above, so an SLS case sheet carries the
                // formatted message text and a plain result carries its header name.
                ws.Sheets[i].Name = tuples[i].Item2;
                switch (xlsValue)
                {
                    case XlsValueType.CrtCheckStress:
                    case XlsValueType.CrtCheckStrain:
                    case XlsValueType.CrtStressEq:
                    case XlsValueType.CrtStrainEq:
                    case XlsValueType.CrtDirections:
                    case XlsValueType.CrtCoeffKc:
                    case XlsValueType.CrtStrain1:
                    case XlsValueType.CrtStrain2:
                    case XlsValueType.CrtStress1:
                    case XlsValueType.CrtStress2:
                    case XlsValueType.CrtStrainX:
                    case XlsValueType.CrtStrainY:
                    case XlsValueType.CrtStrainXY:
                    case XlsValueType.CrtStressX:
                    case XlsValueType.CrtStressY:
                    case XlsValueType.CrtStressXY:
                        FillNonLinearSheet(tuples[i].Item2, member, ws.Sheets[i], parts, useCSA, csaRadius, csaMinRatioRadius);
                        break;
                    case XlsValueType.RfStress:
                    case XlsValueType.RfStrain:
                    case XlsValueType.RfCheckStress:
                    case XlsValueType.RfCheckYieldStress:
                    case XlsValueType.RfCheckStrain:
                    case XlsValueType.RfBondStrain:
                    case XlsValueType.RfBondStress:
                    case XlsValueType.RfBondForce:
                    case XlsValueType.RfBondCheckStress:
                    case XlsValueType.RfBondCheckStrain:
                    case XlsValueType.RfBondCheckForce:
                        WriteSheet(tuples[i].Item2, member, ws.Sheets[i], reinforcements);
                        break;
                    case XlsValueType.TdStress:
                    case XlsValueType.TdStrain:
                    case XlsValueType.TdCheckStress:
                    case XlsValueType.TdCheckYieldStress:
                    case XlsValueType.TdCheckStrain:
                        FillWorksheet(tuples[i].Item2, member, ws.Sheets[i], tendons);
                        break;
                    case XlsValueType.DeflUx:
                    case XlsValueType.DeflUy:
                    case XlsValueType.DeflFiz:
                        // Called with a null sheet, so no setup sheet is written; the collection
                        // is rebuilt for every deflection sheet in the loop.
                        var resultsForInterpolation = CollectConstrainedNodeIds(null, parts, reinforcements, supports);
                        WriteSheet(tuples[i].Item2, member, ws.Sheets[i], resultsForInterpolation);
                        break;
                    // These kinds leave the sheet named but empty.
                    case XlsValueType.DeflUst:
                    case XlsValueType.DeflUlt:
                    case XlsValueType.DeflDeltaU:
                    case XlsValueType.DeflUtot:
                        break;
                    case XlsValueType.CrackWidth:
                    case XlsValueType.CrackCheck:
                    case XlsValueType.CrackSr:
                        // Only members of type DRDResultModelSLS are written; a default TimeType
                        // selects crackCheckValuelt, any other value crackCheckValuest.
                        if (member is DRDResultModelSLS memberModel)
                        {
                            WriteResultSheet(tuples[i].Item2, member, ws.Sheets[i], reinforcements, memberModel.TimeType == default(AnalysisModel.Enums.ETimeDependentResults) ? crackCheckValuelt : crackCheckValuest);
                        }
                        break;
                    case XlsValueType.CrtSLCheck:
                    case XlsValueType.CrtSLStress:
                        // Every concrete stress-limitation sheet uses the same check value,
                        // whatever the case's time type.
                        WriteResultSheet(tuples[i].Item2, member, ws.Sheets[i], parts, stressConcreteCheckValue);
                        break;
                    case XlsValueType.RfSLCheck:
                    case XlsValueType.RfSLStress:
                        WriteReinforcementResults(tuples[i].Item2, member, ws.Sheets[i], reinforcements, stressReinforcementCheckValue);
                        break;
                    // Any other kind also leaves the sheet named but empty.
                    default:
                        break;
                }
            }

            ws.SaveWorkbook(path);
            return true;
        }

        /// <summary>
        /// Writes an 11-sheet serviceability workbook with no tendon sheet and one crack check
        /// value for all cases.
        /// </summary>
        public bool CreateOutputSLS(string path,
            IEnumerable<MemberPart2D> parts,
            IEnumerable<IReinforcement2D> reinforcements,
            IEnumerable<Support2D> supports,
            IEnumerable<LoadImpulse2D> impulses,
            IEnumerable<CutLine2D> cutLines, CrackCheckValue1D crackCheckValue,
            StressLimitationCheckValue2D stressConcreteCheckValue, StressLimitationCheckValue1D stressReinforcementCheckValue,
            DRAnalysisSetup analysisSetup, GALVENO.Services.Setup.ICalculationSetup concreteSetup, int increment)
        {
            bondNames.Clear();
            bondsById.Clear();
            // Like the other overloads, an empty result list returns false. A null first entry
            // also returns false.
            if (nonLinearResults.Count == 0 || nonLinearResults[0] == null || !nonLinearResults[0].IsValid)
                return false;

            // Assigned after validation here, so a false return keeps the previous increment.
            Increment = increment;

            var ws = new OutputSheetSet(11);

            // Runs first for the same reason as in CreateOutput: it writes sheet 0 and collects
            // the node data, although in this layout nothing below uses the returned value.
            var resultsForInterpolation = CollectConstrainedNodeIds(ws.Sheets[0], parts, reinforcements, supports);
            WriteMemberPartsSheet(ws.Sheets[1], parts);
            WriteReinforcementSheet(ws.Sheets[2], reinforcements);
            WriteSupportTable(ws.Sheets[3], supports);
            // Sheets 5 to 7 hold the stress and crack checks, each driven by the matching check
            // value argument.
            FillCalculationSheet(ws.Sheets[4], parts, reinforcements);
            WriteStressTable(ws.Sheets[5], parts, stressConcreteCheckValue);
            WriteReinforcementResults(ws.Sheets[6], reinforcements, stressReinforcementCheckValue);
            FillCrackCheckSheet(ws.Sheets[7], reinforcements, crackCheckValue);
            WriteNonLinearResults(ws.Sheets[8], cutLines);
            WriteSetupSheet(ws.Sheets[9], analysisSetup, concreteSetup);
            WriteHeaderFields(ws.Sheets[10]);

            // The workbook is saved only after all eleven sheets are filled; true follows the
            // save.
            ws.SaveWorkbook(path);

            return true;
        }
    }
}
