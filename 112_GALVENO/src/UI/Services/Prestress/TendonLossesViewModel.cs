/*
 * Exposes one tendon's losses result to report templates as read-only values, wrapping a tendon
 * result, a stage result, a stage result after long-term losses and a concrete setup. Most
 * properties pass values straight from the tendon result or its tendon, while the stress extremes
 * come from the stage result, which can be replaced after construction. Two check results are
 * derived by comparing stresses with the limits held by the tendon result.
 */
using System;
using System.Linq;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Prestress;
using CI.DataModel;
using static GALVENO.Extension;
using GALVENO.Results.Checks;
using AG.Geo3D;
using GALVENO.AG.Geo2D;
using GALVENO.Graph2DBasicTypes.Data;
using CI.ControlLibraryWpf;
using GALVENO.Graph2D.Drawing;
using GALVENO.CommonUI.Presenters;
using GALVENO.Graph2D.Widgets;
using GALVENO.Graph2D.EventArguments;
using CI.DataModel.Report;
using GALVENO.Graph2D.Drawing.Axis;
using GALVENO.Adapter.Concrete.Ec2;

using GALVENO.Graph2DBasicTypes.Canvas.Util;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Prestress.CalculatorEc2;
using GALVENO.Services.Setup.Concrete;
using CI.ProjectData.Prestress;
using GALVENO.Services.Prestress.CalculatorEc2.ShorttermLosses;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Georgia.Commands;
using GALVENO.StructModel.Libraries.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using CI.ProjectData;
using GALVENO.CheckStressLimitations;
using GALVENO.UI.Common;
using GALVENO.StructModel.Checks;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.Ec2.Common;
namespace GALVENO.UI.Services.Prestress
    {
    /// <summary>
    /// View model for losses of tendon designer result view
    /// </summary>
    public class TendonLossesViewModel
        {
        /// <summary>
        /// Source of tendon data, lengths and limits; every pass-through property dereferences it
        /// without a check, so it must not be null.
        /// </summary>
        private ITendonResult result;
        /// <summary>
        /// Stage result that supplies MinStress and MaxStress; when it is null both of them are
        /// null.
        /// </summary>
        private ITendonStageResult stageResult;
        private ITendonStageResult stageResultLTL;

        private IConcSetup concSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="TendonLossesViewModel"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="stageResult">The stage result.</param>
        /// <param name="stageResultLTL">The stage result after long term losses.</param>
        /// <param name="concSetup">The concrete setup.</param>
        public TendonLossesViewModel(ITendonResult result, ITendonStageResult stageResult, ITendonStageResult stageResultLTL, IConcSetup concSetup)
            {
            this.result = result;
            this.stageResult = stageResult;
            this.stageResultLTL = stageResultLTL;
            this.concSetup = concSetup;
            }

        /// <summary>
        /// Settable, so the stage result driving MinStress, MaxStress and Result can be swapped
        /// after construction.
        /// </summary>
        public ITendonStageResult StageResult
            {
            get { return stageResult; }
            set { stageResult = value; }
            }

        public ITendonStageResult StageResultLTL
            {
            get { return stageResultLTL; }
            set { stageResultLTL = value; }
            }

        public IConcSetup ConcSetup
            {
            get { return concSetup; }
            }

        /// <summary>
        /// Name, material, load case, strand count and area read the tendon of the result, so
        /// result.Tendon and its material and load case must be set.
        /// </summary>
        public String Name
            {
            get { return result.Tendon.Name; }
            }

        public string Material
            {
            get { return result.Tendon.Material.Name; }
            }

        public string Lcp
            {
            get { return result.Tendon.LoadCase.Name; }
            }

        public long Strands
            {
            get { return result.Tendon.NumberOfStrand; }
            }

        public double Ap
            {
            get { return result.Tendon.Area; }
            }

        /// <summary>
        /// Lengths, radius, turn angle, elongations, limits and anchorage-set ranges are read from
        /// the result each time they are requested.
        /// </summary>
        public double Length
            {
            get { return result.TotalLength; }
            }

        public double Rmin
            {
            get { return result.MinRadius; }
            }

        public double Lstraight
            {
            get { return result.StraightLength; }
            }

        public double Larc
            {
            get { return result.CurveLength; }
            }

        public double AngleTurn
            {
            get { return result.AngleTurn; }
            }

        public double? MinStress
            {
            get
                {
                // Both tendon kinds read the same stage result, so the value is null exactly when
                // no stage result is set.
                if (result.Tendon is IBondedTendon)
                    {
                    if (stageResult != null)
                        return stageResult.MinStress;
                    else
                        return null;
                    }
                else 
                    {
                    if (stageResult != null)
                        return stageResult.MinStress;
                    else
                        return null;
                    }
                }
            }

        public double? MaxStress
            {
            get
                {
                if (result.Tendon is IBondedTendon)
                    {
                    if (stageResult != null)
                        return stageResult.MaxStress;
                    else
                        return null;
                    }
                else 
                    {
                    if (stageResult != null)
                        return stageResult.MaxStress;
                    else
                        return null;
                    }
                }
            }

        /// <summary>
        /// Uses the initial stress at the end of the tendon unless it is marked as capping, in
        /// which case the stress at the beginning is used; the tendon must implement
        /// ITendonCalculationData.
        /// </summary>
        public double AnchoringStress
            {
            get
                {
                ITendonCalculationData tendonData = result.Tendon as ITendonCalculationData;
                if (tendonData.Indication != TendonIndication.Capping)
                    return tendonData.InitialStressEnd;
                else
                    return tendonData.InitialStressBegin;
                }
            }

        /// <summary>
        /// Returns the longer of two anchorage-set lengths: the transfer point measured from the
        /// start and the release point converted to a distance from the end. For a tendon 30 long
        /// with points at 5 and 27, the lengths are 5 and 30 - 27 = 3, giving 5.
        /// </summary>
        public double Lset
            {
            get
                {
                double lset1, lset2;
                var result = this.result;

                result.GetCharacteristicPointValue(CharacteristicPoint.ActiveForceOfTendonWhichEqualsZeroDuringTransfer, out lset1);
                result.GetCharacteristicPointValue(CharacteristicPoint.ActiveForceOfTendonWhichEqualsZeroDuringRelease, out lset2);

                lset2 = result.TotalLength - lset2;
                return Math.Max(lset1, lset2);
                }
            }

        public double ElongationBeforeAnch
            {
            get { return result.TendonElongationBeforeTransfer; }
            }

        public double ElongationAfterAnch
            {
            get { return result.TendonElongation; }
            }

        public double? LimitTendonStress
            {
            get { return result.LimitTendonStress; }
            }

        public double? LimitInitTendonStress
            {
            get { return result.LimitInitTendonStress; }
            }

        public double LengthAffectedByAnchorageSetBegin
            {
            get { return result.LengthAffectedByAnchorageSetBegin; }
            }

        public double LengthAffectedByAnchorageSetEnd
            {
            get { return result.LengthAffectedByAnchorageSetEnd; }
            }

        public double LengthFrictionRangeBegin
            {
            get { return result.LengthFrictionRangeBegin; }
            }

        /// <summary>
        /// The short-term loss check state and its error text both come from the tendon result.
        /// </summary>
        public CheckResult ResultSTL
            {
            get
                {
                return result.ResultSTL;
                }
            }

        /// <summary>
        /// The string with the error message if the STL class is not initialized correctly.Empty if no error occured
        /// </summary>
        public String ErrorInfoSTL
            {
            get
                {
                return result.ErrorInfoSTL;
                }
            }

        /// <summary>
        /// Gets the result (check result for tension).
        /// </summary>
        public CheckResult Result
            {
            get
                {
                // The check runs only for a positive limit; a missing or non-positive limit gives
                // NotCalculated.
                if (LimitTendonStress.HasValue && LimitTendonStress.Value.IsGreater(0, 1e-10))
                    {
                    // A missing minimum or maximum stress, as when no stage result is set, gives
                    // NotCalculated.
                    if (!this.MinStress.HasValue || !this.MaxStress.HasValue)
                        return CheckResult.NotCalculated;

                    // Takes the larger of the signed minimum and maximum stage stresses.
                    double maxAbsStress = Math.Max(this.MinStress.Value, this.MaxStress.Value);
                    if (double.IsNaN(maxAbsStress))
                        return CheckResult.NotCalculated;

                    // Stresses at or below 1e-5 give NotCalculated; otherwise the ratio to the
                    // limit decides with 1e-10 slack: 1450 against a limit of 1400 gives 1.036 and
                    // Fail, while exactly 1400 gives 1 and Pass.
                    if (maxAbsStress.IsGreater(0, 1e-5))
                        {
                        if (maxAbsStress / LimitTendonStress.Value > 1 + 1e-10)
                            return CheckResult.Fail;
                        else
                            return CheckResult.Pass;
                        }
                    }

                return CheckResult.NotCalculated;
                }
            }

        /// <summary>
        /// Gets the result of check of stress of tendon at time t = 0.
        /// </summary>
        public CheckResult InitResult
            {
            get
                {
                // Same scheme as Result but for t = 0, using the anchoring stress: 1300 against an
                // initial limit of 1400 gives 0.93 and Pass, and a missing or non-positive limit
                // gives NotCalculated.
                if (LimitInitTendonStress.HasValue && LimitInitTendonStress.Value.IsGreater(0, 1e-10))
                    {
                    double sigmaPt = this.AnchoringStress;
                    if (sigmaPt.IsGreater(0, 1e-5))
                        {
                        if (sigmaPt / LimitInitTendonStress.Value > 1 + 1e-10)
                            return CheckResult.Fail;
                        else
                            return CheckResult.Pass;
                        }
                    }

                return CheckResult.NotCalculated;
                }
            }

        /// <summary>
        /// Gets the transmission length left.
        /// </summary>
        public ITransmissionLength TransmissionLengthBegin
            {
            get
                {
                return this.result.TransmissionLengthBegin;
                }
            }

        /// <summary>
        /// Gets the transmission length right.
        /// </summary>
        public ITransmissionLength TransmissionLengthEnd
            {
            get
                {
                return this.result.TransmissionLengthEnd;
                }
            }

        #region private help methods

        private void Initialize()
            {
            }
        #endregion
        }
    }
