using CI.Units;

namespace PrideZa.SettingsStore.BasicTypes
{
    public class SettingsTemplateInfo : ISettingsTemplateInfo
    {
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsSelected { get; set; }
        public bool IsFactoryTemplate { get; set; }
        public EUnitSystem UnitSystem { get; set; }

        /// <summary>Whether the template is a file on the disk: factory templates are predefined and are not.</summary>
        public bool Exists => !IsFactoryTemplate;

        /// <summary>
        /// Unless told otherwise, templates count as factory templates and use the universal unit
        /// system. IsSelected starts false.
        /// </summary>
        public SettingsTemplateInfo(string name, bool isDefault, bool isFactoryTemplate = true, EUnitSystem unitSystem = EUnitSystem.Universal)
        {
            Name = name;
            IsDefault = isDefault;
            IsFactoryTemplate = isFactoryTemplate;
            UnitSystem = unitSystem;
        }
    }
}
