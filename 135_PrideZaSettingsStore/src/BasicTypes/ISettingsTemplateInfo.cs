/*
 * Describes one saved or factory settings template, whether it is default or selected, and its
 * unit system.
 */
using CI.Units;

namespace PrideZa.SettingsStore.BasicTypes
{
    public interface ISettingsTemplateInfo
    {
        bool IsDefault { get; set; }
        bool IsFactoryTemplate { get; set; }
        bool IsSelected { get; set; }
        string Name { get; set; }
        EUnitSystem UnitSystem { get; set; }
    }
}
