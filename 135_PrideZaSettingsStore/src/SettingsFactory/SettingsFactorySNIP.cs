/*
 * Supplies the default costs and pre-design settings for the design code named "SP", which differs
 * from the SNIP class suffix. The five cost overrides feed the inherited GetDefaultCost and
 * CreateDefaultCostSettings of SettingsFactoryBase. CreateDefaultPDSettings returns a new SI-based
 * PDSettings for SI or an unset unit system, a US-based one for US, and null for any other value.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "₽". For example, GetDefaultCost(CostItemType.Bolt) returns 400 and ButtWeld
    /// returns 4000.
    /// </summary>
    public class SettingsFactorySNIP : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {
            return "SP";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; }  = "₽";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 160;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 3200;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 4000;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 400;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // The zero value of EUnitSystem, meaning no unit system was chosen, is grouped with SI
            // and stored as SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // A separate object per call keeps each caller's changes private.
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
                    WebCleatLibraryId = new Guid("9ADF2B4C-CE89-4F31-B76A-1A42481F4FDF")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Only UnitSystem, PreferredRounding and the four rounding steps change from the
                // SI branch. The thickness and weld steps, 0.0015875, are half the plate and
                // bolt-grid step, 0.003175. The web cleat library id is identical in both
                // branches.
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
                    WebCleatLibraryId = new Guid("9ADF2B4C-CE89-4F31-B76A-1A42481F4FDF")
                };
            }

            // Values other than SI, US or zero return null, so callers need a null check.
            return null;
        }

        #endregion
    }
}
