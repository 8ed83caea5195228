/*
 * Supplies the default costs and pre-design settings for the design code named "AISC".
 * SettingsFactoryBase reads the five cost overrides in GetDefaultCost and
 * CreateDefaultCostSettings, so changing a number here changes both the single-item lookup and the
 * full cost settings object. CreateDefaultPDSettings builds a new PDSettings for SI or an unset
 * unit system, a US variant for US, and null for anything else.
 */
using System;

using CI.Units;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;

using PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories;

namespace PrideZa.SettingsStore.SettingsFactory
{
    /// <summary>
    /// All figures are in "US$", the currency that CreateDefaultCostSettings stores beside them.
    /// For example, GetDefaultCost(CostItemType.FilletWeld) returns 45 and ButtWeld returns 60.
    /// </summary>
    public class SettingsFactoryAISC : SettingsFactoryBase, ISettingsFactory
    {
        /// <inheritdoc />
        public string GetDesignCodeName()
        {

            return "AISC";
        }

        #region Implementation of SettingsFactoryBase
        
        /// <inheritdoc />
        public override string DefaultCurrency { get; } = "US$";
        
        /// <inheritdoc />
        public override double DefaultSteelPartCost { get; } = 2.5;

        /// <inheritdoc />
        public override double DefaultFilletWeldsCost { get; } = 45;

        /// <inheritdoc />
        public override double DefaultButtWeldsCost { get; } = 60;

        /// <inheritdoc />
        public override double DefaultBoltGradesCost { get; } = 6;

        /// <inheritdoc />
        public ISettings CreateDefaultPDSettings(EUnitSystem unitSystem)
        {
            // default(EUnitSystem) is the enum's zero value, so a caller that never chose a unit
            // system gets the SI defaults, with UnitSystem set explicitly to SI.
            if (unitSystem == default(EUnitSystem) || unitSystem == EUnitSystem.SI)
            {
                // A new object is built on every call, so a caller that edits its copy does not
                // change the defaults handed out later.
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
                    WebCleatLibraryId = new Guid("5BB7C43C-7D84-4E17-8453-87A17A2DEE38")
                };
            }
            else if (unitSystem == EUnitSystem.US)
            {
                // Differs from the SI branch only in UnitSystem, PreferredRounding and the four
                // rounding steps. The plate-thickness and weld step, 0.0015875, is half the plate
                // and bolt-grid step, 0.003175. The web cleat library id matches the SI branch.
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
                    WebCleatLibraryId = new Guid("5BB7C43C-7D84-4E17-8453-87A17A2DEE38")
                };
            }

            // Any other unit system value yields null, so callers must check the result before
            // using it.
            return null;
        }

        #endregion
    }
}
