/*
 * Holds one shared settings object, built once when the type is first used and returned to every
 * caller through Default.
 */
using System.Configuration;

namespace PrideZa.TeklaCBFEM2019._0.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// ApplicationSettingsBase.Synchronized wraps the new instance so that reads and writes
        /// from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
