/*
 * Supplies the default costs and pre-design settings for the design code named "HK". The five cost
 * overrides are read by SettingsFactoryBase, whose GetDefaultCost and CreateDefaultCostSettings
 * expose them as a lookup by cost item and as entries of a cost settings object.
 * CreateDefaultPDSettings returns a new SI-based PDSettings for SI or an unset unit system, a
 * US-based one for US, and null for anything else.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "HK$". For example, GetDefaultCost(CostItemType.FilletWeld) returns 350,
    /// ButtWeld 450 and Bolt 45.
    /// </summary>
    public class SettingsFactoryHKG : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {
            return "HK";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "HK$";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 15;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 350;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 450;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 45;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // An unset unit system, the enum's zero value, shares the SI branch and is stored as
            // SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // Built anew on each call, so changes made by one caller stay with that caller.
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
                    WebCleatLibraryId = new Guid("BF594584-CACE-4F24-BF20-A6AFCF8F40F1")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Apart from UnitSystem, PreferredRounding and the four rounding steps, this
                // matches the SI branch. The step 0.0015875 used for thickness and welds is half
                // the 0.003175 plate and bolt-grid step. The web cleat library id does not change.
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
                    WebCleatLibraryId = new Guid("BF594584-CACE-4F24-BF20-A6AFCF8F40F1")
                };
            }

            // Other unit system values give null, which the caller has to check for.
            return null;
        }

        #endregion
    }
}
