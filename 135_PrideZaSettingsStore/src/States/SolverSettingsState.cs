/*
 * Wraps one solver settings object as store state. The copy constructor shares the source's
 * settings reference rather than cloning it.
 */
using CI.ApplicationSettings.Solver;
using PrideZa.SettingsStore.Properties;

namespace PrideZa.SettingsStore.States
{
    /// <inheritdoc/>
    public class SolverSettingsState : ISettingsState
    {
        public SolverSettingsState()
        {

        }

        public SolverSettingsState(ISolverSettings solverSettings)
        {
            SolverSettings = solverSettings;
        }

        public SolverSettingsState(SolverSettingsState source)
        {
            SolverSettings = source.SolverSettings;
        }

        public ISolverSettings SolverSettings { get; set; }

        public string GetDisplayName() => Resource.SolverSetup;

        /// <summary>
        /// The tag is the fixed interface name, so every state of this type gets the same tag
        /// whatever object it holds.
        /// </summary>
        public string GetSettingsTag() => nameof(ISolverSettings);
    }
}
