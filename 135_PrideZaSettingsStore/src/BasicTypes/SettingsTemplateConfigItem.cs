namespace PrideZa.SettingsStore.BasicTypes
{
    /// <summary>
    /// One template config entry: a template name and whether it is the default.
    /// </summary>
    public class SettingsTemplateConfigItem
    {
        public string Name { get; set; }      //Template name
        public bool IsDefault { get; set; }   //identifier for default template
    }
}
