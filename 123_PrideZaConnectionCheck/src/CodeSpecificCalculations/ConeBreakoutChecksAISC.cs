/*
 * Runs the AISC cone breakout work by passing every step to the given
 * ConeBreakoutAreasCalculatorWrapper, with no state of its own. ExecuteConeBreakoutChecks calls
 * the tension geometry, then the default tension geometry, then the shear geometry.
 * GetAnchorGeometryData reads the Anc, default and Avc values and then both anchor ID lists. All
 * results stay in the wrapper.
 */
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheck.UnityChecks.ConeBreakout;
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// Module containing AISC specific checks for cone breakout calculation.
    /// </summary>
    public class ConeBreakoutChecksAISC : IConeBreakoutSpecificCheck
    {
        /// <inheritdoc/>
        public void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
        {
            // Default checks
            // in tension
            coneBreakoutAreasCalculatorWrapper.ExecuteTensionConeGeometricCalculations();
            // Unlike the Australian sequence, no blow-out calculation follows the shear step here.
            coneBreakoutAreasCalculatorWrapper.ExecuteDefaultTensionConeGeometricCalculations();

            // in shear
            coneBreakoutAreasCalculatorWrapper.ExecuteShearConeGeometricCalculations();
        }

        /// <inheritdoc/>
        public void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
        {
            coneBreakoutAreasCalculatorWrapper.GetAncValues();
            coneBreakoutAreasCalculatorWrapper.GetDefaultValues();
            coneBreakoutAreasCalculatorWrapper.GetAvcValues();
			coneBreakoutAreasCalculatorWrapper.GetListOfAncAnchorIDs();
			coneBreakoutAreasCalculatorWrapper.GetListOfAvcAnchorIDs();
        }
    }
}
