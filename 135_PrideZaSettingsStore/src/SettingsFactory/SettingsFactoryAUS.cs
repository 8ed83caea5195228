/*
 * Supplies the default costs and pre-design settings for the design code named "AS", not the class
 * suffix. The five cost overrides feed SettingsFactoryBase, whose GetDefaultCost and
 * CreateDefaultCostSettings turn them into a lookup by cost item and a full cost settings object.
 * CreateDefaultPDSettings returns a new SI-based PDSettings for SI or an unset unit system, a
 * US-based one for US, and null for other values.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "AU$". For example, GetDefaultCost(CostItemType.Bolt) gives 8, and the fillet
    /// and butt weld defaults are 65 and 80.
    /// </summary>
    public class SettingsFactoryAUS : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {

            return "AS";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "AU$";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 3;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 65;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 80;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 8;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // An unset unit system, the enum's zero value, is handled like SI, and the result
            // records SI explicitly.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // Each call builds a new object, so callers may change their copy freely.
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
                    WebCleatLibraryId = new Guid("C10D8980-0F11-4F3F-8CA7-B4036B5731AC")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Only UnitSystem, PreferredRounding and the four rounding steps differ from the
                // SI branch. The thickness and weld steps, 0.0015875, are half the plate and
                // bolt-grid step, 0.003175. The web cleat library id is the same as in the SI
                // branch.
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
                    WebCleatLibraryId = new Guid("C10D8980-0F11-4F3F-8CA7-B4036B5731AC")
                };
            }

            // Unit systems other than SI, US or the unset value produce null instead of a settings
            // object.
            return null;
        }

        #endregion
    }
}
