using System.Globalization;

namespace GALVENO.Localized
{
    /// <summary>
    /// The suite's localized texts that 158's preferences name, and the language they are shown in.
    /// The texts' data is not in the tree, so each text gives back its key; nothing is decoded.
    /// </summary>
    public static class Strings
    {
        /// <summary>The culture name of the language the texts are shown in ("en-US").</summary>
        public static string CurrectLanguageName => CultureInfo.CurrentUICulture.Name;

        /// <summary>The two-letter name of that language ("en").</summary>
        public static string CurrectLanguageShortName => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        public static string AppGen_App_Common => nameof(AppGen_App_Common);

        public static string LocSetup3D => nameof(LocSetup3D);

        public static string LocPreferences_Viewer_ColorPallete => nameof(LocPreferences_Viewer_ColorPallete);
    }
}
