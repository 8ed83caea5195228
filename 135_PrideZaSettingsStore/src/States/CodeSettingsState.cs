/*
 * Wraps one code settings object as store state. The copy constructor shares the source's
 * reference rather than cloning it.
 */
using CI.ApplicationSettings.Code;
using PrideZa.SettingsStore.Properties;

namespace PrideZa.SettingsStore.States
{
    /// <inheritdoc/>
    public class CodeSettingsState : ISettingsState
    {
        public CodeSettingsState()
        {

        }

        public CodeSettingsState(ICodeSettings codeSettings)
        {
            CodeSettings = codeSettings;
        }

        public CodeSettingsState(CodeSettingsState source)
        {
            CodeSettings = source.CodeSettings;
        }

        public ICodeSettings CodeSettings { get; set; }

        public string GetDisplayName() => Resource.Code;

        /// <summary>
        /// Uses the runtime type's name, so CodeSettings must be set first, or this throws
        /// NullReferenceException.
        /// </summary>
        public string GetSettingsTag() => CodeSettings.GetType().Name;
    }
}
