using System;
using SyneLin.OpenModel.Connection;

namespace App
{
    /// <summary>
    /// Reads the import settings for the wizard.
    /// </summary>
    internal static class ImportSettingsHelper
    {
        /// <summary>
        /// The design code the settings name (DesignCode, under any name of the code); else the
        /// given one; else the Eurocode, which the wizard's default model uses.
        /// </summary>
        internal static GALVENO.CountryCode GetCountryCode(IdeaConImportSettings settings, GALVENO.CountryCode? fallback)
        {
            GALVENO.CountryCode code;
            if (settings != null
                && !string.IsNullOrEmpty(settings.DesignCode)
                && Enum.TryParse(settings.DesignCode.Trim(), true, out code)
                && Enum.IsDefined(typeof(GALVENO.CountryCode), code))
            {
                return code;
            }
            return fallback ?? GALVENO.CountryCode.ECEN;
        }
    }
}
