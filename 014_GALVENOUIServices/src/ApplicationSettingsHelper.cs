/*
 * Supplies the settings pages common to the whole application as a new array that holds one
 * MiscellaneousSettings page.
 */
namespace GALVENO.UI.Services {
    using System.Collections.Generic;
    using GALVENO.UI.Common;
    using GALVENO.UI.Services.SettingsPresentation;
    
    
    public static class ApplicationSettingsHelper {
        
        public static IEnumerable<ObjectViewModelControlBase> GenerateCommonPages() {
            return new ObjectViewModelControlBase[] {
                    new MiscellaneousSettings()};
        }
    }
}
