using System;
using System.Configuration;
using GALVENO.UI.Common;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Reads what the program's configuration file (its appSettings) sets for the program: the
    /// user mode and the brand.
    /// </summary>
    public static class AppSettingsHelper
    {
        /// <summary>
        /// The user mode ("AppUserMode": the mode bits of <see cref="AppUserModeType"/> in the low 16
        /// bits, the custom bits in the high 16), 0 when the file sets none.
        /// </summary>
        public static uint GetUserMode()
        {
            return uint.TryParse(ConfigurationManager.AppSettings["AppUserMode"], out uint mode) ? mode : 0;
        }

        /// <summary>The brand ("Brand", a <see cref="Brand"/> name), Basic when the file sets none.</summary>
        public static Brand GetBrand()
        {
            return Enum.TryParse(ConfigurationManager.AppSettings["Brand"], out Brand brand) ? brand : Brand.Basic;
        }
    }
}
