namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
    /// <summary>
    /// A named setting of what the report of a section check holds; the project keeps its settings
    /// in a container, and a section's report takes one of them.
    /// </summary>
    public interface ISectionDocumentSetting
    {
        /// <summary>Gets or sets the name of the setting, unique in the project.</summary>
        string SectDocSettingDescription { get; set; }
    }
}
