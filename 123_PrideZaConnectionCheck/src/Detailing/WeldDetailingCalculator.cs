using PrideZa.ConnectionBasicTypes;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material.RUS;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// Provides functionality for the verification of the detailing constraints of welds.
    /// </summary>
    public class WeldDetailingCalculator : IDetailing
    {
        /// <summary>
        /// The weld connection part.
        /// </summary>
        private IOpenWeld weld { get; set; }

        /// <summary>
        /// Total length of the weld.
        /// </summary>
        private double? weldLength { get; set; }

        /// <summary>
        /// The error info necessary for the check.
        /// </summary>
        private DetailingErrorsInfo weldErrorInfo { get; set; }

        /// <summary>
        /// Connection setup.
        /// </summary>
        private IConnectionSetup connectionSetup { get; set; }

        /// <summary>
        /// The code type.
        /// </summary>
        private CodeType codeType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WeldDetailingCalculator" /> class.
        /// </summary>
        /// <param name="weld">The weld.</param>
        /// <param name="codeType">Design code type.</param>
        /// <param name="weldLength">Length of the weld.</param>
        /// <param name="connectionSetup">Connection setup.</param>
        public WeldDetailingCalculator(IOpenWeld weld, CodeType codeType, double? weldLength = null, IConnectionSetup connectionSetup = null)
        {
            this.weld = weld;
            this.weldLength = weldLength;
            this.weldErrorInfo = new DetailingErrorsInfo();
            this.connectionSetup = connectionSetup;
            this.codeType = codeType;
        }

        /// <summary>
        /// Gets the minimum connected parts thickness.
        /// </summary>
        /// <param name="connParts">The connection parts.</param>
        /// <returns>System.Double.</returns>
        private double GetConnectedPartsMinThickness(IList<IWeldable> connParts) =>
            connParts.Select(p => p.Thickness).Min();

        /// <summary>
        /// Gets the maximum connected parts thickness.
        /// </summary>
        /// <param name="connParts">The connection parts.</param>
        /// <returns>System.Double.</returns>
        private double GetConnectedPartsMaxThickness(IList<IWeldable> connParts) =>
            connParts.Select(p => p.Thickness).Max();

        /// <summary>
        /// Gets the minimum connected parts yield stress.
        /// </summary>
        /// <param name="connParts">The connection parts.</param>
        /// <returns>System.Double.</returns>
        private double GetConnectedPartsRyn(IList<IWeldable> connParts)
        {
            // Parts whose material is not IMatSteelRUS count as 0, so one such part makes the
            // minimum yield 0; an empty list throws.
            return connParts.Select(p =>
            {
                if (p.Material is IMatSteelRUS material)
                    return material.fy;
                else
                    return 0.0;
            }).Min();
        }

        /// <summary>
        /// Evaluates whether the weld detailing checks have passed.
        /// </summary>
        /// <returns>True if the checks have passed, false otherwise</returns>
        public bool HasDetailingCheckPassed()
        {
            return this.weldErrorInfo.DetailingErrors.Count == 0;
        }

        /// <summary>
        /// Finds the weld detailing errors info.
        /// </summary>
        /// <returns>Error info.</returns>
        public DetailingErrorsInfo GetDetailingErrorsInfo()
        {
            return this.weldErrorInfo;
        }

        /// <summary>
        /// Executes all code-specific checks for the weld detailing.
        /// </summary>
        public void ExecuteChecks()
        {
            // The weld needs at least one connected part, since Min and Max throw on an empty
            // list.
            WeldDetailingData detailingCalcData = 
                new WeldDetailingData 
                { 
                    ConnPartsMinThickness = this.GetConnectedPartsMinThickness(this.weld.ConnectedParts),
                    ConnPartsMaxThickness = this.GetConnectedPartsMaxThickness(this.weld.ConnectedParts),
                    Ryn = this.GetConnectedPartsRyn(this.weld.ConnectedParts),
                    WeldTypeCode = this.weld.WeldType
                };

            // assign the SNIP weld type if the connection setup is defined
            if(this.connectionSetup != null)
            {
                detailingCalcData.WeldingTypeSNIP = this.connectionSetup.WeldingTypeSNIP;
            }

            bool perpendicularPlatesFlag = true;

            if (this.codeType == CodeType.AISC360_16)
            {
                // Only for AISC360-16 with two plates: plates with non-collinear normals clear the
                // flag, which suppresses the maximum leg size error below.
                if (this.weld.ConnectedParts.Count > 1 && this.weld.ConnectedParts[0] is IOpenPlate op && this.weld.ConnectedParts[1] is IOpenPlate op1)
                {
                    if (!op.LCS.AxisZ.IsCollinear(op1.LCS.AxisZ, 0.001))
                    {
                        perpendicularPlatesFlag = false;
                    }
                }
            }

            IWeldDetailingConstraints codeSpecificConstraints = CodeSpecificFactory.CreateCodeSpecificObject<IDetailingConstraints>(this.codeType);

            // The code limits are divided by √2 to compare with weld.Size, for example a 6 mm
            // limit becomes about 4.243; reported constraint values are multiplied back.
            double minWeldLegSize = codeSpecificConstraints.GetWeldMinLegSize(detailingCalcData) / Math.Sqrt(2.0);
            double maxWeldLegSize = codeSpecificConstraints.GetWeldMaxLegSize(detailingCalcData) / Math.Sqrt(2.0);

            if (minWeldLegSize > maxWeldLegSize)
            {
                this.weldErrorInfo.AppendError(
                    new DetailingErrorInfo
                    {
                        DetailingError = DetailingError.WeldingSizeConflict,
                    });

                // When the limits conflict, only the conflict is reported and the size and length
                // checks are skipped.
                return;
            }

            // The limit is floored to 5 decimals, so a size equal to the rounded limit is not
            // flagged by floating noise; Ceiling gives the same tolerance on the maximum.
            if (this.weld.Size < Math.Floor(minWeldLegSize * 100000) / 100000)
            {
                this.weldErrorInfo.AppendError(
                    new DetailingErrorInfo
                    {
                        TargetElementId = this.weld.UniqueId,
                        TargetElementName = this.weld.Name,
                        DetailingError = DetailingError.WeldHeightMinimum,
                        ConstraintValue = minWeldLegSize * Math.Sqrt(2.0),
                    });
            }
            else if (this.weld.Size > Math.Ceiling(maxWeldLegSize * 100000) / 100000)
            {
                if (perpendicularPlatesFlag)
                {
                    this.weldErrorInfo.AppendError(
                        new DetailingErrorInfo
                        {
                            TargetElementId = this.weld.UniqueId,
                            TargetElementName = this.weld.Name,
                            DetailingError = DetailingError.WeldHeightMaximum,
                            ConstraintValue = maxWeldLegSize * Math.Sqrt(2.0),
                        });
                }
            }

            double welLengthMin = codeSpecificConstraints.GetWeldMinLength(this.weld.Size);
            // Only connected parts that are IOpenPlate can mark the weld as a plug weld; other
            // IWeldable parts are ignored here.
            bool weldPlugConditionFlag = this.weld.ConnectedParts.Any(p => p is IOpenPlate plate && plate.PartType == PartType.PlugWeld);

            // The length check only runs when a length was supplied, and it is skipped for plug
            // welds.
            if (this.weldLength != null && this.weldLength < welLengthMin && !weldPlugConditionFlag)
            {
                this.weldErrorInfo.AppendError(
                    new DetailingErrorInfo
                    {
                        TargetElementId = this.weld.UniqueId,
                        TargetElementName = this.weld.Name,
                        DetailingError = DetailingError.WeldLengthMinimum,
                        ConstraintValue = welLengthMin,
                    });
            }
        }
    }
}
