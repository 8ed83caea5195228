/*
 * Runs the Australian cone breakout work through the given ConeBreakoutAreasCalculatorWrapper,
 * with no state of its own. ExecuteConeBreakoutChecks runs the tension geometry, the default
 * tension geometry and the shear geometry, then adds a blow-out cone calculation.
 * GetAnchorGeometryData reads the Anc, default and Avc values, then the blow-out data, then both
 * anchor ID lists.
 */
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheck.UnityChecks.ConeBreakout;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// Module containing Australian specific checks for cone breakout calculation.
    /// </summary>
    public class ConeBreakoutChecksAUS : IConeBreakoutSpecificCheck
    {
        /// <inheritdoc/>
        public void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
        {
            // in tension
            coneBreakoutAreasCalculatorWrapper.ExecuteTensionConeGeometricCalculations();
            coneBreakoutAreasCalculatorWrapper.ExecuteDefaultTensionConeGeometricCalculations();

            // in shear
            coneBreakoutAreasCalculatorWrapper.ExecuteShearConeGeometricCalculations();

            // additional blow-out area
            coneBreakoutAreasCalculatorWrapper.ExecuteBlowoutConeGeometricCalculations();
        }

        /// <inheritdoc/>
        public void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
        {
            coneBreakoutAreasCalculatorWrapper.GetAncValues();
            coneBreakoutAreasCalculatorWrapper.GetDefaultValues();
            coneBreakoutAreasCalculatorWrapper.GetAvcValues();
            // Blow-out data is read after the Avc values and before the anchor ID lists, matching
            // the extra blow-out calculation in ExecuteConeBreakoutChecks.
            coneBreakoutAreasCalculatorWrapper.GetBlowOutData();
			coneBreakoutAreasCalculatorWrapper.GetListOfAncAnchorIDs();
			coneBreakoutAreasCalculatorWrapper.GetListOfAvcAnchorIDs();
        }
    }
}
