/*
 * Supplies the default costs and pre-design settings for the design code named "IS".
 * SettingsFactoryBase reads the five cost overrides in GetDefaultCost and
 * CreateDefaultCostSettings, so they appear both as single-item lookups and as the entries of the
 * default cost settings. CreateDefaultPDSettings builds a new SI-based PDSettings for SI or an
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
    /// Costs are in "₹". For example, GetDefaultCost(CostItemType.Plate) returns 170, FilletWeld
    /// 3400 and ButtWeld 4200.
    /// </summary>
    public class SettingsFactoryIS : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {
            return "IS";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "₹";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 170;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 3400;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 4200;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 420;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // Because default(EUnitSystem) is zero, an unset unit system takes this SI path and is
            // returned as SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // Every call creates its own PDSettings, so callers can edit the result without
                // changing later defaults.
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
                    WebCleatLibraryId = new Guid("8D9EF9C7-10B9-4410-8D9A-30DBC4DBD15D")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Differs from the SI branch only in UnitSystem, PreferredRounding and the four
                // rounding steps. The thickness and weld steps, 0.0015875, are half the plate and
                // bolt-grid step, 0.003175. The web cleat library id is kept the same.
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
                    WebCleatLibraryId = new Guid("8D9EF9C7-10B9-4410-8D9A-30DBC4DBD15D")
                };
            }

            // Any unit system besides SI, US and the zero value comes back as null.
            return null;
        }

        #endregion
    }
}
