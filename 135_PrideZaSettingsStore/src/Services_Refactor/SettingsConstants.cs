/*
 * Fixed names and extensions used to build settings and template file names and folders, and to
 * mark factory and default templates.
 */
namespace PrideZa.SettingsStore.Services_Refactor
{
    public static class SettingsConstants
    {

        public const string FactoryStr = "Factory";
        public const string DefaultStr = "default";
        public const string ApplicationSettingsStr = "ApplicationSettings";
        public const string FactorySettingsTemplateStr = "Factory settings template";
        public const string SettingsStr = "Settings";
        /// <summary>
        /// Settings template files end in this extension, while the defaults config file uses its
        /// own extension below.
        /// </summary>
        public const string SettingsExtension = ".ideasettings";
        public const string DefaultTemplateSettingsConfigFilename = "defaults";
        public const string DefaultTemplateSettingsConfigFileExtension = ".ideaSettingsConfig"; // configFile structure:
                                                                                                //[template name]  = [is Default]
                                                                                                
        public const string DefaultValueHeader = "DefaultValueHeader";                                                                                        
    }
}
