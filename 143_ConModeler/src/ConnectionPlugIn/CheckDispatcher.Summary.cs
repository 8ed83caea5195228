/*
 * Builds the ordered list of summary rows for a connection's check results. SetCheckResultSummary
 * clears checkData.Summary and then walks the result groups in a fixed order: analysis, plates,
 * plate deformation, bolts, anchors, preloaded bolts, welds, concrete blocks, base plate shear,
 * buckling and GMNA. It adds one SummaryCheckResData for each group that qualifies. For each group
 * a GetSummaryData overload tells whether results exist and whether all passed, and a
 * GetUnityCheck overload or a critical-item helper picks the governing value. The design code and
 * the analysis check type decide which groups appear and when a row is marked as not calculated,
 * and AdaptCheckMessage lets a detailing failure override a bolt or weld row. One local counter
 * numbers all rows, so the section order fixes each row's Id and key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using GALVENO;
using ConModeler.Models;
using SyneLin.OpenModel.Connection;
using ConModeler.WPFResultsPresenter;
using PrideZa.ConnectionBasicTypes;
using System.Collections;
using SyneLin.OpenModel.Geometry3D;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Connections;
using ConModeler.Properties;
using SyneLin.WsLibCssService;
using PrideZa.Units;
using AnalysisModelCreatorConnection;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.WsBase;
using SyneLin.ConnectionCalculator;
using System.Windows.Media.Animation;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcher
    {
        /// <summary>
		/// Sets the Check result summary.
		/// </summary>
		/// <param name="checkData">Check result data.</param>
		/// <param name="connectionSetup">Connection setup data.</param>
        /// <param name="connectionHeaderData">Connection header data.</param>
        public static void SetCheckResultSummary(CheckResultsData checkData, IConnectionSetup connectionSetup, ConnectionHeaderData connectionHeaderData, IConnectionModel connectionModel)
        {
            // Shared row counter for every section below; each section reads it for the row Id and
            // increments it before storing the row.
            int summaryId = 0;

            // The summary is rebuilt from scratch on every call, so no row from an earlier run
            // survives and numbering can restart at zero.
            checkData.Summary.Clear();

            //Analysis Check Summary
            bool analysisCheckStatus;
            bool analysisSinguliority;
            // A singularity in any analysis item also forces analysisCheckStatus to false, so the
            // row fails even when every item's own status passed.
            bool isAnalysisCheckCalculated =
                GetSummaryData(checkData.Analysis.Values, out analysisCheckStatus, out analysisSinguliority);
            if (isAnalysisCheckCalculated)
            {
                // No analysis row is produced for total-capacity or fatigue checks; every other
                // check type gets one when analysis results exist.
                if (connectionHeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eTotalCapacity && connectionHeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = Resources.Analysis;
                    summaryCheck.CheckStatus = analysisCheckStatus;
                    summaryCheck.CheckValue = GetUnityCheck(checkData.Analysis);
                    // A singularity changes only the message context; the check value is still the
                    // governing analysis unity check.
                    if (analysisSinguliority)
                    {
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Singularity;
                    }
                    else
                    {
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.CheckValue;
                    }

                    // Id takes the counter before the increment and the key takes it after. For
                    // example, the first row gets Id 0 and key 1, and every section below repeats
                    // this pattern.
                    summaryCheck.Id = summaryId++;
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
            }

            //Plates Check Summary
            bool plateCheckStatus;
            // This is the IBaseCheckResData overload, so an empty plate collection returns false
            // and no plate row is added.
            bool isPlateCheckCalculated =
                GetSummaryData(checkData.Plates.Values, out plateCheckStatus);
            if (isPlateCheckCalculated)
            {
                // Plates returned as dissipative parts are skipped when the governing strain is
                // searched below. The flag passed is true only for maximum-capacity checks.
                var disParts = AnalysisModelCreatorOperations.DisspativeParts(connectionModel, connectionHeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity);
                // The collection is non-empty here, so the first plate's load case is the fallback
                // kept when no plate makes SetUnityCheckMax report true.
                int loadCaseId = checkData.Plates.Values.FirstOrDefault().LoadCaseId;
                string loadCase = checkData.Plates.Values.FirstOrDefault().LoadCase;
                SummaryCheckResData summaryCheck = new SummaryCheckResData();
                summaryCheck.Name = Resources.Plates;
                summaryCheck.CheckStatus = plateCheckStatus;
                // The load case is passed by reference so the overload can replace it with the
                // load case of the plate that governs the strain.
                summaryCheck.CheckValue = GetUnityCheck(checkData.Plates, connectionSetup, disParts, ref loadCaseId, ref loadCase);
                // Plates are compared with the plastic strain limit from the setup instead of the
                // 1.0 used by unity-check rows, so CheckValue here is a strain.
                summaryCheck.Limit = connectionSetup.LimitPlasticStrain;
                summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Strain;
                summaryCheck.LoadCaseId = loadCaseId;
                summaryCheck.LoadCase = loadCase;
                summaryCheck.CheckContext = SummaryCheckResData.Context.Plate;
                summaryCheck.Id = summaryId++;
                checkData.Summary.Add(summaryId, summaryCheck);
            }

            //Plates Deformation Check Summary
            bool plateDefCheckStatus;
            // The deformation row depends only on deformation results existing, not on the plate
            // row above.
            bool isPlateDefCheckCalculated =
                GetSummaryData(checkData.PlatesDeformation.Values, out plateDefCheckStatus);
            if (isPlateDefCheckCalculated)
            {
                int loadCaseId = checkData.Plates.Values.FirstOrDefault().LoadCaseId;
                string loadCase = checkData.Plates.Values.FirstOrDefault().LoadCase;
                SummaryCheckResData summaryCheck = new SummaryCheckResData();
                summaryCheck.Name = Resources.LocDeformation;
                summaryCheck.CheckStatus = plateDefCheckStatus;
                // Selects the deformation item with the largest ratio; its load case id replaces
                // the one read just above.
                var criticalDeform = CriticalDeformation(checkData.PlatesDeformation, connectionSetup);
                summaryCheck.CheckValue = criticalDeform.MaxDeformationRatio;
                summaryCheck.Limit = connectionSetup.LimitDeformation;
                summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                summaryCheck.LoadCaseId = criticalDeform.LoadCaseId;
                // The row's LoadCase text is filled from the critical item's MaterialName.
                summaryCheck.LoadCase = criticalDeform.MaterialName;
                summaryCheck.CheckContext = SummaryCheckResData.Context.PlateDeformation;
                summaryCheck.Id = summaryId++;
                checkData.Summary.Add(summaryId, summaryCheck);
            }

            //Bolts Summary
            bool isBoltsCalculated =
                GetSummaryData(checkData.Bolts.Values, connectionSetup, connectionHeaderData.AnalysisCheck, out bool boltCheckStatus);
            // The bolt overload returns false for fatigue checks. It also fails the status when
            // detailing checks are on and any bolt fails detailing.
            if (isBoltsCalculated)
            {
                SummaryCheckResData summaryCheck = new SummaryCheckResData();
                summaryCheck.Name = Resources.Bolts;
                summaryCheck.CheckStatus = boltCheckStatus;
                summaryCheck.CheckValue = GetUnityCheck(checkData.Bolts);
                // Bolts use a unity limit of 1.0.
                summaryCheck.Limit = 1.0;
                summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                // This runs after the status is set so that a detailing failure can override both
                // the status and the message; with detailing checks off it changes nothing.
                AdaptCheckMessage(summaryCheck, checkData.Bolts.Values, summaryCheck.Limit, connectionSetup);
                summaryCheck.CheckContext = SummaryCheckResData.Context.Bolt;
                summaryCheck.Id = summaryId++;
                checkData.Summary.Add(summaryId, summaryCheck);
            }

            //Anchors Summary
            bool anchorsCheckStatus = false;
            // Both flags are assigned by the GetSummaryData calls below whatever the collections
            // hold.
            bool precompAnchorsCheckStatus = false;

            // For an empty collection this overload returns false but sets the status to true, so
            // a missing normal or compression group does not spoil the combined status computed
            // below.
            bool isBoltsAnchorCalculated = GetSummaryData(checkData.BoltsAnchor.Values, out anchorsCheckStatus);
            bool isBoltsAnchorCompressionCalculated = GetSummaryData(checkData.BoltsAnchorCompression.Values, out precompAnchorsCheckStatus);
            // One anchor row covers both normal and compression anchor results and appears if
            // either group has results.
            bool areAnchorsCalculated = isBoltsAnchorCalculated || isBoltsAnchorCompressionCalculated;
            // Only under ECEN does an anchor result that cannot be checked, in either group, turn
            // the anchor row into a not-calculated row.
            bool anchorsNotCalculated = connectionHeaderData.DesignCode == CodeType.ECEN && (checkData.BoltsAnchor.Values.Any(v => !v.CanAnchorsBeChecked) || checkData.BoltsAnchorCompression.Values.Any(v => !v.CanAnchorsBeChecked));
            // Fatigue checks never produce an anchor row.
            if (connectionHeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
            {
                if (areAnchorsCalculated)
                {
                    // anchor design check
                    if (((connectionHeaderData.DesignCode == CodeType.ECDNV || connectionHeaderData.DesignCode == CodeType.ECNOR || connectionHeaderData.DesignCode == CodeType.ECSWE)) | anchorsNotCalculated)
                    {
                        SummaryCheckResData summaryCheck = new SummaryCheckResData();
                        summaryCheck.Name = Resources.AnchorsCaption;
                        summaryCheck.CheckStatus = true;
                        summaryCheck.CheckValue = 0.0;
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                        summaryCheck.Id = summaryId++;
                        summaryCheck.CheckContext = SummaryCheckResData.Context.AnchorageNotCalculated;
                        checkData.Summary.Add(summaryId, summaryCheck);
                    }
                    else
                    {
                        SummaryCheckResData summaryCheck = new SummaryCheckResData();
                        summaryCheck.Name = Resources.AnchorsCaption;

                        // Compression anchors go through GetUnityCheckMax and normal anchors
                        // through GetUnityCheck, and the larger value becomes the row value; for
                        // example 0.8 and 1.05 give 1.05 and a failing status.
                        double unityCheckPrec = GetUnityCheckMax(checkData.BoltsAnchorCompression);
                        double unityCheckNormal = GetUnityCheck(checkData.BoltsAnchor);
                        summaryCheck.CheckValue = Math.Max(unityCheckPrec, unityCheckNormal);
                        // The row passes only when the combined value is at most 1.0 and the
                        // statuses of both anchor groups passed.
                        summaryCheck.CheckStatus = summaryCheck.CheckValue <= 1.0 && anchorsCheckStatus && precompAnchorsCheckStatus;
                        summaryCheck.Limit = 1.0;
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                        AdaptCheckMessage(summaryCheck, checkData.BoltsAnchor.Values, summaryCheck.Limit, connectionSetup);
                        summaryCheck.CheckContext = SummaryCheckResData.Context.Bolt;
                        summaryCheck.Id = summaryId++;

                        // If the first item of either anchor group is flagged Asd, the row is
                        // forced to a failing not-calculated ASD context that overrides the values
                        // set above. Only the first item of each group is inspected.
                        if ((checkData.BoltsAnchor.Count != 0 && checkData.BoltsAnchor.Values.FirstOrDefault().Asd) || (checkData.BoltsAnchorCompression.Count != 0 && checkData.BoltsAnchorCompression.Values.FirstOrDefault().Asd))
                        {
                            summaryCheck.CheckStatus = false;
                            summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                            summaryCheck.CheckContext = SummaryCheckResData.Context.AnchorsASD;
                        }
                        
                        checkData.Summary.Add(summaryId, summaryCheck);
                    }
                }
            }

            // Pre Bolts Summary
            bool isPreBoltsCalculated =
                GetSummaryData(checkData.PreBolts.Values, connectionSetup, connectionHeaderData.AnalysisCheck, out bool preBoltCheckStatus);
            {
                // Preloaded bolts follow the bolt rules: there is no row for fatigue checks, and a
                // detailing failure can override the status.
                if (isPreBoltsCalculated)
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = Resources.PreloadedBolts;
                    summaryCheck.CheckStatus = preBoltCheckStatus;
                    summaryCheck.CheckValue = GetUnityCheck(checkData.PreBolts);
                    summaryCheck.Limit = 1.0;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                    AdaptCheckMessage(summaryCheck, checkData.PreBolts.Values, summaryCheck.Limit, connectionSetup);
                    summaryCheck.CheckContext = SummaryCheckResData.Context.Bolt;
                    summaryCheck.Id = summaryId++;
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
            }

            // Welds Summary
            if (WeldCalculated(checkData.Welds))
            {
                // This is reached only when at least one weld is not a weld group, so results made
                // up only of weld groups produce no weld row.
                bool isWeldCalculated =
                    GetSummaryData(checkData.Welds.Values, connectionSetup, out bool weldCheckStatus);
                {
                    if (isWeldCalculated)
                    {
                        SummaryCheckResData summaryCheck = new SummaryCheckResData();
                        summaryCheck.Name = Resources.Welds;
                        summaryCheck.CheckStatus = weldCheckStatus;
                        summaryCheck.CheckValue = GetUnityCheck(checkData.Welds);
                        summaryCheck.Limit = 1.0;
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                        // The weld overload of AdaptCheckMessage marks the row as a detailing
                        // failure at the first weld that fails detailing, when detailing checks
                        // are on.
                        AdaptCheckMessage(summaryCheck, checkData.Welds.Values, summaryCheck.Limit, connectionSetup);
                        summaryCheck.Id = summaryId++;
                        checkData.Summary.Add(summaryId, summaryCheck);
                    }
                }
            }

            // Null or empty concrete block results produce no concrete row.
            if (checkData.ConcreteBlocks != null && checkData.ConcreteBlocks.Any())
            {
                // Outside ECEN and C2N, a block whose Aeff2 is exactly 0.0 makes the row failing
                // and not calculated instead of showing a unity check.
                if (checkData.ConcreteBlocks.Values.Any(v => v.Aeff2 == 0.0) && connectionHeaderData.DesignCode != CodeType.ECEN && connectionHeaderData.DesignCode != CodeType.C2N)
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = Resources.ConcreteBlock;
                    summaryCheck.CheckStatus = false;
                    summaryCheck.CheckValue = 0.0;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                    summaryCheck.Id = summaryId++;
                    checkData.Summary.Add(summaryId, summaryCheck);
                    summaryCheck.CheckContext = SummaryCheckResData.Context.CrtBlock;

                }
                else
                {
                    bool isConcreteBlockCalculated =
                        GetSummaryData(checkData.ConcreteBlocks.Values, out bool concreteBlockCheckStatus);
                    {
                        if (isConcreteBlockCalculated)
                        {
                            SummaryCheckResData summaryCheck = new SummaryCheckResData();
                            summaryCheck.Name = Resources.ConcreteBlock;
                            summaryCheck.CheckStatus = concreteBlockCheckStatus;
                            // The value is the largest AverageStress over Fjd across the blocks,
                            // unless a block with zero Fjd cuts the search short; see the concrete
                            // block GetUnityCheck overload.
                            summaryCheck.CheckValue = GetUnityCheck(checkData.ConcreteBlocks);
                            summaryCheck.Limit = 1.0;
                            summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                            summaryCheck.Id = summaryId++;
                            checkData.Summary.Add(summaryId, summaryCheck);
                            // When every block's average stress is zero within 1e-9, the row is
                            // switched to failing and not calculated even though a value was
                            // computed.
                            if (checkData.ConcreteBlocks.All(c => c.Value.AverageStress.IsZero(1e-9)))
                            {
                                summaryCheck.CheckStatus = false;
                                summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                                summaryCheck.CheckContext = SummaryCheckResData.Context.CrtBlock;
                            }
                        }
                    }
                }
            }

            // Base Plate Shear Summary
            bool isBasePlateShearCalculated
                = checkData.BasePlateShear != null && checkData.BasePlateShear.Any();
            // True when any normal anchor transfers shear through shear bolts, with or without
            // foundation friction; the next line tests the compression anchors the same way.
            bool isBoltShearAnchors = checkData.BoltsAnchor.Any(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBolts || a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction);
            bool isBoltShearAnchorsCompression = checkData.BoltsAnchorCompression.Any(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBolts || a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction);
            // Applies only to Afnor. It is true when every normal anchor uses shear bolts with
            // foundation friction, which also holds when there are no normal anchors, or when any
            // compression anchor does.
            bool onlyFullFoundationFriction = (checkData.BoltsAnchor.All(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction) || checkData.BoltsAnchorCompression.Any(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction)) && connectionHeaderData.DesignCode == CodeType.Afnor;
            bool inconsistentShearCheck = false;
            if (checkData.BasePlateShear != null)
            {
                // Under AISC, any anchor relying on foundation friction or any shear result with
                // ShearIronApplied suppresses the shear row entirely.
                inconsistentShearCheck = ((checkData.BoltsAnchor.Any(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction) || checkData.BoltsAnchorCompression.Any(a => a.Value.ShearForceTransfer == ShearForceTransferMethods.ShearBoltsWithFoundationFriction) || checkData.BasePlateShear.Any(a => a.Value.ShearIronApplied)) && connectionHeaderData.DesignCode == CodeType.AISC);
            }

            // A shear row needs shear results plus one of two cases: shear-bolt anchors outside
            // the Afnor friction case, or no anchors at all. For example, shear results whose
            // anchors all use another transfer method give no row.
            if ((isBasePlateShearCalculated && (isBoltShearAnchors || isBoltShearAnchorsCompression) && !onlyFullFoundationFriction) || (isBasePlateShearCalculated && !checkData.BoltsAnchor.Any() && !checkData.BoltsAnchorCompression.Any()))
            {
                // The AISC condition is tested first, and the shear status is read only when both
                // tests pass.
                if (!inconsistentShearCheck && GetSummaryData(checkData.BasePlateShear.Values, out bool basePlateShearCheckStatus))
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = Resources.Shear;
                    summaryCheck.CheckStatus = basePlateShearCheckStatus;
                    summaryCheck.CheckValue = GetUnityCheck(checkData.BasePlateShear);
                    summaryCheck.Limit = 1.0;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Checked;
                    summaryCheck.Id = summaryId++;
                    // With ASD and shear iron on the first result, the row becomes failing and not
                    // calculated. Because AISC with shear iron is already suppressed above, this
                    // case arises only under other codes.
                    if (checkData.BasePlateShear.Count != 0 && checkData.BasePlateShear.Values.FirstOrDefault().Asd && checkData.BasePlateShear.Values.FirstOrDefault().ShearIronApplied)
                    {
                        summaryCheck.CheckStatus = false;
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                        summaryCheck.CheckContext = SummaryCheckResData.Context.BasePlateShearLugASD;
                    }
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
            }

            // Buckling Check Summary
            if (connectionHeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eOptimal || connectionHeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity)
            {
                // Buckling rows appear only for optimal and maximum-capacity checks. With buckling
                // results present, a row carrying the critical coefficient is added.
                if (checkData.Bucklings != null && checkData.Bucklings.Any())
                {
                    double buckCheck = CriticalBuckling(checkData.Bucklings);
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = Resources.Buckling;
                    summaryCheck.CheckStatus = true;
                    summaryCheck.CheckValue = 0.0;
                    // The critical buckling coefficient is stored in Limit while CheckValue stays
                    // 0.0, with the Buckling message context.
                    summaryCheck.Limit = buckCheck;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Buckling;
                    summaryCheck.Id = summaryId++;
                    summaryCheck.CheckContext = SummaryCheckResData.Context.Buckling;
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
                else
                {
                    bool showBuckling = true;
                    // Without buckling results a not-calculated row with value -1.0 is still
                    // added, unless the only analysis result applied at most 1e-5 of the load, in
                    // which case no buckling row is added.
                    if (checkData.Analysis.Count == 1 && checkData.Analysis.Values.FirstOrDefault().AppliedLoadPercentage <= 1e-5)
                    {
                        showBuckling = false;
                    }

                    if (showBuckling)
                    {
                        SummaryCheckResData summaryCheck = new SummaryCheckResData();
                        summaryCheck.Name = Resources.Buckling;
                        summaryCheck.CheckStatus = true;
                        summaryCheck.CheckValue = -1.0;
                        summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                        summaryCheck.Id = summaryId++;
                        summaryCheck.CheckContext = SummaryCheckResData.Context.Buckling;
                        checkData.Summary.Add(summaryId, summaryCheck);
                    }
                }
            }

            // Bearing hollow GMNA Summary
            var hasBearingHollow = AnalysisModelCreatorOperations.BearingHollow(connectionModel);
            // Calibration user mode adds the GMNA row whether or not the model has a bearing
            // hollow.
            if (SharedAppData.IsAppUserMode(AppUserModeType.calibration))
                hasBearingHollow = true;
            // A GMNA row also needs plate results. AnalysisGNL in the setup chooses between a
            // calculated and a not-calculated message; both branches use value -1.0 and the
            // Buckling context.
            if (hasBearingHollow && checkData.Plates.Any())
            {
                if (connectionSetup.AnalysisGNL)
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = "GMNA";
                    summaryCheck.CheckStatus = true;
                    summaryCheck.CheckValue = -1.0;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.Calculated;
                    summaryCheck.CheckContext = SummaryCheckResData.Context.Buckling;
                    summaryCheck.Id = summaryId++;
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
                else
                {
                    SummaryCheckResData summaryCheck = new SummaryCheckResData();
                    summaryCheck.Name = "GMNA";
                    summaryCheck.CheckStatus = true;
                    summaryCheck.CheckValue = -1.0;
                    summaryCheck.MsgContext = SummaryCheckResData.MessageContext.NotCalculated;
                    summaryCheck.CheckContext = SummaryCheckResData.Context.Buckling;
                    summaryCheck.Id = summaryId++;
                    checkData.Summary.Add(summaryId, summaryCheck);
                }
            }
        }

        /// <summary>
        /// Gets the critical deformation item.
        /// </summary>
        /// <param name="platesDeformation">Diffomation checks data.</param>
        /// <param name="connectionSetup">Connection setup.</param>
        /// <returns>Critical value.</returns>
        static private PlateCheckLocalDeformation CriticalDeformation(Dictionary<int, PlateCheckLocalDeformation> platesDeformation, IConnectionSetup connectionSetup)
        {
            // The search starts from 0, so only a strictly positive ratio can select an item; with
            // an empty dictionary or no positive ratio, a new default item is returned.
            double maxRat = 0;
            PlateCheckLocalDeformation criticalItem = new PlateCheckLocalDeformation();

            foreach (var deform in platesDeformation)
            {
                // The strict comparison keeps the first of equal maxima; for example, ratios 2, 5,
                // 5 select the second item.
                if (maxRat < deform.Value.MaxDeformationRatio)
                {
                    maxRat = deform.Value.MaxDeformationRatio;
                    criticalItem = deform.Value;
                }
            }

            return criticalItem;
        }

        /// <summary>
        /// Returns true at the first weld without the WeldGroup flag; an empty dictionary, or one
        /// holding only weld groups, gives false.
        /// </summary>
        private static bool WeldCalculated(Dictionary<int, WeldCheckResData> wlds)
        {
            foreach (var wld in wlds.Values)
            {
                if (!wld.WeldType2.HasFlag(WeldTypeCode.WeldGroup))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adapts Bolt check message by detailing.
        /// </summary>
        /// <param name="summaryChekResData">Model for presenting check summary.</param>
        /// <param name="checkResData">Checks result data.</param>
        /// <param name="connectionSetup">Connection setup.</param>
        static private void AdaptCheckMessage(SummaryCheckResData summaryChekResData, IEnumerable<BoltCheckResData> checkResData, double limit, IConnectionSetup connectionSetup)
        {
            // Detailing changes the row only when detailing checks are enabled in the setup.
            if (connectionSetup.CheckDetailing)
            {
                foreach (BoltCheckResData data in checkResData)
                {
                    // Stops at the first bolt failing detailing, overwriting the status and
                    // message the caller set; if every bolt passes, the row is left as it was.
                    if (!data.Detailing)
                    {
                        summaryChekResData.MsgContext = SummaryCheckResData.MessageContext.Detailing;
                        summaryChekResData.CheckStatus = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adapts  Weld check message by detailing.
        /// </summary>
        /// <param name="summaryChekResData">Model for presenting check summary.</param>
        /// <param name="checkResData">Checks result data.</param>
        /// <param name="connectionSetup">Connection setup.</param>
        static private void AdaptCheckMessage(SummaryCheckResData summaryChekResData, IEnumerable<WeldCheckResData> checkResData, double limit, IConnectionSetup connectionSetup)
        {
            if (connectionSetup.CheckDetailing)
            {
                foreach (WeldCheckResData data in checkResData)
                {
                    // Same rule as the bolt version: the first weld failing detailing turns the
                    // row into a failing detailing row, and otherwise the row is unchanged.
                    if (!data.Detailing)
                    {
                        summaryChekResData.MsgContext = SummaryCheckResData.MessageContext.Detailing;
                        summaryChekResData.CheckStatus = false;
                        return;
                    }
                }
            }
        }
        
        private static double CriticalBuckling(Dictionary<int, BucklingCheckData> bucks)
        {
            // Empty input returns 0.0.
            if (bucks.Any())
            {
                // Positive coefficients take precedence and the smallest of them is returned; for
                // example, -2, 3 and 5 give 3.
                var positiveLoad = bucks.Values.Where(b => b.BuckligLoadCoefficient > 0);
                if (positiveLoad.Any())
                    return positiveLoad.Min(b => b.BuckligLoadCoefficient);

                // With no positive coefficient the largest one is returned; for example, -2 and -1
                // give -1.
                return bucks.Values.Max(b => b.BuckligLoadCoefficient);
            }
            return 0.0;
        }
        
        /// <summary>
        /// Gets the summary check result data.
        /// </summary>
        /// <param name="checkResData">All checks result data.</param>
        /// <param name="checkStatus">Are all check status Ok?</param>
        /// <param name="singularity">Is there an singularity?.</param>
        /// <returns>Is check calculated?</returns>
        public static bool GetSummaryData(IEnumerable<AnalysisCheckResData> checkResData, out bool checkStatus, out bool singularity)
        {
            // Returns true whenever results exist. The status passes only if every item passes and
            // none reports a singularity.
            if (checkResData.Any())
            {
                singularity = false;
                checkStatus = true;

                foreach (AnalysisCheckResData item in checkResData)
                {
                    if (!item.CheckStatus)
                        checkStatus = false;
                    if (item.SingularityDetected)
                    {
                        singularity = true;
                        checkStatus = false;
                    }
                }
                return true;
            }

            // With no results both outputs are false, and callers add no row.
            singularity = false;
            checkStatus = false;
            return false;
        }

        /// <summary>
        /// Gets the Summary check result data.
        /// </summary>
        /// <param name="checkResData">All checks result data.</param>
        /// <param name="checkStatus">Are all check status Ok?</param>
        /// <returns>Is check calculated?</returns>
        public static bool GetSummaryData(IEnumerable<IBaseCheckResData> checkResData, out bool checkStatus)
        {
            // Returns true whenever results exist, and the status passes only if every item's
            // CheckStatus passes.
            if (checkResData.Any())
            {
                checkStatus = true;
                foreach (IBaseCheckResData item in checkResData)
                {
                    if (!item.CheckStatus)
                    {
                        checkStatus = false;
                    }
                }

                return true;
            }

            // Unlike the other overloads, empty input reports a passing status; the combined
            // anchor status relies on this when only one anchor group has results.
            checkStatus = true;
            return false;
        }

        /// <summary>
        /// Gets the Summary check result data.
        /// </summary>
        /// <param name="checkResData">All checks result data.</param>
        /// <param name="connSetup">Connection setup.</param>
        /// <param name="checkStatus">Are all check status Ok?</param>
        /// <returns>Is check calculated?</returns>
        public static bool GetSummaryData(IEnumerable<WeldCheckResData> checkResData, IConnectionSetup connSetup, out bool checkStatus)
        {
            if (checkResData.Any())
            {
                checkStatus = true;
                foreach (var item in checkResData)
                {
                    if (!item.CheckStatus)
                    {
                        checkStatus = false;
                    }

                    // With detailing checks on, a weld that fails detailing fails the status even
                    // when its own check passed.
                    if (connSetup.CheckDetailing && !item.Detailing)
                    {
                        checkStatus = false;
                    }
                }

                return true;
            }

            // Empty input gives false with a failing status.
            checkStatus = false;
            return false;
        }


        /// <summary>
        /// Gets the Summary check result data.
        /// </summary>
        /// <param name="checkResData">All checks result data.</param>
        /// <param name="connSetup">Connection setup.</param>
        /// <param name="checkStatus">Are all check status Ok?</param>
        /// <returns>Is check calculated?</returns>
        public static bool GetSummaryData(IEnumerable<BoltCheckResData> checkResData, IConnectionSetup connSetup, ConnectionHeaderData.AnalysisCheckType analysisCheck, out bool checkStatus)
        {
            // A fatigue check is treated like having no bolt results: the method returns false
            // with a failing status, so bolt and preloaded bolt rows are never added for fatigue.
            if (analysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue && checkResData.Any())
            {
                checkStatus = true;
                foreach (BoltCheckResData item in checkResData)
                {
                    if (!item.CheckStatus)
                    {
                        checkStatus = false;
                    }

                    if (connSetup.CheckDetailing && !item.Detailing)
                    {
                        checkStatus = false;
                    }
                }

                return true;
            }

            checkStatus = false;
            return false;
        }

        /// <summary>
        /// Gets the unity check value.
        /// </summary>
        /// <param name="items">Checks reuslts.</param>
        /// <returns>The unity check value.</returns>
        public static double GetUnityCheck(IDictionary<int, BasePlateShearCheckResData> items)
        {
            // The running value starts at 0 and each result's UnityCheck is handed to
            // SetUnityCheckMax with it; empty input returns 0.
            double unityCheck = 0;

            if (items.Any())
            {
                foreach (KeyValuePair<int, BasePlateShearCheckResData> item in items)
                {
                    SetUnityCheckMax(ref unityCheck, item.Value.UnityCheck);
                }
            }

            return unityCheck;
        }

        /// <summary>
        /// Gets the unity check value.
        /// </summary>
        /// <param name="items">Checks reuslts.</param>
        /// <returns>The unity check value.</returns>
        public static double GetUnityCheck(IDictionary<int, ConcreteBlockCheckResData> items)
        {
            double unityCheck = 0;

            if (items.Any())
            {
                foreach (KeyValuePair<int, ConcreteBlockCheckResData> item in items)
                {
                    // Each block with a nonzero Fjd contributes AverageStress divided by Fjd; for
                    // example, a stress of 12 over an Fjd of 20 gives 0.6.
                    if (!item.Value.Fjd.IsEqual(0.0, 1e-10))
                    {
                        double unityStress =  item.Value.AverageStress / item.Value.Fjd;
                        SetUnityCheckMax(ref unityCheck, unityStress);
                    }
                    else
                    {
                        // A block whose Fjd is zero within 1e-10 ends the loop and returns that
                        // block's UnityCheckStress, discarding the ratios gathered from earlier
                        // blocks.
                        return item.Value.UnityCheckStress;
                    }
                }
            }

            return unityCheck;
        }

        /// <summary>
        /// Gets the unity check value.
        /// </summary>
        /// <param name="items">Checks reuslts.</param>
        /// <returns>The unity check value.</returns>
        public static double GetUnityCheck(IDictionary<int, PlateCheckResData> items, IConnectionSetup connectionSetup, IDictionary<int, Tuple<IPlate, DissipativeZoneSetting>> disParts, ref int loadCaseId, ref string loadCase)
        {
            double unityCheck = 0;

            foreach (KeyValuePair<int, PlateCheckResData> item in items)
            {
                // Plates whose Id is a key of disParts are skipped, so dissipative parts never
                // govern the strain value or the reported load case.
                if (!disParts.ContainsKey(item.Value.Id))
                {
                    // The load case is replaced only when SetUnityCheckMax reports true for this
                    // plate's MaxStrain; otherwise the caller's values stay.
                    if (SetUnityCheckMax(ref unityCheck, item.Value.MaxStrain))
                    {
                        loadCaseId = item.Value.LoadCaseId;
                        loadCase = item.Value.LoadCase;
                    }
                }
            }

            // If every plate is skipped or the dictionary is empty, 0 is returned and the ref
            // arguments keep the caller's values.
            return unityCheck;
        }
    }
}
