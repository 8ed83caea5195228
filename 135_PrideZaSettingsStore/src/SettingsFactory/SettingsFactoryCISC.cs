/*
 * Supplies the default costs and pre-design settings for the design code named "CSA", which
 * differs from the CISC class suffix. SettingsFactoryBase reads the five cost overrides in
 * GetDefaultCost and CreateDefaultCostSettings, so each number here becomes both a lookup result
 * and a cost settings entry. CreateDefaultPDSettings returns a new SI-based PDSettings for SI or
 * an unset unit system, a US-based one for US, and null for other values.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "CA$". For example, GetDefaultCost(CostItemType.FilletWeld) is 60, ButtWeld is
    /// 75 and Bolt is 7.
    /// </summary>
    public class SettingsFactoryCISC : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {

            return "CSA";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "CA$";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 3;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 60;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 75;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 7;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // default(EUnitSystem) is zero, so an unset unit system follows the SI path and comes
            // back tagged SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // Each call returns a new instance, so editing the result does not affect later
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
                    WebCleatLibraryId = new Guid("CE5A23E9-CD62-4B6E-AC1D-6EBADD4609AF")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Changes only UnitSystem, PreferredRounding and the four rounding steps relative
                // to the SI branch. The plate-thickness and weld step, 0.0015875, is half the
                // plate and bolt-grid step, 0.003175. The web cleat library id stays the same.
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
                    WebCleatLibraryId = new Guid("CE5A23E9-CD62-4B6E-AC1D-6EBADD4609AF")
                };
            }

            // Other unit system values produce null, so the caller must check for it.
            return null;
        }

        #endregion
    }
}
