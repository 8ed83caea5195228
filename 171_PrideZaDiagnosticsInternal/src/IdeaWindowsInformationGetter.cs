using Microsoft.Win32;

using System;

namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// Reads what Windows keeps for the user about the program: the language that the user chose for
/// it, which overrides the program's own setting.
/// </summary>
public class IdeaWindowsInformationGetter
{
    private const string SettingsKey = @"Software\PrideZa";

    /// <summary>
    /// The language the user chose for the programs (HKCU\Software\PrideZa, value Language), or
    /// null when none is chosen, so that the caller falls back to its own setting.
    /// </summary>
    public string GetAppLocaleOverride()
    {
        try
        {
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey);
            string language = key?.GetValue("Language") as string;
            return string.IsNullOrWhiteSpace(language) ? null : language;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The language the programs run in: the user's choice (see GetAppLocaleOverride), or null.
    /// </summary>
    public string GetLanguage()
    {
        return GetAppLocaleOverride();
    }

    /// <summary>
    /// As <see cref="GetAppLocaleOverride"/>, under the name the connection app's first run calls it by.
    /// </summary>
    public string GetUserLanguage()
    {
        return GetAppLocaleOverride();
    }

    /// <summary>As <see cref="GetLanguage"/> (052's App reads it so).</summary>
    public string Language => GetAppLocaleOverride();
}

