/*
 * Supplies the default costs and pre-design settings for the design code named "CHN". The five
 * cost overrides are what the inherited GetDefaultCost and CreateDefaultCostSettings of
 * SettingsFactoryBase read, so these numbers become both the single-item lookup and the entries of
 * the cost settings object. CreateDefaultPDSettings gives a new SI-based PDSettings for SI or an
 * unset unit system, a US-based one for US, and null otherwise.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "CN¥". For example, GetDefaultCost(CostItemType.Plate) returns the steel part
    /// cost of 15, and ButtWeld returns 400.
    /// </summary>
    public class SettingsFactoryCHN : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {
            return "CHN";
        }

        #region Implementation of SettingsFactoryBase



        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "CN¥";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 15;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 300;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 400;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 40;



        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // The enum's zero value counts as SI here, so callers that never set a unit system
            // still get SI defaults.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // A fresh PDSettings per call keeps one caller's edits out of the next caller's
                // defaults.
                return new PDSettings()
                {
                    UnitSystem = EUnitSystem.SI,
                    ResistancePercentage = 0.40,
                    PreferredRounding = PreferredRounding.SI,
                    PrecisionRoundingPlate = 0.005,
                    PrecisionRoundingPltThickness = 0.002,
                    PrecisionRoundingBoltGrid = 0.005,
                    PrecisionRoundingWeld = 0.001,
                    BoltsEndDistanceMultiplier = 2,
                    BoltsEdgeDistanceMultiplier = 2,
                    BoltsSpacingMultiplier = 3,
                    BoltsWallMultiplier = 2.3,
                    ManufacturingPreference = ManufacturingPreference.LowestManufacturingCost,
                    MaxNumberOfFinPlateBoltRows = 2,
                    WebCleatLibraryId = new Guid("2EC2D423-4AC5-4EE6-8798-2F0EB747930F")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Matches the SI branch except for UnitSystem, PreferredRounding and the four
                // rounding steps. The thickness and weld steps, 0.0015875, are exactly half the
                // plate and bolt-grid step, 0.003175. The web cleat library id is unchanged
                // between branches.
                return new PDSettings()
                {
                    UnitSystem = EUnitSystem.US,
                    ResistancePercentage = 0.40,
                    PreferredRounding = PreferredRounding.USCustomary,
                    PrecisionRoundingPlate = 0.003175,
                    PrecisionRoundingPltThickness = 0.0015875,
                    PrecisionRoundingBoltGrid = 0.003175,
                    PrecisionRoundingWeld = 0.0015875,
                    BoltsEndDistanceMultiplier = 2,
                    BoltsEdgeDistanceMultiplier = 2,
                    BoltsSpacingMultiplier = 3,
                    BoltsWallMultiplier = 2.3,
                    ManufacturingPreference = ManufacturingPreference.LowestManufacturingCost,
                    MaxNumberOfFinPlateBoltRows = 2,
                    WebCleatLibraryId = new Guid("2EC2D423-4AC5-4EE6-8798-2F0EB747930F")
                };
            }

            // Any unit system besides SI, US and the zero value falls through to null, which
            // callers have to handle.
            return null;
        }

        #endregion
    }
}
