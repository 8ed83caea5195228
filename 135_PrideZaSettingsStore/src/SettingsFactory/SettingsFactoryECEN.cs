/*
 * Supplies the default costs and pre-design settings for the design code named "EN". The same
 * factory is also what SettingsFactoryCreator returns for any code type it does not list. The five
 * cost overrides feed the inherited GetDefaultCost and CreateDefaultCostSettings.
 * CreateDefaultPDSettings builds a new SI-based PDSettings for SI or an unset unit system, a
 * US-based one for US, and null otherwise.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// Costs are in "€". For example, GetDefaultCost(CostItemType.Plate) returns 2, Bolt returns 5,
    /// and the fillet and butt weld defaults are 40 and 50.
    /// </summary>
    public class SettingsFactoryECEN : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {

            return "EN";
        }

        #region Implementation of SettingsFactoryBase

        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "€";

        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 2;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 40;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 50;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 5;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // The enum's zero value is treated as SI, so an unset unit system still gets usable
            // defaults, with UnitSystem written as SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // A new object per call means the caller owns it and may change it.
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
                    WebCleatLibraryId = new Guid("1D72030A-D9D1-4165-98EB-D5DEEA740A04")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Only UnitSystem, PreferredRounding and the four rounding steps differ from the
                // SI branch. The thickness and weld steps, 0.0015875, are half the plate and
                // bolt-grid step, 0.003175. The web cleat library id is the same in both.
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
                    WebCleatLibraryId = new Guid("1D72030A-D9D1-4165-98EB-D5DEEA740A04")
                };
            }

            // Unit systems outside SI, US and the zero value return null.
            return null;
        }

        #endregion
    }
}
