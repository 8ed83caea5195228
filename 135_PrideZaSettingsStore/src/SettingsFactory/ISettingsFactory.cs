using CI.ApplicationSettings;
using CI.Units;
using Redux;

namespace PrideZa.SettingsStore.SettingsFactory
{
    public enum CostItemType
    {
        Plate,
        Bolt,
        FilletWeld,
        ButtWeld,
        /// <summary>The cost of steel parts: the plates' cost under the name the cost service reads.</summary>
        Steel = Plate
    }

    public interface ISettingsFactory  // a generic way of providing default settings
    {
        double DefaultSteelPartCost { get; }
        double DefaultFilletWeldsCost { get; }
        double DefaultButtWeldsCost { get; }
        double DefaultBoltGradesCost { get; }
        /// <summary>
        /// Returns the default cost for one CostItemType: plate, bolt, fillet weld or butt weld.
        /// </summary>
        double GetDefaultCost(CostItemType costItemType);

        ISettings CreateDefaultCodeSettings();
        ISettings CreateDefaultCostSettings();
        /// <summary>
        /// Only the pre-design defaults take a unit system.
        /// </summary>
        ISettings CreateDefaultPDSettings(EUnitSystem unitSystem);
        ISettings CreateDefaultSolverSettings();
        ISettings CreateDefaultConcreteSettings();
        string GetDesignCodeName();
    }
}
